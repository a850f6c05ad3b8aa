/*
 * Shows a level-up popup using data that callers place in the static levelUpContent before opening
 * it. Shown consumes that data and clears it. The level label first shows the level before the
 * change, and OnChangeLevel later sets it to the current level. The unlock list is rebuilt from
 * the account-level config. OK either closes the popup or, when a rank change is pending, hands
 * off to the rank popup.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using I2.Loc;

public class PopupAccountLevelUp : UIDialog
{

    /// <summary>
    /// A one-shot input. When it is null, the label shows the current level and the reward widgets
    /// keep their previous state.
    /// </summary>
    public static PFAccountLevelChangedInfo levelUpContent = null;

    public GameObject popupLevelUp;
    public Text lbLevelChanged;

    public GameObject goUnlockContent;
    public GameObject itemUnlockPrefab;

    //reward
    public Text lbRewardContent;
    public Image iconRewardContent;

    public override void Shown()
    {
        base.Shown();

        if (SGPlayersManager.PlayerMe == null)
            return;

        // Re-enables every child, because OnClickedOK may have hidden them all during an earlier
        // show.
        SGGameObjectUtils.SetActiveAllChild(gameObject, true);

        // For example, current level 12 with levelBalanceChanged 2 displays 10.
        lbLevelChanged.text = (SGPlayersManager.PlayerMe.Level - (levelUpContent != null ? levelUpContent.levelBalanceChanged : 0)).ToString();        

        if (levelUpContent != null)
        {
            // A reward of 0 hides the reward label and icon.
            lbRewardContent.gameObject.SetActive(levelUpContent.gemReward > 0);
            iconRewardContent.gameObject.SetActive(levelUpContent.gemReward > 0);
            if (levelUpContent.gemReward > 0)
            {
                lbRewardContent.text = ScriptLocalization.UI_REWARD + " + " + levelUpContent.gemReward;
                iconRewardContent.sprite = SGResourceManager.GetCommonIcon("sp_gem");
            }
            // Cleared so that a later show without new data does not replay this reward.
            levelUpContent = null;
        }

        ConfigAccountLevelRecord currentLevelRecord = SGConfigManager.configAccountLevel.GetConfigByLevel(SGPlayersManager.PlayerMe.Level);
        if (currentLevelRecord != null)
        {
            // Old unlock rows are cleared only when a config record exists. Otherwise the previous
            // rows stay.
            SGGameObjectUtils.ClearAllChild(goUnlockContent, false);
            if (!string.IsNullOrEmpty(currentLevelRecord.unlock))
            {
                FeatureUnlock[] featureUnlocks = currentLevelRecord.GetFeatureUnlock();
                if (featureUnlocks != null)
                {
                    for (int i = 0; i < featureUnlocks.Length; ++i)
                    {
                        AddItemToListContent(SGResourceManager.GetCommonIcon(featureUnlocks[i].icon), featureUnlocks[i].content);
                    }
                }
            }
        }
    }

    public void OnChangeLevel()
    {
        if (SGPlayersManager.PlayerMe != null)
            lbLevelChanged.text = (SGPlayersManager.PlayerMe.Level).ToString();
    }

    public void OnClickedOK()
    {
        SfxController.Sound.BtnConfirm();
        // Hides the children rather than the dialog object, because deactivating the object itself
        // would stop the coroutine. The rank popup opens after 0.25 s.
        if (PopupRankUpDown.rankChangedInfo != null)
        {
            StartCoroutine(OnRankChanged_Coroutine());
            SGGameObjectUtils.SetActiveAllChild(gameObject, false);
            return;
        }

        CloseDialog();
    }

    public void OnClickedShare()
    {
        SfxController.Sound.MenuBtnTap();
    }

    IEnumerator OnRankChanged_Coroutine()
    {
        yield return new WaitForSeconds(.25f);
        UIManager.ShowDialog(UIDialogName.PopupRankUpDown);
        CloseDialog();
    }

    void AddItemToListContent(Sprite icon, string content)
    {
        GameObject element = SGGameObjectUtils.LoadGameObject(goUnlockContent.transform, itemUnlockPrefab);
        ItemUnlockPrefab item = element.GetComponent<ItemUnlockPrefab>();
        // The content string is a localization key and is translated here.
        if (item != null)
        {
            item.icon.sprite = icon;
            item.lbContent.text = LocalizationManager.GetTranslation(content);
            element.SetActive(true);
        }
    }
}
