/*
 * Shows a single battle pass quest notification built from a QuestCell and its battle pass config
 * entry. Setdata fills the name, the progress text and fill, the battle star reward text and an
 * icon chosen by quest type and category. A tap either claims the reward when c has reached t or
 * redirects through BattlePassUI. After a claim, UpdateData marks the matching daily quest in the
 * player's data and fires the BattlePassUI.Updatedata refresh callback.
 */
using RALNEREX.UnityNetwork;
using UnityEngine;
using UnityEngine.UI;

public class QuestNotiPrefab : MonoBehaviour
{
    public NotiBattlePass notiBattlePass;

    public Text Txt_Name;
    public Text Txt_Count;
    public Text Txt_Reward;
    public Image Img_Fill;
    public Image Img_Icon;

    public Sprite spr_Star;
    public Sprite spr_Crystal;
    public Sprite spr_Material;

    private QuestCell QuestData;

    /// <summary>
    /// The config is looked up by id alone, and its questName is the localization key for the
    /// title.
    /// </summary>
    public void Setdata(QuestCell questCell)
    {
        QuestData = questCell;

        var config = SGConfigManager.configBattlePass.GetQuestByIDandQuestID(questCell.id);

        string text = config.questName;

        // Shows the smaller of c and t over t. Example: c of 7 and t of 5 gives "5/5".
        Txt_Count.text = string.Format("{0}/{1}", questCell.c > questCell.t ? questCell.t : questCell.c, questCell.t);

        // The reward text is always the battle star amount, whatever icon is chosen below.
        Txt_Reward.text = config.rewardBattleStars.ToString();

        Img_Fill.fillAmount = (float)questCell.c / (float)questCell.t;

        // "QuestDone" quests get the material icon in the DailyQuest category and the crystal icon
        // otherwise. All other quest types get the star icon.
        if (config.questType.Equals("QuestDone"))
        {
            if (config.questCategory.Equals("DailyQuest"))
            {
                Img_Icon.sprite = spr_Material;
            }
            else
            {
                Img_Icon.sprite = spr_Crystal;
            }
        }
        else
        {
            Img_Icon.sprite = spr_Star;
        }


        // Resolves the description parameter the same way QuestItemPrefab does, but from q, and
        // writes the result into the title.
        string[] strings = config.questDesParam.Split(';');

        if (strings != null && strings.Length > 0)
        {
            try
            {
                if (!string.IsNullOrEmpty(questCell.q))
                {
                    string resultString = string.Empty;

                    if (strings[1].Equals("Ability"))
                    {
                        int idParam = int.Parse(questCell.q);

                        var skill = SGResourceManager.GetSkillByDef((SkillDef)idParam);
                        if (skill != null)
                        {
                            resultString = I2.Loc.LocalizationManager.GetLocalizeWithName(skill.displayName);
                        }
                        else
                        {
                            var skillConfig = SGConfigManager.configAbilityStats.GetConfigByid(idParam);
                            resultString = skillConfig.name;
                        }
                    }
                    else if (strings[1].Equals("Fighter"))
                    {
                        int idParam = int.Parse(questCell.q);

                        var champion = SGConfigManager.configCharacter.GetCharacterByID(idParam);

                        resultString = champion.displayName;
                    }
                    else if (strings[1].Equals("WeaponType"))
                    {
                        int type = int.Parse(questCell.q);
                        resultString = ADUtils.GetNameWeaponType(type);
                    }
                    Txt_Name.text = string.Format(I2.Loc.LocalizationManager.GetTranslation(text), strings[0], resultString);
                }
                else
                {
                    Txt_Name.text = string.Format(I2.Loc.LocalizationManager.GetTranslation(text), strings);
                }
            }
            catch
            {
                Txt_Name.text = I2.Loc.LocalizationManager.GetTranslation(text);
            }
        }
        else
        {
            Txt_Name.text = I2.Loc.LocalizationManager.GetTranslation(text);
        }
    }

    /// <summary>
    /// Does nothing when Setdata has not run or the config lookup fails. A claim is sent once c is
    /// at least t; otherwise the player is redirected.
    /// </summary>
    public void OnclickQuest()
    {
        SfxController.Sound.MenuBtnTap();
        if (QuestData == null)
        {
            return;
        }

        var config = SGConfigManager.configBattlePass.GetQuestByIDandQuestID(QuestData.id);
        if (config != null)
        {
            if (QuestData.c >= QuestData.t)
            {
                ManualSingletonMono<SGUNet>.Instance.Request<BattlePassClamQuestResponse>(
                            new BattlePassClamQuestRequest(
                                QuestData.id,
                                config.questCategory
                            ),
                            (res, state, unit) =>
                            {
                                // Gem and gold are added only when positive, while battle stars
                                // are added as returned, before the shared player data is marked.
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

                                UpdateData(res.questId, config.questCategory);
                            }, timeOut: 10f);
            }
            else
            {
                BattlePassUI.Instance.OnClickGoUI(config.questRedirect);
            }
        }
    }

    /// <summary>
    /// Only DailyQuest entries are marked: the entry whose id matches gets cl set to 1, and a
    /// missing match is skipped. The refresh callback fires for every category when it is set.
    /// </summary>
    public void UpdateData(string id, string questCategory)
    {
        if (questCategory == "DailyQuest")
        {
            var data = SGPlayersManager.PlayerMe.BattlePassQuest.DailyQuest.DataQuest.Find((r) =>
            {
                return r.id == id;
            });

            if (data != null)
            {
                data.cl = 1;
            }
        }

        if (BattlePassUI.Updatedata != null)
        {
            BattlePassUI.Updatedata();
        }
    }
}
