/*
 * Lists the player's owned abilities that may be requested from the clan, lets the player pick
 * one, and sends a donate request for it. Each time the dialog is shown, it resets the selection
 * and fills the capacity label from the league config for the player's rank. It then rebuilds the
 * list, reusing existing rows and hiding the extras. Selecting a row stores its id in
 * abilityIdSelected, which OnClickedRequestDonate reads. A successful response updates the clan
 * chat and closes the dialog.
 */
using RALNEREX.UnityNetwork;
using UnityEngine;
using UnityEngine.UI;

public class PopupAbilityDonation : UIDialog
{
    public GameObject content;
    public GameObject emptyGO;
    public AbilityDonateComp abilityPrefab;
    public Text lbRequestCapacity;

    /// <summary>
    /// Zero means no ability is chosen. OnClickedRequestDonate will not send while it is zero, and
    /// Shown resets it on every open.
    /// </summary>
    private int abilityIdSelected = 0;
    /// <summary>
    /// The last highlighted row, kept so its highlight can be cleared when the player taps request
    /// without a valid selection.
    /// </summary>
    private AbilityDonateComp currAbilityDonateComp;

    public override void Init()
    {
        base.Init();
        // Hides the template so that only filled rows are visible.
        abilityPrefab.gameObject.SetActive(false);
        emptyGO.SetActive(false);
    }

    public override void Shown()
    {
        base.Shown();

        abilityIdSelected = 0;

        // With no abilities at all, this shows the empty placeholder and hides every row. The
        // capacity label keeps whatever text it had before.
        if (SGPlayersManager.PlayerMe.Inventory.listAbility.Count <= 0)
        {
            //empty
            emptyGO.SetActive(true);
            SGGameObjectUtils.SetActiveAllChild(content, false);
        }
        else
        {
            emptyGO.SetActive(false);
            // If the rank has no league config, the label is left unchanged but the ability list
            // is still loaded.
            ConfigLeagueMatchRecord leagueMatchConfig = SGConfigManager.configLeagueMatch.GetConfigByRank(SGPlayersManager.PlayerMe.Rank);
            if (leagueMatchConfig != null)
            {
                string rankName = ADSharedUtils.GetRankNameDefination(SGPlayersManager.PlayerMe.Rank);
                int commons = leagueMatchConfig.GetRewardMaxCardByRarity(ItemRarity.Common);
                int rareCount = leagueMatchConfig.GetRewardMaxCardByRarity(ItemRarity.Rare);

                // Weekend mode, judged from server time, adds one Epic and one Legendary to the
                // stated capacity. Weekday text lists only Commons and Rares.
                bool isOnWeekend = ADSharedUtils.IsOnWeekend(GlobalTimer.timeServer);
                string text = isOnWeekend ? (string.Format("<color=#50D9FF>Request capacity in {0}\n<color={1}>{2} COMMONS</color>, <color={3}>{4} RARE(s)</color>, <color={5}>1 EPIC</color>, <color={6}>1 LEGENDARY</color></color>", rankName,
                                                                                                                                        ADUtils.GetAbilityRarityColorCode(AbilityRarity.Common), commons,
                                                                                                                                        ADUtils.GetAbilityRarityColorCode(AbilityRarity.Rare), rareCount,
                                                                                                                                        ADUtils.GetAbilityRarityColorCode(AbilityRarity.Epic),
                                                                                                                                        ADUtils.GetAbilityRarityColorCode(AbilityRarity.Legendary)))
                                           : (string.Format("<color=#50D9FF>Request capacity in {0}\n<color={1}>{2} Commons</color>, <color={3}>{4} Rare(s)</color></color>", rankName,
                                                                                                                                    ADUtils.GetAbilityRarityColorCode(AbilityRarity.Common), commons,
                                                                                                                                    ADUtils.GetAbilityRarityColorCode(AbilityRarity.Rare), rareCount));

                lbRequestCapacity.text = text;
            }
            LoadAbilityOwned();
        }
    }
    public override void Hidden()
    {
        base.Hidden();
    }

    void LoadAbilityOwned()
    {
        // Counts the rows filled so far, and doubles as the index of the next child to reuse.
        int itemCount = 0;
        bool isOnWeekend = ADSharedUtils.IsOnWeekend(GlobalTimer.timeServer);
        foreach (var entry in SGPlayersManager.PlayerMe.Inventory.listAbility)
        {
            AbilityRarity itemRarity = ADSharedUtils.GetAbilityRateById(entry.Key);
            // Weekdays keep rarities up to Rare and weekends up to Legendary. Any ability whose
            // rarity orders above the limit gets no row.
            if (isOnWeekend)
            {
                if (itemRarity > AbilityRarity.Legendary)
                {
                    continue;
                }
            }
            else
            {
                if (itemRarity > AbilityRarity.Rare)
                {
                    continue;
                }
            }

            AbilityDonateComp comp = null;
            // Reuses the child at this index if there is one. A new row is cloned from the prefab
            // only when the list outgrows the existing children.
            if (itemCount < content.transform.childCount)
            {
                comp = content.transform.GetChild(itemCount).GetComponent<AbilityDonateComp>();
            }
            else
            {
                GameObject element = SGGameObjectUtils.LoadGameObject(content.transform, abilityPrefab.gameObject);
                comp = element.GetComponent<AbilityDonateComp>();
            }

            comp.id = entry.Key;
            comp.LoadRequestDonateUI(entry.Value);
            // Unsubscribing first keeps a reused row, already hooked up on an earlier show, from
            // calling OnSelectedAbility twice.
            comp.OnSelectedItem -= OnSelectedAbility;
            comp.OnSelectedItem += OnSelectedAbility;
            comp.gameObject.SetActive(true);

            itemCount++;
        }

        // Disable if not used
        for (int i = itemCount; i < content.transform.childCount; ++i)
        {
            content.transform.GetChild(i).gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Every child of content must carry an AbilityDonateComp, including hidden ones, or this clear
    /// loop throws. Only the tapped row ends up highlighted.
    /// </summary>
    void OnSelectedAbility(int id, AbilityDonateComp comp)
    {
        abilityIdSelected = id;
        for (int i = 0; i < content.transform.childCount; ++i)
        {
            content.transform.GetChild(i).GetComponent<AbilityDonateComp>().selectedGO.SetActive(false);
        }
        comp.selectedGO.SetActive(true);
        currAbilityDonateComp = comp;
    }

    public void OnClickedRequestDonate()
    {

        SfxController.Sound.MenuBtnTap();
        // With no selection, this clears any leftover highlight and prompts the player instead of
        // sending. A leftover can exist because Shown resets the id but not currAbilityDonateComp.
        if (abilityIdSelected == 0)
        {
            if (currAbilityDonateComp != null)
            {
                currAbilityDonateComp.selectedGO.SetActive(false);
            }
            UIManager.ShowMessage("Please choose an ability to donate");
        }
        else
        {
            UIManager.ShowLoading();
            // Sends a REQUEST action with an empty string and the selected ability id. The
            // callback runs for each state change of the request.
            ManualSingletonMono<SGUNet>.Instance.Request<DonateResponse>(new DonateRequest(ClanDonateAction.REQUEST, string.Empty, abilityIdSelected), 
                (res, state, unit) =>
            {
                // Only the Completed and Timeout states hide the loading indicator.
                if (state == SGURequestUnit.State.Completed)
                {
                    UIManager.HideLoading();
                    if (res.ErrorCode == 0)
                    {
                        Debug.Log("Request Donate success ne");
                        // Removes any existing donate entry from this player for the same ability
                        // before adding the entry returned by the server. This keeps one chat
                        // entry per request. The dialog then closes without sound, since the tap
                        // sound already played.
                        ManualSingletonMono<MainChatUI>.Instance.FindAndRemoveSameDonateAbility(SGPlayersManager.PlayerMe.PlayFabId, abilityIdSelected);
                        ManualSingletonMono<MainChatUI>.Instance.AddClanChatGameObject(res.logChatInfo);
                        CloseDialog_NoSound();
                    }
                    else
                    {
                        // On a non-zero error code the dialog stays open so the player can retry.
                        ServerErrorHandler.HandleError(res.ErrorCode);
                    }
                }
                else if (state == SGURequestUnit.State.Timeout)
                {
                    UIManager.HideLoading();
                }
            });
        }
    }
}
