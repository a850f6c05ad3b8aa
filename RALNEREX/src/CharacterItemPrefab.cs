/*
 * Fills one character card from a player's character record: level text, localized name, avatar,
 * an experience bar and text with a level-up arrow, and ability slots built from the player's
 * equipped abilities. The card's click handlers then act on shared screens. They select the
 * character in `characterUI`, clear or swap it in `InventoryUI.Instance.ListSLotFighter`, or place
 * it into the slot chosen in `popupFighterList`. `SetData` must run before `RefreshUI` or any
 * click handler, because they all read `CharacterData`.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CharacterItemPrefab : MonoBehaviour
{
    /// <summary>
    /// Static, so one subscriber hears from every card; it is raised only at the end of `SetData`,
    /// after all widgets and ability slots are filled.
    /// </summary>
    public static Action<CharacterItemPrefab, PlayerCharacter> OnSetDataComplete;

    public CharacterUI characterUI;
    public PopupFighterList popupFighterList;
    public PlayerCharacter CharacterData;

    public Text Txt_Level;
    public Text Txt_Name;
    public Text Txt_Exp;

    public Image Img_exp;
    public Image Img_Arrow;

    public Image imgAvatar;

    public Button Btn_Upgrade;
    public Button Btn_SwapHero;

    public Sprite ProcessFill1;
    public Sprite ProcessFill2;
    public Sprite ProcessFill3;

    public List<AbilityItemPrefab> AbilitySlotEquip;

    /// <summary>
    /// Stores the record, then rebuilds every widget from configs and player state; a missing
    /// character config leaves the name and avatar as they were.
    /// </summary>
    public void SetData(PlayerCharacter data)
    {
        CharacterData = data;

        Txt_Level.text = I2.Loc.ScriptLocalization.UI_LEVEL + " " + data.level;

        var config = SGConfigManager.configCharacter.GetCharacterByID(CharacterData.id);
        if (config != null)
        {
            Txt_Name.text = I2.Loc.LocalizationManager.GetLocalizeWithName(config.displayName);
        }

        if (config != null)
        {
            imgAvatar.sprite = SGResourceManager.GetCharacterIcon(config.avatar);
        }

        //exp

        var levelexp = SGConfigManager.configCharacterLevel.GetExpRequireByLevel(CharacterData.level);
        // A required experience of zero or less is treated as max level: the bar shows full and
        // the text shows the max label instead of a number.
        if (levelexp > 0)
        {
            // Example: 50 exp of 200 required gives 0.25. At 250 of 200 Unity clamps fillAmount to
            // 1, so the full-bar sprite is used.
            Img_exp.fillAmount = (float)CharacterData.exp / (float)levelexp;
        }
        else
        {
            Img_exp.fillAmount = 1;
        }

        if (Img_exp.fillAmount < 1)
        {
            Img_exp.sprite = ProcessFill2;
        }
        else
        {
            Img_exp.sprite = ProcessFill1;
        }

        Txt_Exp.text = CharacterData.exp + "/" + (levelexp > 0 ? levelexp.ToString() : I2.Loc.ScriptLocalization.ABILITY_MAX);
        // The arrow shows only when the character has enough exp to level but is not at max level,
        // for example 200 of 200.
        if (levelexp > 0 && CharacterData.exp >= levelexp)
        {
            Img_Arrow.gameObject.SetActive(true);
        }
        else
        {
            Img_Arrow.gameObject.SetActive(false);
        }

        // Slot i shows the i-th ability equipped on this character; slots past the equipped count
        // are emptied, and equipped abilities beyond the slot count are not shown.
        var listAbilityEquip = SGPlayersManager.PlayerMe.AbilityEquipped.FindAll(r => r.idChar == data.id);
        for (int i = 0; i < AbilitySlotEquip.Count; i++)
        {
            if (i < listAbilityEquip.Count)
            {
                AbilityItemData abilityItemData = new AbilityItemData();
                abilityItemData.ItemSkill = SGResourceManager.GetAbilityByID(listAbilityEquip[i].id);
                abilityItemData.Level = listAbilityEquip[i].level;

                // When the ability is in the inventory, its exp and level override the equipped
                // record's level; otherwise exp is 0 and the equipped level stays.
                if (SGPlayersManager.PlayerMe.Inventory.listAbility.ContainsKey(listAbilityEquip[i].id))
                {
                    abilityItemData.Exp = SGPlayersManager.PlayerMe.Inventory.listAbility[listAbilityEquip[i].id].Exp;
                    abilityItemData.Level = SGPlayersManager.PlayerMe.Inventory.listAbility[listAbilityEquip[i].id].Level;
                }
                else
                {
                    abilityItemData.Exp = 0;
                }

                AbilitySlotEquip[i].SetItemData_Show(abilityItemData);
            }
            else
            {
                AbilitySlotEquip[i].SetItemData_Show_Empty();
            }
        }

        if (OnSetDataComplete != null)
        {
            OnSetDataComplete(this, data);
        }
    }

    /// <summary>
    /// Updates the shared selected-character panel in `characterUI` with the same level and exp
    /// rules as `SetData`, plus this card's own level text and avatar.
    /// </summary>
    public void RefreshUI()
    {
        this.Txt_Level.text = I2.Loc.ScriptLocalization.UI_LEVEL + " " + CharacterData.level;

        var levelexp = SGConfigManager.configCharacterLevel.GetExpRequireByLevel(CharacterData.level);
        characterUI.charSelectedExpGuage.fillAmount = levelexp > 0 ? (float)CharacterData.exp / levelexp : 1;
        characterUI.lbCharSelectedExpRequired.text = CharacterData.exp + "/" + (levelexp > 0 ? levelexp.ToString() : I2.Loc.ScriptLocalization.ABILITY_MAX);
        characterUI.lbCharSelectedLevel.text = I2.Loc.ScriptLocalization.UI_LEVEL + " " + CharacterData.level;

        var config = SGConfigManager.configCharacter.GetCharacterByID(CharacterData.id);
        if (config != null)
        {
            characterUI.lbCharSelectedName.text = I2.Loc.LocalizationManager.GetLocalizeWithName(config.displayName);
            imgAvatar.sprite = SGResourceManager.GetCharacterIcon(config.avatar);
        }
    }

    public void BtnTurnOnOff(bool isOn)
    {
    }

    public void OnClickItem()
    {
        SfxController.Sound.MenuBtnTap();

        characterUI.CharacterSelected = this;

        // If the chosen character already sits in a fighter slot, that slot is cleared before the
        // character is selected, so it is not shown in two places.
        var charCheck = InventoryUI.Instance.ListSLotFighter.Find(r => r.characterId == CharacterData.id);
        if (charCheck != null)
        {
            charCheck.characterId = 0;
            charCheck.RemoveCharacter();
        }

        characterUI.ChangeCharacter(CharacterData.id);
    }

    public void OnClickItemPopupFighter()
    {
        SfxController.Sound.MenuBtnTap();

        if (popupFighterList == null)
        {
            return;
        }

        // `indexSlot` is 1-based, hence the -1; picking the character already in the target slot
        // just closes the popup.
        if (InventoryUI.Instance.ListSLotFighter[popupFighterList.indexSlot - 1].characterId == CharacterData.id)
        {
            popupFighterList.CloseDialog();
            return;
        }

        // If the character is in another slot, the target slot's current character moves into that
        // slot (a swap). An empty target is refused with a warning, since the swap would leave a
        // slot empty.
        var charCheck = InventoryUI.Instance.ListSLotFighter.Find(r => r.characterId == CharacterData.id);
        if (charCheck != null)
        {
            if (InventoryUI.Instance.ListSLotFighter[popupFighterList.indexSlot - 1].characterId == 0)
            {
                UIManager.ShowMessage(I2.Loc.ScriptLocalization.UI_WARNING_SWAP_NULL_FIGHTER);

                popupFighterList.CloseDialog();
                return;
            }

            popupFighterList.ChangeCharacter(InventoryUI.Instance.ListSLotFighter[popupFighterList.indexSlot - 1].characterId, charCheck, false);
        }

        // Finally the picked character goes into the target slot, whether or not a swap happened
        // first.
        popupFighterList.ChangeCharacter(CharacterData.id, popupFighterList.indexSlot - 1);
    }

    public void OnClickSwapHero()
    {
        SfxController.Sound.MenuBtnTap();
        characterUI.ChangeCharacter(CharacterData.id);

        BtnTurnOnOff(false);
    }

    public void OnClickUpgrade()
    {
        SfxController.Sound.MenuBtnTap();
        characterUI.ChangeCharacter(CharacterData.id);

        BtnTurnOnOff(false);

        // Selects the character first so the upgrade screen opens for it, and presses the upgrade
        // button only when it is interactable.
        if (InventoryUI.Instance.Btn_OpenUpgrade.IsInteractable())
        {
            InventoryUI.Instance.Btn_OpenUpgrade.onClick.Invoke();
        }
    }
}
