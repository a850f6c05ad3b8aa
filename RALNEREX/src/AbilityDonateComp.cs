/*
 * Drives one ability card in two contexts: a picker for requesting donations (LoadRequestDonateUI)
 * and a clan chat donation entry (LoadClanChatDonateUI). Both read the local player's inventory
 * through SGPlayersManager.PlayerMe to fill labels, fills and sliders, and tint the card by
 * rarity. LoadCardOwned reads chatInfo, and UpdateDonateCardReceived reads maxCardReceive, so both
 * depend on LoadClanChatDonateUI having run first. Each click handler plays the tap sound and then
 * forwards to its Action field only when a listener is attached.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class AbilityDonateComp : MonoBehaviour
{
    public GameObject canUpgradeGO;
    public GameObject selectedGO;

    public Image icon;
    public Image iconDisable;
    public Image fillExp;
    public Image panelLevel;
    public Slider sliderExp;
    public Sprite spFillProgress;
    public Sprite spFillLevel;
    public Sprite spFillMax;
    public Text lbLevel;
    public Text lbExp;
    public Text lbOwned;
    public Text lbAbilityName;

    public ButtonInteractable btnDonate;
    /// <summary>
    /// id must be set before LoadRequestDonateUI is called, because that method looks up rarity and
    /// exp by this field and not by ability.ID.
    /// </summary>
    [HideInInspector] public int id;
    [HideInInspector] public string dId;
    [HideInInspector] public int maxCardReceive;
    [HideInInspector] public ClanChatInfo chatInfo;
    [HideInInspector] public bool IsLimitPerRequest;
    [HideInInspector] public AbilityRarity rarity;

    public Action<int, AbilityDonateComp> OnSelectedItem;
    public Action<string, AbilityDonateComp> OnDonate;
    public Action<AbilityDonateComp> OnViewInfo;

    public void LoadRequestDonateUI(AbilityDetail ability)
    {
        icon.sprite = ability.Icon;
        rarity = ADSharedUtils.GetAbilityRateById(id);
        Vector2Int expData = SGPlayersManager.PlayerMe.Inventory.GetExpAbility(id, rarity);
        // A negative expData.y marks max level. For example, x=5 and y=-1 give a progress of -5;
        // the fill then clamps to 1 and the label reads "5/Max".
        float progress = expData.x * 1f / expData.y;
        lbExp.text = $"{expData.x}/{(expData.y < 0 ? "Max" : expData.y+"")}";
        fillExp.fillAmount = progress < 0 ? 1 : progress;
        bool isFullLevel = expData.y < 0;
        // The fill uses spFillMax at max level and spFillProgress while x is below y. Once x
        // reaches y (for example 10/10) it switches to spFillLevel, and the upgrade marker below
        // also shows because progress is 1 or more.
        fillExp.sprite = isFullLevel ? spFillMax : (expData.x < expData.y ? spFillProgress : spFillLevel);
        lbLevel.text = $"Level {ability.Level.ToString()}";
        lbLevel.color = ADUtils.GetAbilityColorByRarity(rarity, 1f);
        panelLevel.color = ADUtils.GetAbilityColorByRarity(rarity, 0.15f);
        // At max level the progress value is negative, so the upgrade marker stays hidden.
        canUpgradeGO.SetActive(progress >= 1);
        selectedGO.SetActive(false);
    }

    public void LoadClanChatDonateUI(ClanChatInfo chatInfo, AbilityDetail ability)
    {
        this.chatInfo = chatInfo;
        this.dId = chatInfo.dInfo.dId;
        this.maxCardReceive = chatInfo.dInfo.mr;
        rarity = ADSharedUtils.GetAbilityRateById(ability.ID);
        icon.sprite = ability.Icon;
        iconDisable.sprite = ability.IconCooldown;
        lbAbilityName.text = ability.DisplayName;
        lbExp.text = $"{chatInfo.dInfo.cr}/{chatInfo.dInfo.mr}";
        // The slider shows dInfo.cr over dInfo.mr; for example, 3 and 10 give 0.3.
        float progress = chatInfo.dInfo.cr * 1f / chatInfo.dInfo.mr;
        sliderExp.value = progress;
        LoadCardOwned();

        // cardOwned is the Exp of the owned ability entry. It stays 0 when the ability is not in
        // the inventory.
        bool hasHave = false;
        int cardOwned = 0;
        if (SGPlayersManager.PlayerMe.Inventory.listAbility.ContainsKey(ability.ID)) {
            hasHave = true;
            cardOwned = SGPlayersManager.PlayerMe.Inventory.listAbility[ability.ID].Exp;
        }
        // Donating is allowed only when another player sent the request (chatInfo.s differs from
        // the local PlayFab id), the request is not yet full, the player holds at least one card
        // and the daily donation limit is not reached. Otherwise the button is inactive and the
        // greyed icon is shown.
        bool isCanSelectThis = !SGPlayersManager.PlayerMe.PlayFabId.Equals(chatInfo.s) && chatInfo.dInfo.cr < chatInfo.dInfo.mr && hasHave && cardOwned > 0
            && !SGPlayersManager.PlayerMe.HasReachedDailyLimitDonation();
        this.btnDonate.IsActive = isCanSelectThis;
        iconDisable.gameObject.SetActive(!isCanSelectThis);
    }

    public void LoadCardOwned()
    {
        AbilityRarity rarityCardReceived = ADSharedUtils.GetAbilityRateById(chatInfo.dInfo.cId);
        // Exp is looked up for the requested card dInfo.cId using the rarity field assigned in
        // LoadClanChatDonateUI.
        Vector2Int expOwned = SGPlayersManager.PlayerMe.Inventory.GetExpAbility(chatInfo.dInfo.cId, rarity);
        if(expOwned.x <= 0) {
            lbOwned.text = $"<color=#88ff9c>0</color>";
        } else {
            // When owned exp exceeds the target, the "/target" part is drawn at size 21. A
            // negative target prints "Max".
            lbOwned.text = expOwned.x > expOwned.y
            ? $"<color=#88ff9c>{expOwned.x}</color><size=21>/{(expOwned.y < 0 ? "Max" : expOwned.y+"")}</size>"
            : $"<color=#88ff9c>{expOwned.x}</color>/{(expOwned.y < 0 ? "Max" : expOwned.y+"")}";
        }
    }

    public void OnClickedItem()
    {
        SfxController.Sound.MenuBtnTap();
        if (OnSelectedItem == null) return;
        OnSelectedItem(id, this);
    }

    public void OnClickedDonate()
    {
        SfxController.Sound.MenuBtnTap();
        if (OnDonate == null) return;
        OnDonate(dId, this);
    }

    public void OnClickedInfo()
    {
        SfxController.Sound.MenuBtnTap();
        if (OnViewInfo == null) return;
        OnViewInfo(this);
    }

    /// <summary>
    /// Refreshes the progress after a donation using the stored maxCardReceive; for example, 4
    /// received gives a slider value of 0.4.
    /// </summary>
    public void UpdateDonateCardReceived(int cardReceived)
    {
        lbExp.text = $"{cardReceived}/{maxCardReceive}";
        float progress = cardReceived * 1f / maxCardReceive;
        sliderExp.value = progress;
    }
}
