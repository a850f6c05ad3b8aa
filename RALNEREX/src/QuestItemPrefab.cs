/*
 * Shows one battle pass quest row and handles its action button. SetItemData looks the quest up in
 * the battle pass config and fills in the progress text and bar, the reward amount and icon, the
 * quest icon and the localized description, then sets the button state. OnClickClamQuest either
 * sends a claim request for a completed, unclaimed quest and applies the returned rewards, or
 * redirects through BattlePassUI to the screen where the quest can be played.
 * ButtonActionChangeStatus keeps the button label and interactivity in step with QuestData after
 * each of these.
 */
using UnityEngine;
using UnityEngine.UI;
using RALNEREX.UnityNetwork;
using I2.Loc;

public class QuestItemPrefab : MonoBehaviour
{
    public BattleChallengeQuestUI battleChallengeQuestUI;
    public QuestItemData QuestData;
    public Image Img_IconQuest;
    public Image Img_IconReward;
    public Image Img_Count;
    public Text Txt_Decsription;
    public Text Txt_Count;
    public Text Txt_Reward;
    public Button Btn_Action;

    /// <summary>
    /// Stays at -1 until a config is found. It is passed to BattlePassUI.OnClickGoUI when the quest
    /// is not completed.
    /// </summary>
    private int EventGoIndex = -1;

    public Sprite spr_IconStar;
    public Sprite spr_IconGold;
    public Sprite spr_IconCrystal;
    public Sprite spr_IconMaterial;

    #region Override
    /// <summary>
    /// When no config matches the category and id, only QuestData is stored and none of the visuals
    /// or the button change.
    /// </summary>
    public void SetItemData(QuestItemData data, int index)
    {
        QuestData = data;
        var config = SGConfigManager.configBattlePass.GetQuestByIDandQuestCategory(data.QuestCategory, data.ID);
        if (config != null)
        {
            EventGoIndex = config.questRedirect;
            // The displayed count is capped at the target, so a count of 7 against a target of 5
            // shows "5/5".
            Txt_Count.text = string.Format("{0}/{1}", data.Count > config.questTarget ? config.questTarget : data.Count, config.questTarget);
            string text = config.questDescription;

            Sprite resultSprite = null;

            // A "QuestDone" quest shows the first positive reward in the order material, gold,
            // crypton. If none is positive, the reward text and icon keep their earlier values.
            // Every other quest type shows its battle star reward.
            if (config.questType.Equals("QuestDone"))
            {
                if (config.rewardMaterial > 0)
                {
                    Txt_Reward.text = string.Format("x{0}", config.rewardMaterial);
                    Img_IconReward.sprite = spr_IconMaterial;
                }
                else if (config.rewardGold > 0)
                {
                    Txt_Reward.text = string.Format("x{0}", config.rewardGold);
                    Img_IconReward.sprite = spr_IconGold;
                }
                else if (config.rewardCrypton > 0)
                {
                    Txt_Reward.text = string.Format("x{0}", config.rewardCrypton);
                    Img_IconReward.sprite = spr_IconCrystal;
                }
            }
            else
            {
                Txt_Reward.text = string.Format("x{0}", config.rewardBattleStars);
                Img_IconReward.sprite = spr_IconStar;
            }

            // The quest icon is chosen by the battle star amount. 1 or 5 gives the quest type plus
            // "_Easy", 2 or 10 gives "_Hard", and 0 gives "Complete". Any other amount, or a
            // missing sprite, leaves the current icon.
            if (config.rewardBattleStars == 1 || config.rewardBattleStars == 5)
            {
                resultSprite = SGResourceManager.GetQuestBattlePassIcon(config.questType + "_Easy");
            }
            else if (config.rewardBattleStars == 2 || config.rewardBattleStars == 10)
            {
                resultSprite = SGResourceManager.GetQuestBattlePassIcon(config.questType + "_Hard");
            }
            else if (config.rewardBattleStars == 0)
            {
                resultSprite = SGResourceManager.GetQuestBattlePassIcon("Complete");
            }

            if (resultSprite != null)
            {
                Img_IconQuest.sprite = resultSprite;
            }

            // questDesParam is split on ';'. The first segment becomes format argument {0}, and
            // the second selects how QuestParameter is turned into the name used for {1}.
            string[] strings = config.questDesParam.Split(';');

            Img_Count.fillAmount = (float)data.Count / (float)config.questTarget;
            if (strings != null && strings.Length > 0)
            {
                try
                {
                    // With a parameter, Ability ids resolve to the skill's localized display name
                    // or, failing that, the ability config name. Fighter ids resolve to the
                    // character display name and WeaponType to its weapon-type name. Any other
                    // second segment leaves {1} empty. Without a parameter, every segment is
                    // passed as a format argument.
                    if (!string.IsNullOrEmpty(data.QuestParameter))
                    {
                        string resultString = string.Empty;

                        if (strings[1].Equals("Ability"))
                        {
                            int idParam = int.Parse(data.QuestParameter);

                            var skill = SGResourceManager.GetSkillByDef((SkillDef)idParam);
                            if (skill != null)
                            {
                                resultString = LocalizationManager.GetLocalizeWithName(skill.displayName);
                            }
                            else
                            {
                                var skillConfig = SGConfigManager.configAbilityStats.GetConfigByid(idParam);
                                resultString = skillConfig.name;
                            }
                        }
                        else if (strings[1].Equals("Fighter"))
                        {
                            int idParam = int.Parse(data.QuestParameter);

                            var champion = SGConfigManager.configCharacter.GetCharacterByID(idParam);

                            resultString = champion.displayName;
                        }
                        else if (strings[1].Equals("WeaponType"))
                        {
                            int type = int.Parse(data.QuestParameter);
                            resultString = ADUtils.GetNameWeaponType(type);
                        }
                        Txt_Decsription.text = string.Format(LocalizationManager.GetTranslation(text), strings[0], resultString);
                    }
                    else
                    {
                        Txt_Decsription.text = string.Format(LocalizationManager.GetTranslation(text), strings);
                    }
                }
                catch
                {
                    Txt_Decsription.text = LocalizationManager.GetTranslation(text);
                }
            }
            else
            {
                Txt_Decsription.text = LocalizationManager.GetTranslation(text);
            }
            ButtonActionChangeStatus();
        }

    }

    /// <summary>
    /// A completed, unclaimed quest sends a claim request with a 10 second timeout. A quest that is
    /// not completed redirects through EventGoIndex. A completed and already claimed quest does
    /// nothing.
    /// </summary>
    public void OnClickClamQuest()
    {
        SfxController.Sound.MenuBtnTap();
        if (QuestData.isCompleted)
        {
            if (!QuestData.isClam)
            {
                if (QuestData == null)
                {
                    return;
                }

                ManualSingletonMono<SGUNet>.Instance.Request<BattlePassClamQuestResponse>(
                        new BattlePassClamQuestRequest(
                            QuestData.ID,
                            QuestData.QuestCategory
                        ),
                        (res, state, unit) =>
                        {
                            // Marks the quest claimed and adds gem and gold only when positive.
                            // Battle stars are added as returned, then the new total is mirrored
                            // to BattlePassUI before the quest list and the button refresh.
                            QuestData.isClam = true;
                            if (res.RewardGem > 0)
                            {
                                SGPlayersManager.PlayerMe.Property.Gem +=
                                    res.RewardGem;
                            }

                            if (res.RewardGold > 0)
                            {
                                SGPlayersManager.PlayerMe.Property.Gold +=
                                    res.RewardGold;
                            }

                            SGPlayersManager.PlayerMe.Property.BattleStar +=
                                    res.BattleStar;

                            BattlePassUI.Instance.BattleStar = SGPlayersManager.PlayerMe.Property.BattleStar;

                            battleChallengeQuestUI.UpdateData(QuestData.ID, QuestData.QuestCategory);
                            ButtonActionChangeStatus();
                        }, timeOut: 10f);
            }
        }
        else
        {
            BattlePassUI.Instance.OnClickGoUI(EventGoIndex);
        }
    }

    /// <summary>
    /// Completed and claimed shows the receive label, disabled. Completed and unclaimed shows the
    /// receive label, enabled. Otherwise the button shows the go label and is enabled unless the
    /// quest is locked.
    /// </summary>
    private void ButtonActionChangeStatus()
    {
        if (QuestData.isCompleted)
        {
            if (QuestData.isClam)
            {
                Btn_Action.GetComponentInChildren<Text>().text = ScriptLocalization.UI_RECEIVE;
                Btn_Action.interactable = false;
            }
            else
            {
                Btn_Action.GetComponentInChildren<Text>().text = ScriptLocalization.UI_RECEIVE;
                Btn_Action.interactable = true;
            }
        }
        else
        {
            if (QuestData.isLock)
            {
                Btn_Action.interactable = false;
            }
            else
            {
                Btn_Action.interactable = true;
            }

            Btn_Action.GetComponentInChildren<Text>().text = ScriptLocalization.UI_GO;
        }
    }

    #endregion
}
