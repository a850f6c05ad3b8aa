/*
 * Shows the rewards for a league rank that is passed in as the dialog Parameter. Shown stores the
 * rank, reads that rank's config record and fills the battle and donation panel with the gold
 * reward and the card request and donation limits; that panel is active first.
 * OnShowChestRewardInfo looks up a chest by id and fills the chest panel with equipment and
 * ability card counts for the stored rank, then swaps the two panels. MoveArrowToOffset moves a
 * pointer to a preset x position per chest. Shown must run before the chest methods, because it
 * sets rank and configLeague.
 */
using I2.Loc;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class PopupLeagueReward : UIDialog
{
    public Text lbTitleRank;

    [Header("------Chest Reward------")]
    public GameObject arrowGO;
    [SerializeField] private List<float> arrowOffset;

    public GameObject panelBattleDonation;
    public Text lbNumEquipmentCommon;
    public Text lbNumCardCommon;
    public Text lbNumEquipmentGuarantee;
    public Text lbNumCardGuarantee1;
    public Text lbNumCardGuarantee2;
    public Image imgEquipmentGuarantee;
    public Image imgCardGuarantee1;
    public Image imgCardGuarantee2;

    [Header("------Battle x Donation------")]
    public GameObject panelChestReward;
    public Text lbGoldReward;
    public Text lbCardCommonRequest;
    public Text lbCardRareRequest;
    public Text lbCardCommonDonation;
    public Text lbCardRareDonation;

    int rank;
    ConfigLeagueMatchRecord configLeague;

    public override void Init()
    {
        base.Init();
    }

    public override void Shown()
    {
        base.Shown();
        // Parameter must hold a boxed int. Any other type makes this unboxing cast throw.
        rank = (int)Parameter;
        lbTitleRank.text = ADUtils.GetRankNameLocalize(rank);
        this.panelBattleDonation.SetActive(true);
        this.panelChestReward.SetActive(false);
        // The lookup can return null. In that case the labels below keep whatever text they had
        // before.
        this.configLeague = SGConfigManager.configLeagueMatch.GetConfigByRank(this.rank);

        if (configLeague != null)
        {
            lbGoldReward.text = configLeague.victoryGold.ToString();
            // Each count is shown with a leading "x", for example "x3".
            lbCardCommonRequest.text = "x" + configLeague.requestDonateMaxCarDeserialize.common;
            lbCardRareRequest.text = "x" + configLeague.requestDonateMaxCarDeserialize.rare;
            lbCardCommonDonation.text = "x" + configLeague.donateLimitPerDeserialize.common;
            lbCardRareDonation.text = "x" + configLeague.donateLimitPerDeserialize.rare;
        }
    }

    public override void Hidden()
    {
        base.Hidden();
    }

    #region Chest

    /// <summary>
    /// Open view chest reward
    /// </summary>
    /// <param name="chestId"></param>
    public void OnShowChestRewardInfo(string chestId)
    {
        var chestConfig = SGConfigManager.configOpenChest.GetChestByID(chestId);
        if(chestConfig != null)
        {
            int gearCommon = chestConfig.GetEquipmentStackByRank(this.rank);
            if (configLeague != null)
            {
                // equipmentTierDrop lists tiers separated by ';', and only the first two are used.
                // For example, "2;3" with gearCommon 4 gives "x4 Tier 2 or 3", while "2" alone
                // gives "x4 Tier 2".
                string[] gear = configLeague.equipmentTierDrop.Split(';');
                if (gear.Length > 1)
                    lbNumEquipmentCommon.text = string.Format("x{0} Tier {1} or {2}", gearCommon, gear[0], gear[1]);
                else
                    lbNumEquipmentCommon.text = string.Format("x{0} Tier {1}", gearCommon, gear[0]);
            }

            // Only the first entry of the guarantee collection is shown. Its key is localized for
            // the label and also parsed as an ItemRarity to pick the mini gear icon, and its value
            // is the count.
            var rari               = chestConfig.GetGuaranteeRarity();
            bool isGuaranteeGear = rari != null && rari.Count > 0;
            if (isGuaranteeGear)
            {
                lbNumEquipmentGuarantee.text = string.Format("x{0} {1}", rari.ElementAt(0).Value, LocalizationManager.GetLocalizeWithUI(rari.ElementAt(0).Key));
                lbNumEquipmentGuarantee.transform.parent.gameObject.SetActive(true);
                imgEquipmentGuarantee.sprite = SGResourceManager.LoadGearIconByRarity(Utils.EnumParse<ItemRarity>(rari.ElementAt(0).Key), "_mini");
            }
            // The icon is switched on or off on every call to match isGuaranteeGear.
            imgEquipmentGuarantee.gameObject.SetActive(isGuaranteeGear);

            int abilityCommon = chestConfig.GetAbilityStackByRank(this.rank);
            lbNumCardCommon.text = string.Format("x{0} {1}", abilityCommon.ToString(), ScriptLocalization.SHOP_ABILITY_CARD);
            float abilityGuarantee1 = chestConfig.GetAbilityDropRate(1);
            // A drop rate of 1 or more is shown as a count truncated toward zero, so 2.7 shows
            // "x2". A rate below 1 hides the row.
            if (abilityGuarantee1 >= 1)
            {
                int numAbilityGuarantee1 = (int)abilityGuarantee1;
                lbNumCardGuarantee1.text = string.Format("x{0}", numAbilityGuarantee1);
                lbNumCardGuarantee1.transform.parent.gameObject.SetActive(true);
            }
            else
            {
                lbNumCardGuarantee1.transform.parent.gameObject.SetActive(false);
            }
            float abilityGuarantee2 = chestConfig.GetAbilityDropRate(2);
            if (abilityGuarantee2 >= 1)
            {
                int numAbilityGuarantee2 = (int)abilityGuarantee2;
                lbNumCardGuarantee2.text = string.Format("x{0}", numAbilityGuarantee2);
                lbNumCardGuarantee2.transform.parent.gameObject.SetActive(true);
            }
            else
            {
                lbNumCardGuarantee2.transform.parent.gameObject.SetActive(false);
            }
        }

        // The panels swap even when the chest id is not found. In that case the chest labels keep
        // their earlier values.
        this.panelChestReward.SetActive(true);
        this.panelBattleDonation.SetActive(false);
    }

    /// <summary>
    /// To adjust arrow with chest's position 
    /// </summary>
    public void MoveArrowToOffset(int idx)
    {
        var pos = arrowGO.AsRectTransform().anchoredPosition;
        // idx indexes arrowOffset directly, so it must be within the list's range or the indexer
        // throws. Only x is replaced; y keeps its current value.
        pos.x = arrowOffset[idx];
        arrowGO.AsRectTransform().anchoredPosition = pos;
    }

    #endregion
}
