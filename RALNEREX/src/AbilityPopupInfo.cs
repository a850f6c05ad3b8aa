/*
 * Shows a standalone info popup for one ability. SetData reads the upgrade and stat configs for
 * the item's level and fills the name, icon, level, exp, rarity, type and stat lines, then
 * activates the popup. The steps match AbilityListSelect.AbilityItem, except that there is no
 * unequip button to toggle.
 */
using DG.Tweening;
using I2.Loc;
using SuperScrollView;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class AbilityPopupInfo : MonoBehaviour
{
    //UI
    public Text Txt_InfoName;
    public Image Img_Info;
    public Text Txt_Level;
    public Text Txt_Rarity;
    public Text Txt_TypeSkill;
    public Text Txt_Description;
    public Text Txt_Exp;
    public AbilityLineInfoStat[] ListSlotInfoAbility;

    /// <summary>
    /// Item last passed to SetData.
    /// </summary>
    public AbilityItemData AbilitiSeleted;

    public AbilityPopupInfo()
    {
    }


    /// <summary>
    /// The exp line shows the upgrade amount for the item's rarity at its level, or the max label
    /// when that amount is 0 or less; e.g. exp 12 with an amount of 40 reads 12/40.
    /// </summary>
    public void SetData(AbilityItemData data)
    {
        AbilitiSeleted = data;
        
        //Main menu Info
        ConfigUpgradeAbilityRecord _levelUpInfo = SGConfigManager.configUpgradeAbility.GetConfigByLevel(data.Level);
        Txt_InfoName.text = LocalizationManager.GetLocalizeWithName(data.ItemSkill.displayName);
        Img_Info.sprite = SGResourceManager.GetAbilityIcon(data.ItemSkill.iconName);
        Txt_Level.text = $"{ScriptLocalization.UI_LEVEL} {data.Level}";
        int _amount = _levelUpInfo.GetAmount(data.ItemSkill.abilityRarity);
        Txt_Exp.text = $"{data.Exp}/{(_amount > 0 ? _amount.ToString() : ScriptLocalization.ABILITY_MAX)}";
        Txt_Description.text = LocalizationManager.GetLocalizeWithDesc(data.ItemSkill.displayName);

        // Each of the six rarities gets its own text color; any other value keeps the previous
        // text.
        switch (data.ItemSkill.abilityRarity)
        {
            case AbilityRarity.Common:
                Txt_Rarity.text = $"{ScriptLocalization.UI_RARITY}: <color=#000000>{ADUtils.GetRarityNameLocalize((int)data.ItemSkill.abilityRarity)}</color>";
                break;
            case AbilityRarity.Epic:
                Txt_Rarity.text = $"{ScriptLocalization.UI_RARITY}: <color=#9900AE>{ADUtils.GetRarityNameLocalize((int)data.ItemSkill.abilityRarity)}</color>";
                break;
            case AbilityRarity.Immortal:
                Txt_Rarity.text = $"{ScriptLocalization.UI_RARITY}: <color=#CC6600>{ADUtils.GetRarityNameLocalize((int)data.ItemSkill.abilityRarity)}</color>";
                break;
            case AbilityRarity.Legendary:
                Txt_Rarity.text = $"{ScriptLocalization.UI_RARITY}: <color=#ff0000>{ADUtils.GetRarityNameLocalize((int)data.ItemSkill.abilityRarity)}</color>";
                break;
            case AbilityRarity.Rare:
                Txt_Rarity.text = $"{ScriptLocalization.UI_RARITY}: <color=#006600>{ADUtils.GetRarityNameLocalize((int)data.ItemSkill.abilityRarity)}</color>";
                break;
            case AbilityRarity.Ultimate:
                Txt_Rarity.text = $"{ScriptLocalization.UI_RARITY}: <color=#FF33FF>{ADUtils.GetRarityNameLocalize((int)data.ItemSkill.abilityRarity)}</color>";
                break;
        }
        if (data.ItemSkill.passiveSkill)
        {
            Txt_TypeSkill.text = $"<color=#004074>{ScriptLocalization.ABILITY_TYPE_PASSIVE}</color>";
        }
        else
        {
            Txt_TypeSkill.text = $"<color=#66ff66>{ScriptLocalization.ABILITY_TYPE_ACTIVE}</color>";
        }


        //Info purpuse
        ConfigAbilityStatsRecord _statRecord = SGConfigManager.configAbilityStats.GetConfigByid(data.ID);

        // All lines are hidden first and then filled from index 0, so the stats shown must fit
        // within the array.
        for (int i = 0; i < ListSlotInfoAbility.Length; i++)
        {
            ListSlotInfoAbility[i].gameObject.SetActive(false);
        }

        int index = 0;
        if (!data.ItemSkill.isSummmon)
        {
            var _dicStat = _statRecord.GetDicStatByLevel(data.Level);
            if (_dicStat != null)
            {
                foreach (var dic in _dicStat)
                {
                    // A value of -1 takes the text from the skill's specification under the same
                    // key; when that key is absent the stat gets no line.
                    if (dic.Value.Value == -1)
                    {
                        if (data.ItemSkill.specification.ContainsKey(dic.Key))
                        {
                            ListSlotInfoAbility[index].SetData(dic.Key, dic.Value.Name, data.ItemSkill.specification[dic.Key]);
                            index++;
                        }
                    }
                    else
                    {
                        ListSlotInfoAbility[index].SetData(dic.Key, dic.Value.Name, dic.Value.Value.ToString());
                        index++;
                    }
                }
            }
        }
        else
        {
            // Summon skills get cooldown and duration lines only when the specification has them,
            // then count and level lines built from the infoCount and infoLevel headers.
            var _dicStat = _statRecord.GetDicStatSummonByLevel(data.Level);
            if (data.ItemSkill.specification.ContainsKey("cooldown"))
            {
                ListSlotInfoAbility[index].SetData("cooldown", _dicStat.cooldown.Name, data.ItemSkill.specification["cooldown"]);
                index++;
            }
            if (data.ItemSkill.specification.ContainsKey("duration"))
            {
                ListSlotInfoAbility[index].SetData("duration", _dicStat.duration.Name, data.ItemSkill.specification["duration"]);
                index++;
            }
            if (_dicStat.summon != null && _dicStat.summon.ContainsKey("infoCount"))
            {
                ListSlotInfoAbility[index].SetData("summon", _dicStat.summon["infoCount"].Name, data.ItemSkill.specification["infoCount"], false, true);
                // The header is removed before the dictionary becomes CurSubStat, so the line
                // holds only the sub-stats.
                _dicStat.summon.Remove("infoCount");
                ListSlotInfoAbility[index].data = data;
                ListSlotInfoAbility[index].CurSubStat = _dicStat.summon;
                ListSlotInfoAbility[index].isUpgrade = false;
                index++;
            }
            if (_dicStat.summonLevel != null && _dicStat.summonLevel.ContainsKey("infoLevel"))
            {
                ListSlotInfoAbility[index].SetData("summonLevel", _dicStat.summonLevel["infoLevel"].Name, data.ItemSkill.specification["infoLevel"], false, true);
                _dicStat.summonLevel.Remove("infoLevel");
                ListSlotInfoAbility[index].data = data;
                ListSlotInfoAbility[index].CurSubStat = _dicStat.summonLevel;
                ListSlotInfoAbility[index].isUpgrade = false;
                index++;
            }
        }
        // The popup is activated last, after every field has been set.
        this.gameObject.SetActive(true);
    }

    
}
