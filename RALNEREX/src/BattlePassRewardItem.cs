/*
 * Represents one cell of the battle pass reward strip: it shows one level's reward icon, label and
 * star fill, and claims that reward from the server. BattlePassUI creates the cells, calls
 * SetDataLevel with the reward index and a claimable flag, and calls SetExpFill as the star count
 * changes. OnClickClamReward sends the stored index. On success it marks the reward claimed in the
 * player's BattlePassQuest.Reward list, credits gold, gems, items and ability exp locally, and
 * opens the chest popup when the response carries reward content.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

public class BattlePassRewardItem : MonoBehaviour
{
    public Button Btn_Clam;
    public Image Img_Icon;
    public Text Txt_Level;
    public Sprite[] IconReward;
    public Text Txt_Detail;
    public Image Img_ExpFill;

    /// <summary>
    /// This is the reward index BattlePassUI passes in; the level shown to the player is this value
    /// plus 2.
    /// </summary>
    private int Level;



    /// <summary>
    /// isClamed enables the claim button; BattlePassUI passes true only when the level has been
    /// reached and its Reward entry is still 0. The label and the record lookup both add 2, so
    /// index 0 shows level 2.
    /// </summary>
    public void SetDataLevel(int _level, bool isClamed)
    {
        Level = _level;
        Btn_Clam.interactable = isClamed;
        Txt_Level.text = string.Format("{0} {1}", ScriptLocalization.UI_LEVEL, (_level + 2));
        // The first reward kind with a positive amount decides both the icon and the detail text,
        // checked in the order gold, crypto, gold chest, silver chest, platinum chest.
        ConfigBattlePassRewardRecord data = SGConfigManager.configBattlePassReward.GetRecordByLevel(_level + 2);
        if (data.rewardGold > 0)
        {
            Img_Icon.sprite = IconReward[0];
            Txt_Detail.text = string.Format("{0}: {1}", ScriptLocalization.SHOP_GOLD, data.rewardGold);
        }
        else if (data.rewardCrypto > 0)
        {
            Img_Icon.sprite = IconReward[1];
            Txt_Detail.text = string.Format("Crypto: {0}", data.rewardCrypto);
        }
        else if (data.rewardGoldChest > 0)
        {
            Img_Icon.sprite = IconReward[2];
            Txt_Detail.text =  ScriptLocalization.GOLDEN_CHEST_NAME;
        }
        else if (data.rewardSilverChest > 0)
        {
            Img_Icon.sprite = IconReward[3];
            Txt_Detail.text = ScriptLocalization.SILVER_CHEST_NAME;
        }
        else if (data.rewardPlantiumChest > 0)
        {
            Img_Icon.sprite = IconReward[4];
            Txt_Detail.text = ScriptLocalization.PLATINUM_CHEST_NAME;
        } else
        {
            // If no reward kind is positive, the first sprite is used and Txt_Detail keeps
            // whatever text it had before.
            Img_Icon.sprite = IconReward[0];
        }
    }

    /// <summary>
    /// countStar is the number of stars earned inside this level, out of 10: 10 fills the bar and 4
    /// gives 0.4.
    /// </summary>
    public void SetExpFill(int countStar)
    {
        Img_ExpFill.fillAmount = countStar / 10f;
    }

    public void OnClickClamReward()
    {
        SfxController.Sound.MenuBtnTap();
        // The loading overlay is hidden again only in the Completed and Timeout branches below.
        UIManager.ShowLoading();
        ManualSingletonMono<SGUNet>.Instance.Request(new BattlePassClamPromotionRequest(Level), (BattlePassClamPromotionResponse res, RALNEREX.UnityNetwork.SGURequestUnit.State state, RALNEREX.UnityNetwork.SGURequestUnit unit) => {
            if (state == RALNEREX.UnityNetwork.SGURequestUnit.State.Completed)
            {
                UIManager.HideLoading();
                if (res.ErrorCode == 0)
                {
                    // res.LevelReward indexes the player's Reward list; writing 1 marks the reward
                    // claimed, so the next LoadBattleReward keeps the button disabled.
                    SGPlayersManager.PlayerMe.BattlePassQuest.Reward[res.LevelReward] = 1;
                    Btn_Clam.interactable = false;
                    // The top-level gem and gold fields are credited separately from the
                    // rewardContent amounts added below.
                    if (res.RewardGem > 0)
                    {
                        SGPlayersManager.PlayerMe.Property.Gem += res.RewardGem;
                    }
                    if (res.RewardGold > 0)
                    {
                        SGPlayersManager.PlayerMe.Property.Gold += res.RewardGold;
                    }
                    if (res.rewardContent != null)
                    {
                        // The chest contents are credited only when Property exists, but the popup
                        // below is shown either way.
                        if (SGPlayersManager.PlayerMe.Property != null)
                        {
                            SGPlayersManager.PlayerMe.Property.Gold += res.rewardContent.goldReward;
                            SGPlayersManager.PlayerMe.Property.Gem += res.rewardContent.gemReward;
                            for (int i = 0; i < res.rewardContent.itemsReward.Count; i++)
                            {
                                SGPlayersManager.PlayerMe.Inventory.AddItem(res.rewardContent.itemsReward[i]);
                            }

                            if (res.rewardContent.itemsExp != null && res.rewardContent.itemsExp.Count > 0)
                            {
                                for (int i = 0; i < res.rewardContent.itemsExp.Count; i++)
                                {

                                    // itemId is a string parsed as an int to key listAbility; an
                                    // ability the player already owns simply gains the exp.
                                    if (SGPlayersManager.PlayerMe.Inventory.listAbility.ContainsKey(int.Parse(res.rewardContent.itemsExp[i].itemId)))
                                    {
                                        SGPlayersManager.PlayerMe.Inventory.listAbility[int.Parse(res.rewardContent.itemsExp[i].itemId)].Exp += res.rewardContent.itemsExp[i].expReward;

                                    }
                                    else
                                    {
                                        // An ability the player does not own is added as a new
                                        // inventory item, with the exp in custom data and an empty
                                        // level.
                                        string itemClass = ADSharedUtils.GetItemClassById(res.rewardContent.itemsExp[i].itemId);
                                        if (itemClass == "Ability")
                                        {
                                            BaseSkill ability = SGResourceManager.GetAbilityByID(int.Parse(res.rewardContent.itemsExp[i].itemId));
                                            if (ability != null)
                                            {
                                                var customData = new Dictionary<string, string>();
                                                customData.Add("item_exp", res.rewardContent.itemsExp[i].expReward.ToString());
                                                customData.Add("item_level", string.Empty);
                                                SGPlayersManager.PlayerMe.Inventory.AddItem(new ItemGrantResponse()
                                                {
                                                    id = res.rewardContent.itemsExp[i].itemId,
                                                    customData = customData,
                                                    itemClass = "Ability"
                                                });
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // The popup receives gold, items, item exp and chest type; the gem amount
                        // is not passed to it.
                        ChestRewardInfo reward = new ChestRewardInfo();
                        reward.goldReward = res.rewardContent.goldReward;
                        reward.items = res.rewardContent.itemsReward;
                        reward.itemsRewardExp = res.rewardContent.itemsExp;
                        reward.chestType = (ChestType)res.rewardContent.chestType;
                        UIManager.ShowDialog(UIDialogName.PopupOpenChest, reward);
                    }
                }
                else
                {
                    // Nonzero error codes go to ServerErrorHandler, and the button and balances
                    // stay as they were.
                    ServerErrorHandler.HandleError(res.ErrorCode);
                }
            }
            else if (state == RALNEREX.UnityNetwork.SGURequestUnit.State.Timeout)
            {
                UIManager.HideLoading();
            }
        }, timeOut: 10);
    }
}
