/*
 * Shows the result of a rank change held in the static rankChangedInfo. Shown uses the sign of
 * rankBalanceChanged to pick the title, the wing or rankdown Spine animations and the particles,
 * then fills the reward area from the league config for the new rank: first with a character
 * unlock, then with the chest label and icon when a chest is attached. Claim copies the chest
 * contents into the player's inventory and passes them to the chest-opening dialog, while OK only
 * closes. Hidden clears rankChangedInfo, so it must be assigned again before each showing.
 */
using I2.Loc;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

public class PopupRankUpDown : UIDialog
{
    public GameObject popup;
    public Text lbTitle;
    public Text lbTitleRankChanged;
    public Image iconNewRank;
    public GameObject goRewardContent;
    public Text lbRewardContent;
    public Image iconRewardContent;
    public GameObject goClaim;
    public GameObject goOk;
    public GameObject goShare;
    public GameObject[] particleMagicDust;
    /// <summary>
    /// Static, so callers assign it before the dialog is shown; Shown returns early while it is
    /// null.
    /// </summary>
    public static PFRankChangedInfo rankChangedInfo = null;
    public SkeletonGraphic spineRankUpDownAnim;
    public SkeletonGraphic spineRankTierAnim;

    public override void Shown()
    {
        base.Shown();
        // If either is missing, the widgets keep whatever the previous showing left in them.
        if (SGPlayersManager.PlayerMe == null || rankChangedInfo == null)
            return;
        // With a chest, Claim takes the place of OK; without one, only OK is offered.
        goClaim.SetActive(rankChangedInfo.chestReward != null);
        goRewardContent.SetActive(rankChangedInfo.chestReward != null);
        goOk.SetActive(rankChangedInfo.chestReward == null);


        string rankName = ADUtils.GetRankNameLocalize(rankChangedInfo.newRank);
        // Zero counts as a demotion: a change of 0 gets the demotion title and the rankdown
        // animations.
        bool rankUp = rankChangedInfo.rankBalanceChanged > 0;
        spineRankTierAnim.skeletonDataAsset = SGResourceManager.GetSpineLeagueAnim((UserRank)rankChangedInfo.newRank);
        spineRankTierAnim.material = SGResourceManager.GetSpineLeagueMaterial((UserRank)rankChangedInfo.newRank);
        // The tier skeleton asset is swapped per rank; clearing its loaded data makes
        // Initialize(true) rebuild the graphic from the new asset.
        spineRankTierAnim.skeletonDataAsset.Clear();
        // For BRONZE the tier animation is rankdown even on a promotion, here and again in the
        // SetAnimation calls below.
        if (rankChangedInfo.newRank == (int)UserRank.BRONZE)
        {
            spineRankTierAnim.startingAnimation = "rankdown";
        }
        else
        {
            spineRankTierAnim.startingAnimation = rankUp ? "rankup" : "rankdown";
        }
        spineRankTierAnim.Initialize(true);
        if (rankUp)
        {
            lbTitle.text = ScriptLocalization.UI_PROMOTION;
            lbTitleRankChanged.text = ScriptLocalization.UI_PROMOTE_SUCCESS + " " + rankName;
            spineRankUpDownAnim.AnimationState.SetAnimation(0, "wing", false);
            if (rankChangedInfo.newRank == (int)UserRank.BRONZE)
            {
                spineRankTierAnim.AnimationState.SetAnimation(0, "rankdown", false);
            }
            else
            {
                spineRankTierAnim.AnimationState.SetAnimation(0, "rankup", false);
            }
        }
        else
        {
            lbTitle.text = ScriptLocalization.UI_DEMOTION;
            lbTitleRankChanged.text = ScriptLocalization.UI_DEMOTE_SUCCESS + " " + rankName;
            spineRankUpDownAnim.AnimationState.SetAnimation(0, "rankdown", false);
            spineRankTierAnim.AnimationState.SetAnimation(0, "rankdown", false);
        }

        // Dust particles are turned on for a promotion and explicitly off otherwise, so nothing
        // carries over between showings.
        for (int i = 0; i < particleMagicDust.Length; i++)
        {
            particleMagicDust[i].SetActive(rankUp);
        }

        ConfigLeagueMatchRecord leagueMatchInfo = SGConfigManager.configLeagueMatch.GetConfigByRank(rankChangedInfo.newRank);
        if (leagueMatchInfo != null)
        {
            iconNewRank.sprite = SGResourceManager.GetRankIcon(leagueMatchInfo.iconRank);
            // Overrides the chest-based visibility set earlier; the chest block below turns the
            // area back on when a chest exists.
            goRewardContent.SetActive(rankChangedInfo.rewardNewCharacter);
            if (rankChangedInfo.rewardNewCharacter)
            {
                // characterReward is stored as text and parsed here; int.Parse throws on
                // non-numeric text, so a rank that grants a character needs a numeric ID in
                // config.
                ConfigCharacterRecord dataChar = SGConfigManager.configCharacter.GetCharacterByID(int.Parse(leagueMatchInfo.characterReward));
                if (dataChar != null)
                {
                    iconRewardContent.sprite = SGResourceManager.GetCharacterIcon(dataChar.avatar);
                    lbRewardContent.text = string.Format("You had unlocked {0}", dataChar.displayName);
                }
            }
        }

        // Runs after the character block, so with both rewards the label shows the chest text. The
        // icon changes only if chestReward matches one of the listed codes; otherwise the last
        // assigned sprite stays.
        if (rankChangedInfo.chestReward != null)
        {
            goRewardContent.SetActive(true);
            lbRewardContent.text = rankName + " " + ScriptLocalization.UI_CHEST_REWARD;
            if (leagueMatchInfo != null)
            {
                // Matching is exact and case-sensitive, and each check is independent; an unlisted
                // code leaves iconRewardContent unchanged.
                if (leagueMatchInfo.chestReward.Equals("CH_SILVER"))
                {
                    iconRewardContent.sprite = SGResourceManager.GetIconChestByType(ChestType.SILVER);
                }
                if (leagueMatchInfo.chestReward.Equals("CH_GOLDEN"))
                {
                    iconRewardContent.sprite = SGResourceManager.GetIconChestByType(ChestType.GOLD);
                }
                if (leagueMatchInfo.chestReward.Equals("CH_PLATINUM"))
                {
                    iconRewardContent.sprite = SGResourceManager.GetIconChestByType(ChestType.PLATINUM);
                }
                if (leagueMatchInfo.chestReward.Equals("CH_CRYSTAL"))
                {
                    iconRewardContent.sprite = SGResourceManager.GetIconChestByType(ChestType.CRYSTAL);
                }
                if (leagueMatchInfo.chestReward.Equals("CH_EPIC"))
                {
                    iconRewardContent.sprite = SGResourceManager.GetIconChestByType(ChestType.EPIC);
                }
                if (leagueMatchInfo.chestReward.Equals("CH_LEGENDARY"))
                {
                    iconRewardContent.sprite = SGResourceManager.GetIconChestByType(ChestType.LEGENDARY);
                }
            }
        }
    }

    public override void Hidden()
    {
        base.Hidden();
        // Leaves the static state empty, so a later Shown without a new assignment returns early.
        rankChangedInfo = null;
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.T))
        {
        }
    }

    /// <summary>
    /// Grants the chest locally, adding items one at a time and applying item experience in one
    /// call, then opens PopupOpenChest with the same ChestRewardInfo so it can display them.
    /// goldReward is copied into the info but not added to the player here.
    /// </summary>
    public void OnClickedClaim()
    {
        SfxController.Sound.BtnConfirm();
        // Claim is active only when a chest exists; if there is none, this returns without closing
        // the dialog.
        if (rankChangedInfo.chestReward == null)
        {
            return;
        }
        ChestRewardInfo rewardInfo = new ChestRewardInfo();
        rewardInfo.goldReward = rankChangedInfo.chestReward.goldReward;
        rewardInfo.items = rankChangedInfo.chestReward.itemsReward;
        rewardInfo.itemsRewardExp = rankChangedInfo.chestReward.itemsExp;
        if (rewardInfo.items != null && rewardInfo.items.Count > 0)
        {
            foreach (var item in rewardInfo.items)
            {

                SGPlayersManager.PlayerMe.Inventory.AddItem(item);
            }

        }

        if (rewardInfo.itemsRewardExp != null && rewardInfo.itemsRewardExp.Count > 0)
        {
            SGPlayersManager.PlayerMe.Inventory.UpdateItemsExp(rewardInfo.itemsRewardExp);
        }


        // Opened before CloseDialog, while rankChangedInfo still holds the reward.
        UIManager.ShowDialog(UIDialogName.PopupOpenChest, rewardInfo);
        CloseDialog();
    }


    public void OnClickedOK()
    {
        SfxController.Sound.BtnConfirm();
        CloseDialog();
    }

    public void OnClickedShare()
    {
        SfxController.Sound.MenuBtnTap();
        Debug.Log("Share ne");
    }


}
