/*
 * Lets the player choose how many battle pass levels to buy with gems, shows the reward icon for
 * each level in that range, and sends the purchase request. OnEnable resets the panel and calls
 * CheckLVBattlePassReward, which sets CountLevel and builds the list through LoadReward. The plus
 * and minus buttons call LoadReward again with a signed step. Each rebuilt button selects itself
 * through OnClickItem, and OnClickNextItem walks the list by invoking those buttons until it
 * returns BattlePassUI to screen 0. BuyLevel checks the gem cost, and on success it switches to
 * the title group and pushes the new star count into BattlePassUI.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

public class BattlePassPuschaseLevelUI : MonoBehaviour
{
    public GameObject Go_GroupBoder;
    public GameObject Go_GroupTitle;
    public Image Img_Show;
    public List<Button> ListReward;
    public Button Btn_Buy;
    public Button Btn_NextItem, Btn_Mines, Btn_Plus;
    public Text Txt_ItemOf, Txt_Level, TXt_Title1, TXt_Title2, Txt_LevelBetween, Txt_Reward, Txt_NextItem;
    public Button Go_Prefab;
    public Transform ContentList;
    public int CountLevel = 1;
    public Sprite[] IconReward;
    private int IndexCur;

    private void OnEnable()
    {
        Go_GroupBoder.SetActive(true);
        Go_GroupTitle.SetActive(false);
        CheckLVBattlePassReward();
    }

    private void CheckLVBattlePassReward()
    {
        // Ten battle stars make one level, so lv is the number of completed levels; for example,
        // 37 stars gives lv 3.
        int lv = SGPlayersManager.PlayerMe.Property.BattleStar / 10;
        // When lv equals the record count, every level is already reached, so CountLevel 0 builds
        // no buttons and the price shows zero.
        if (lv == SGConfigManager.configBattlePassReward.Records.Count)
        {
            CountLevel = 0;
            LoadReward(0);
            IndexCur = 0;
        }
        else
        {
            CountLevel = 1;
            LoadReward(0);
            IndexCur = 0;
        }
    }

    /// <summary>
    /// A positive isPlus adds one level, a negative one removes one, and zero only rebuilds.
    /// CountLevel stays between 1 and Records.Count - lv. Once it is 0, both steps keep it at 0:
    /// plus is clamped back to 0, and minus is skipped.
    /// </summary>
    public void LoadReward(int isPlus)
    {
        if (isPlus != 0)
        {
            SfxController.Sound.MenuBtnTap();
        }
        int lv = SGPlayersManager.PlayerMe.Property.BattleStar / 10;
        if (isPlus > 0)
        {
            CountLevel++;
            // For example, with 20 records and lv 17, at most 3 levels can be bought.
            if (CountLevel > SGConfigManager.configBattlePassReward.Records.Count - lv)
            {
                CountLevel = SGConfigManager.configBattlePassReward.Records.Count - lv;
            }
        }
        else if (isPlus < 0 && CountLevel != 0)
        {
            CountLevel--;
            if (CountLevel < 1)
            {
                CountLevel = 1;
            }
        }

        if (ListReward == null)
        {
            ListReward = new List<Button>();
        }
        // The old buttons are destroyed first, so the list always holds exactly CountLevel
        // buttons.
        while (ListReward.Count > 0)
        {
            Destroy(ListReward[0].gameObject);
            ListReward.RemoveAt(0);
        }
        for (int i = 0; i < CountLevel; i++)
        {
            Button item = Instantiate(Go_Prefab, ContentList);
            // Button i previews level lv + i; button 0 is the first level not yet reached.
            item.image.sprite = GetImageReward(lv + i);
            // Copying i gives each listener its own index instead of the loop variable's final
            // value.
            int temp = i;
            item.onClick.AddListener(delegate {
                OnClickItem(temp);
            });
            ListReward.Add(item);
        }

        if (ListReward.Count > 0)
        {
            // Selecting the first button fills the preview image, the item counter and the
            // next-button label.
            ListReward[0].onClick.Invoke();
        }

        Txt_Level.text = ScriptLocalization.UI_LEVEL + " " + CountLevel;

        if (CountLevel == 0)
        {
            Txt_LevelBetween.text = string.Format("{0} {1}", ScriptLocalization.UI_BATTLEPASS_PURCHASE_LV, ScriptLocalization.ABILITY_MAX);
        } else {
            // For example, with lv 3 and CountLevel 2 the range reads "4 - 6".
            Txt_LevelBetween.text = string.Format("{0} {1}", ScriptLocalization.UI_BATTLEPASS_PURCHASE_LV, ((lv + 1) + " - " + ((CountLevel) + lv + 1)));
        }

        // The price is linear: CountLevel times the fixed per-level gem price.
        Txt_Reward.text = CountLevel * GameConst.PRICE_PUSCHASE_LEVEL + string.Empty;
    }

    public void OnClickItem(int Index)
    {
        SfxController.Sound.MenuBtnTap();
        Img_Show.sprite = ListReward[Index].image.sprite;
        IndexCur = Index;
        // On the last item the next button reads OK, because pressing it there leaves the panel.
        if (IndexCur + 1 == CountLevel)
        {
            Txt_NextItem.text = ScriptLocalization.UI_OK;
        }
        else
        {
            Txt_NextItem.text = ScriptLocalization.UI_NEXT;
        }
        Txt_ItemOf.text = string.Format("Item {0} of {1}", IndexCur + 1, CountLevel);
    }

    public void OnClickNextItem()
    {
        // Past the last item, the panel hands control back to BattlePassUI screen 0 instead of
        // advancing.
        if (IndexCur < ListReward.Count - 1)
        {
            IndexCur += 1;
            // The invoked button runs OnClickItem, which already sets IndexCur and both texts; the
            // lines below set the same values again.
            ListReward[IndexCur].onClick.Invoke();
            if (IndexCur + 1 == CountLevel)
            {
                Txt_NextItem.text = ScriptLocalization.UI_OK;
            } else
            {
                Txt_NextItem.text = ScriptLocalization.UI_NEXT;
            }
            Txt_ItemOf.text = string.Format("Item {0} of {1}", IndexCur + 1, CountLevel);
        } else
        {
            BattlePassUI.Instance.ChangeUI(0);
        }
    }

    private Sprite GetImageReward(int level)
    {
        // The first icon is the default when no record exists for the level.
        Sprite result = IconReward[0];

        // The record is looked up at level + 2, the same offset BattlePassRewardItem uses. The
        // first reward kind with a positive amount picks the icon, in the order gold, crypto, gold
        // chest, silver chest, platinum chest.
        ConfigBattlePassRewardRecord data = SGConfigManager.configBattlePassReward.GetRecordByLevel(level + 2);
        if (data != null)
        {
            if (data.rewardGold > 0)
            {
                result = IconReward[0];
            } else if (data.rewardCrypto > 0)
            {
                result = IconReward[1];
            } else if (data.rewardGoldChest > 0)
            {
                result = IconReward[2];
            } else if (data.rewardSilverChest > 0)
            {
                result = IconReward[3];
            } else if (data.rewardPlantiumChest > 0)
            {
                result = IconReward[4];
            } else
            {
                result = IconReward[0];
            }
        }
        return result;
    }

    public void BuyLevel()
    {
        SfxController.Sound.MenuBtnTap();
        // The request is sent only when at least one level is chosen and the gem balance covers
        // the total; otherwise the tap only plays a sound.
        if (CountLevel > 0 && CountLevel * GameConst.PRICE_PUSCHASE_LEVEL <= SGPlayersManager.PlayerMe.Property.Gem)
        {
            ManualSingletonMono<SGUNet>.Instance.Request(new PurchaseLevelBattlePassRequest(CountLevel), (PurchaseLevelBattlePassResponse res, RALNEREX.UnityNetwork.SGURequestUnit.State state, RALNEREX.UnityNetwork.SGURequestUnit unit) => {
                // Any other state, or a nonzero ErrorCode, leaves the panel unchanged.
                if (state == RALNEREX.UnityNetwork.SGURequestUnit.State.Completed && res.ErrorCode == 0)
                {
                    Go_GroupBoder.SetActive(false);
                    Go_GroupTitle.SetActive(true);
                    OnClickItem(0);
                    // Assigning through the BattleStar property makes BattlePassUI redraw its
                    // level text and reward fills.
                    BattlePassUI.Instance.BattleStar = res.BattleStarNew;
                }
            }, timeOut: 10);
        }
    }
}
