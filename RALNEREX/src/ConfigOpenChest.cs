/*
 * Holds chest reward settings stored as rows whose columns are JSON strings, and turns them into
 * values per rank and per rarity. ConfigOpenChest.RebuildIndex indexes the rows by id and then
 * calls DeserializeData on every row. DeserializeData parses the gold, stack, type, drop-rate and
 * probability strings into private objects kept on the record. The public getters read those
 * parsed objects, so they fall back to 0, null or Common when parsing has not run or produced
 * nothing. The rank getters share one bucket scheme: rank 0 is unranked, ranks 1 to 24 fall into
 * groups of three, and 25 is legend.
 */
using System;
using System.Collections.Generic;
using PlayFab.Json;
using UnityEngine;

[Serializable]
public class ConfigOpenChestRecord
{
    /// <summary>
    /// These are the raw JSON strings from the table. DeserializeData parses each of them once. Two
    /// are the exception: expCharReward and guaranteeType are parsed again on every call to their
    /// getters.
    /// </summary>
    public string id;
    public string gold;
    public string abilityCard;
    public string abilityType;
    public string abilityDropRate;
    public string equipmentStack;
    public string equipmentCard;
    public string guaranteeType;
    public string characterStack;
    public string characterCard;
    public string expCharReward;
    public int timeOpen;

    /// <summary>
    /// These are the parsed forms of the JSON columns. They stay null until DeserializeData runs,
    /// and most getters return a fallback when theirs is null.
    /// </summary>
    GoldDataDeserialize goldDeserialized;
    StackDataDeserialize abilityStackDeserialized;
    StackDataDeserialize abilityTypeDeserialized;
    ItemDropRateDeserialize abilityDropRateDeserialized;
    /// <summary>
    /// Cache for GetAbilityArrayDropRate. Once it is filled, the same array instance goes to every
    /// caller, so a change one caller makes is seen by the next.
    /// </summary>
    float[] abilityArrayDropRate;
    StackDataDeserialize equipmentStackDeserialized;
    ItemDataDeserialize equipmentProbDeserialized;
    StackDataDeserialize characterStackDeserialized;
    ItemDataDeserialize characterProbDeserialized;

    /// <summary>
    /// JsonUtility maps JSON keys onto fields by name, so each string must use the field names of
    /// the private classes at the bottom of this record. Each parse replaces the previous result
    /// for that column.
    /// </summary>
    public void DeserializeData()
    {
        goldDeserialized = JsonUtility.FromJson<GoldDataDeserialize>(gold);
        abilityStackDeserialized = JsonUtility.FromJson<StackDataDeserialize>(abilityCard);
        abilityTypeDeserialized = JsonUtility.FromJson<StackDataDeserialize>(abilityType);
        abilityDropRateDeserialized = JsonUtility.FromJson<ItemDropRateDeserialize>(abilityDropRate);
        equipmentStackDeserialized = JsonUtility.FromJson<StackDataDeserialize>(equipmentStack);
        equipmentProbDeserialized = JsonUtility.FromJson<ItemDataDeserialize>(equipmentCard);
        characterStackDeserialized = JsonUtility.FromJson<StackDataDeserialize>(characterStack);
        characterProbDeserialized = JsonUtility.FromJson<ItemDataDeserialize>(characterCard);
    }
    /// <summary>
    /// Picks the stack count for the player's rank tier. Rank 0 is unranked, ranks 1 to 3 are
    /// bronze, 4 to 6 silver, and so on up to 22 to 24 champion, with 25 legend. For example,
    /// userRank 8 falls in 7 to 9 and returns the gold value. Negative ranks, ranks above 25 and an
    /// unparsed column all give 0.
    /// </summary>
    public int GetAbilityStackByRank(int userRank)
    {
        if(abilityStackDeserialized == null)
        {
            return 0;
        }
        switch (userRank)
        {
            case 0:
                return abilityStackDeserialized.unranked;
            case 1:
            case 2:
            case 3:
                return abilityStackDeserialized.bronze;
            case 4:
            case 5:
            case 6:
                return abilityStackDeserialized.silver;
            case 7:
            case 8:
            case 9:
                return abilityStackDeserialized.gold;
            case 10:
            case 11:
            case 12:
                return abilityStackDeserialized.plantinum;
            case 13:
            case 14:
            case 15:
                return abilityStackDeserialized.diamond;
            case 16:
            case 17:
            case 18:
                return abilityStackDeserialized.master;
            case 19:
            case 20:
            case 21:
                return abilityStackDeserialized.challenger;
            case 22:
            case 23:
            case 24:
                return abilityStackDeserialized.champion;
            case 25:
                return abilityStackDeserialized.legend;
        }
        return 0;
    }
    /// <summary>
    /// Uses the same rank-to-tier buckets as GetAbilityStackByRank, read from the parsed
    /// abilityType column. Out-of-range ranks and missing config return 0.
    /// </summary>
    public int GetAbilityTypeByRank(int userRank)
    {
        if (abilityTypeDeserialized == null)
        {
            return 0;
        }
        switch (userRank)
        {
            case 0:
                return abilityTypeDeserialized.unranked;
            case 1:
            case 2:
            case 3:
                return abilityTypeDeserialized.bronze;
            case 4:
            case 5:
            case 6:
                return abilityTypeDeserialized.silver;
            case 7:
            case 8:
            case 9:
                return abilityTypeDeserialized.gold;
            case 10:
            case 11:
            case 12:
                return abilityTypeDeserialized.plantinum;
            case 13:
            case 14:
            case 15:
                return abilityTypeDeserialized.diamond;
            case 16:
            case 17:
            case 18:
                return abilityTypeDeserialized.master;
            case 19:
            case 20:
            case 21:
                return abilityTypeDeserialized.challenger;
            case 22:
            case 23:
            case 24:
                return abilityTypeDeserialized.champion;
            case 25:
                return abilityTypeDeserialized.legend;
        }
        return 0;
    }
    


    /// <summary>
    /// Returns the drop rate for a rarity index from 0 (Common) to 5 (Ultimate). A value outside
    /// that range, such as 6 or -1, gets the Common rate rather than 0. Only a missing parsed
    /// object yields 0.
    /// </summary>
    public float GetAbilityDropRate(int itemRarity)
    {
        if (abilityDropRateDeserialized == null)
        {
            return 0f;
        }
        switch (itemRarity)
        {
            case 5:
                return abilityDropRateDeserialized.Ultimate;
            case 4:
                return abilityDropRateDeserialized.Immortal;
            case 3:
                return abilityDropRateDeserialized.Legendary;
            case 2:
                return abilityDropRateDeserialized.Epic;
            case 1:
                return abilityDropRateDeserialized.Rare;
            case 0:
                return abilityDropRateDeserialized.Common;
        }
        return abilityDropRateDeserialized.Common;
    }
    /// <summary>
    /// Copies the same rates as GetAbilityDropRate into six slots indexed by rarity, so index 3
    /// holds the Legendary rate. The array is built on the first call and reused afterwards.
    /// </summary>
    public float[] GetAbilityArrayDropRate()
    {
        if(abilityArrayDropRate == null)
        {
            abilityArrayDropRate = new float[6];
            abilityArrayDropRate[5] = abilityDropRateDeserialized.Ultimate;
            abilityArrayDropRate[4] = abilityDropRateDeserialized.Immortal;
            abilityArrayDropRate[3] = abilityDropRateDeserialized.Legendary;
            abilityArrayDropRate[2] = abilityDropRateDeserialized.Epic;
            abilityArrayDropRate[1] = abilityDropRateDeserialized.Rare;
            abilityArrayDropRate[0] = abilityDropRateDeserialized.Common;
        }
        return abilityArrayDropRate;
    }
    /// <summary>
    /// Equipment stack count by rank tier, using the same buckets as GetAbilityStackByRank. It
    /// returns 0 for ranks outside 0 to 25 or when the column was not parsed.
    /// </summary>
    public int GetEquipmentStackByRank(int userRank)
    {
        if (equipmentStackDeserialized == null)
        {
            return 0;
        }
        switch (userRank)
        {
            case 0:
                return equipmentStackDeserialized.unranked;
            case 1:
            case 2:
            case 3:
                return equipmentStackDeserialized.bronze;
            case 4:
            case 5:
            case 6:
                return equipmentStackDeserialized.silver;
            case 7:
            case 8:
            case 9:
                return equipmentStackDeserialized.gold;
            case 10:
            case 11:
            case 12:
                return equipmentStackDeserialized.plantinum;
            case 13:
            case 14:
            case 15:
                return equipmentStackDeserialized.diamond;
            case 16:
            case 17:
            case 18:
                return equipmentStackDeserialized.master;
            case 19:
            case 20:
            case 21:
                return equipmentStackDeserialized.challenger;
            case 22:
            case 23:
            case 24:
                return equipmentStackDeserialized.champion;
            case 25:
                return equipmentStackDeserialized.legend;
        }
        return 0;
    }
    /// <summary>
    /// Converts the equipment percentages to fractions in a new six-entry array ordered Common to
    /// Ultimate. For example, a Common value of 45 becomes 0.45. The Exp field is not used here.
    /// When the column was not parsed the result is null, not an empty array.
    /// </summary>
    public double[] GetEquipmentProbability()
    {
        if (equipmentProbDeserialized == null)
        {
            return null;
        }

        double[] equipmentProb = new double[6];
        equipmentProb[0] = equipmentProbDeserialized.Common / 100f;
        equipmentProb[1] = equipmentProbDeserialized.Rare / 100f;
        equipmentProb[2] = equipmentProbDeserialized.Epic / 100f;
        equipmentProb[3] = equipmentProbDeserialized.Legendary / 100f;
        equipmentProb[4] = equipmentProbDeserialized.Immortal / 100f;
        equipmentProb[5] = equipmentProbDeserialized.Ultimate / 100f;
        return equipmentProb;
    }
    /// <summary>
    /// Character stack count by rank tier, with the same buckets and 0 fallback as the other stack
    /// getters.
    /// </summary>
    public int GetCharacterStackByRank(int userRank)
    {
        if (characterStackDeserialized == null)
        {
            return 0;
        }
        switch (userRank)
        {
            case 0:
                return characterStackDeserialized.unranked;
            case 1:
            case 2:
            case 3:
                return characterStackDeserialized.bronze;
            case 4:
            case 5:
            case 6:
                return characterStackDeserialized.silver;
            case 7:
            case 8:
            case 9:
                return characterStackDeserialized.gold;
            case 10:
            case 11:
            case 12:
                return characterStackDeserialized.plantinum;
            case 13:
            case 14:
            case 15:
                return characterStackDeserialized.diamond;
            case 16:
            case 17:
            case 18:
                return characterStackDeserialized.master;
            case 19:
            case 20:
            case 21:
                return characterStackDeserialized.challenger;
            case 22:
            case 23:
            case 24:
                return characterStackDeserialized.champion;
            case 25:
                return characterStackDeserialized.legend;
        }
        return 0;
    }
    /// <summary>
    /// Like GetEquipmentProbability but with seven entries. Index 0 is the Exp share and indexes 1
    /// to 6 run Common to Ultimate, so each rarity sits one slot higher than in the equipment
    /// array. A stored 20 becomes 0.2, and the result is null when the column was not parsed.
    /// </summary>
    public double[] GetCharacterProbability()
    {
        if (characterProbDeserialized == null)
        {
            return null;
        }

        double[] characterProb = new double[7];
        characterProb[0] = characterProbDeserialized.Exp / 100f;
        characterProb[1] = characterProbDeserialized.Common / 100f;
        characterProb[2] = characterProbDeserialized.Rare / 100f;
        characterProb[3] = characterProbDeserialized.Epic / 100f;
        characterProb[4] = characterProbDeserialized.Legendary / 100f;
        characterProb[5] = characterProbDeserialized.Immortal / 100f;
        characterProb[6] = characterProbDeserialized.Ultimate / 100f;
        return characterProb;
    }
    /// <summary>
    /// Picks the tier's gold range string using the same rank buckets and passes it to
    /// Utils.RandomMinMaxFromString with '-' as the separator, so each tier entry is written like
    /// "100-200". A new amount is drawn on each call. Ranks outside 0 to 25 and an unparsed gold
    /// column return 0.
    /// </summary>
    public int GetRandomGoldByRank(int userRank)
    {
        if (goldDeserialized != null)
        {
            switch (userRank)
            {
                case 0:
                    return Utils.RandomMinMaxFromString<int>(goldDeserialized.unranked, '-');
                case 1:
                case 2:
                case 3:
                    return Utils.RandomMinMaxFromString<int>(goldDeserialized.bronze, '-');
                case 4:
                case 5:
                case 6:
                    return Utils.RandomMinMaxFromString<int>(goldDeserialized.silver, '-');
                case 7:
                case 8:
                case 9:
                    return Utils.RandomMinMaxFromString<int>(goldDeserialized.gold, '-');
                case 10:
                case 11:
                case 12:
                    return Utils.RandomMinMaxFromString<int>(goldDeserialized.plantinum, '-');
                case 13:
                case 14:
                case 15:
                    return Utils.RandomMinMaxFromString<int>(goldDeserialized.diamond, '-');
                case 16:
                case 17:
                case 18:
                    return Utils.RandomMinMaxFromString<int>(goldDeserialized.master, '-');
                case 19:
                case 20:
                case 21:
                    return Utils.RandomMinMaxFromString<int>(goldDeserialized.challenger, '-');
                case 22:
                case 23:
                case 24:
                    return Utils.RandomMinMaxFromString<int>(goldDeserialized.champion, '-');
                case 25:
                    return Utils.RandomMinMaxFromString<int>(goldDeserialized.legend, '-');
            }
        }
        return 0;
    }

    /// <summary>
    /// Reads two integers separated by ';', for example "10;30". UnityEngine.Random.Range with int
    /// arguments excludes the upper bound, so that example yields 10 to 29. Any split that does not
    /// give exactly two parts logs an error and returns 8.
    /// </summary>
    public int GetRandomExpCharReward()
    {
        string[] result = expCharReward.Split(';');
        if(result.Length != 2)
        {
            Debug.LogError("ExpCharReward invalid");
            return 8;
        }
        int minReward = 8;
        int maxReward = 50;
        int.TryParse(result[0],out minReward);
        int.TryParse(result[1], out maxReward);

        return UnityEngine.Random.Range(minReward,maxReward);
    }
    /// <summary>
    /// Parses guaranteeType with the PlayFab JSON wrapper into a new string-to-int dictionary on
    /// each call. A null or empty string returns null.
    /// </summary>
    public Dictionary<string, int> GetGuaranteeRarity()
    {
        if (string.IsNullOrEmpty(guaranteeType))
        {
            return null;
        }
        return JsonWrapper.DeserializeObject<Dictionary<string, int>>(guaranteeType);
    }
    /// <summary>
    /// Gold is kept as a string per tier because each entry holds a range for
    /// RandomMinMaxFromString rather than a single number.
    /// </summary>
    [Serializable]
    private class GoldDataDeserialize
    {
        public string unranked;
        public string bronze;
        public string silver;
        public string gold;
        public string plantinum;
        public string diamond;
        public string master;
        public string challenger;
        public string champion;
        public string legend;
    }
    /// <summary>
    /// The ability stack, ability type, equipment stack and character stack columns all share this
    /// type, so they all use the same tier keys.
    /// </summary>
    [Serializable]
    private class StackDataDeserialize
    {
        public int unranked;
        public int bronze;
        public int silver;
        public int gold;
        public int plantinum;
        public int diamond;
        public int master;
        public int challenger;
        public int champion;
        public int legend;
    }

    /// <summary>
    /// The equipment and character probability columns share this type. Only
    /// GetCharacterProbability reads Exp.
    /// </summary>
    [Serializable]
    private class ItemDataDeserialize
    {
        public float Exp;
        public float Common;
        public float Rare;
        public float Epic;
        public float Legendary;
        public float Immortal;
        public float Ultimate;
    }

    [Serializable]
    private class ItemDropRateDeserialize
    {
        public float Common;
        public float Rare;
        public float Epic;
        public float Legendary;
        public float Immortal;
        public float Ultimate;
    }
}

/// <summary>
/// Chest table keyed by id. Each row's JSON columns are parsed right after indexing, so the getters
/// have data from the first lookup onward.
/// </summary>
public class ConfigOpenChest : SGConfigDataTable<ConfigOpenChestRecord>
{
    public override void RebuildIndex()
    {
        RebuildIndexByField("id");
        for (int i = 0; i < Records.Count; i++)
        {
            Records[i].DeserializeData();
        }
    }
    /// <summary>
    /// Looks up by the same "id" field name that RebuildIndex indexed.
    /// </summary>
    public ConfigOpenChestRecord GetChestByID(string id)
    {
        return GetRecordByIndex("id", id);
    }
}
