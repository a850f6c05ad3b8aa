/*
 * Stores bonus rates per item rarity and a drop weight for each bonus attribute. It picks a bonus
 * attribute for equipment by weighing each candidate's drop weight against a total the caller
 * supplies. One random roll is shared by all candidates. The pick is then made among the
 * candidates that the roll reaches.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class ConfigBonusAttributeRecord
{
	public string id;
	public float rateRare;
	public float rateEpic;
	public float rateLegendary;
	public float rateImmortal;
	public float rateUltimate;
	public float dropWeight;
}

public class ConfigBonusAttribute : SGConfigDataTable< ConfigBonusAttributeRecord >
{
    public ConfigBonusAttribute() : base ()
    {
    }

    public override void RebuildIndex()
    {
        this.RebuildIndexByField<string>("id");
    }

    public ConfigBonusAttributeRecord GetConfigById(string _id)
    {
        return this.GetRecordByIndex<string>("id", _id);
    }

    //Random Bonus Attribute of equip Item by drop weight mechanic
    public string RandomBonusByDropWeight(List<string> listBonusAvaiable, float totalDropWeight)
    {
        // A single candidate is returned at once, without looking up its record or rolling.
        if (listBonusAvaiable.Count == 1)
        {
            return listBonusAvaiable[0];
        }

        // Each candidate's rate is dropWeight / totalDropWeight, compared with one roll in [0, 1].
        // Among the candidates whose rate is at least the roll, the smallest rate wins. If none
        // reaches the roll, the largest rate wins, and ties are picked at random. With weights 10,
        // 30, 60 over 100, a roll of 0.25 picks the 0.3 candidate and a roll of 0.7 picks the 0.6
        // one.
        float random = UnityEngine.Random.Range(0f, 1f);
        float minRateValue = 999999f;
        float maxRateValue = 0f;
        List<string> listMinRateBonusDropWeight = new List<string>();
        List<string> listMaxRateBonusDropWeight = new List<string>();
        for (int i = 0; i < listBonusAvaiable.Count; i++)
        {
            // Uses the first record whose id occurs inside the candidate string. A candidate with
            // no such record is skipped and can never be returned.
            ConfigBonusAttributeRecord bonusAtt = Records.Find(r => listBonusAvaiable[i].Contains(r.id));
            if (bonusAtt != null)
            {
                float dropRateValue = bonusAtt.dropWeight / totalDropWeight;
                if (random <= dropRateValue)
                {
                    if (listMinRateBonusDropWeight.Count == 0 || minRateValue > dropRateValue)
                    {
                        minRateValue = dropRateValue;
                        listMinRateBonusDropWeight.Clear();
                    }

                    if (minRateValue == dropRateValue)
                        listMinRateBonusDropWeight.Add(listBonusAvaiable[i]);
                }

                if (maxRateValue < dropRateValue)
                {
                    maxRateValue = dropRateValue;
                    listMaxRateBonusDropWeight.Clear();
                }

                if (maxRateValue == dropRateValue)
                    listMaxRateBonusDropWeight.Add(listBonusAvaiable[i]);
            }
        }

        if (listMinRateBonusDropWeight.Count > 0)
        {
            return listMinRateBonusDropWeight[UnityEngine.Random.Range(0, listMinRateBonusDropWeight.Count)];
        }
        else if (listMaxRateBonusDropWeight.Count > 0)
        {
            return listMaxRateBonusDropWeight[UnityEngine.Random.Range(0, listMaxRateBonusDropWeight.Count)];
        }

        // Reached when the list is empty or no candidate matched a record.
        return string.Empty;
    }

    /// <summary>
    /// Returns 0 for an unknown id or for a rarity outside the five listed cases.
    /// </summary>
    public float GetRateBonusByRarityAttribute(string _id, int rarity)
    {
        ConfigBonusAttributeRecord record = this.GetRecordByIndex<string>("id", _id);
        if (record != null)
        {
            switch (rarity)
            {
                case (int)ItemRarity.Rare:
                    return record.rateRare;
                case (int)ItemRarity.Epic:
                    return record.rateEpic;
                case (int)ItemRarity.Legendary:
                    return record.rateLegendary;
                case (int)ItemRarity.Immortal:
                    return record.rateImmortal;
                case (int)ItemRarity.Ultimate:
                    return record.rateUltimate;
                default:
                    break;
            }
        }

        return 0f;
    }
}
