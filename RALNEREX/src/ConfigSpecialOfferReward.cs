/*
 * Special offer packages keep their rewards as a JSON string.
 * ConfigSpecialOfferReward.RebuildIndex indexes rows by packageId and then parses each row's
 * itemReward into a PFSpecialOfferRewardData. GetRewardData hands out that parsed object, which is
 * null until parsing has run or when it produced nothing. The PF classes describe the nested JSON:
 * fixed amounts, lists of specific equipment and abilities, and descriptions of random draws.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class ConfigSpecialOfferRewardRecord
{
    public string packageId;
    public string title;
    public string description;
    public string imageURI;
    public string itemReward;

    /// <summary>
    /// Parsed once per load and returned as the same instance on every GetRewardData call, so all
    /// callers share it.
    /// </summary>
    PFSpecialOfferRewardData rewardDataDeserialized;
    public void DeserializeData()
    {
        rewardDataDeserialized = JsonUtility.FromJson<PFSpecialOfferRewardData>(itemReward);
    }
    public PFSpecialOfferRewardData GetRewardData()
    {
        return rewardDataDeserialized;
    }
}

public class ConfigSpecialOfferReward : SGConfigDataTable<ConfigSpecialOfferRewardRecord>
{
    public override void RebuildIndex()
    {
        RebuildIndexByField("packageId");

        for (int i = 0; i < Records.Count; i++)
        {
            Records[i].DeserializeData();
        }
    }

    public ConfigSpecialOfferRewardRecord GetConfigByPackageId(string _packageId)
    {
        return GetRecordByIndex<string>("packageId", _packageId);
    }
}

/// <summary>
/// JsonUtility matches fields by name, so these must match the JSON keys. Absent numeric keys stay
/// 0.
/// </summary>
[Serializable]
public class PFSpecialOfferRewardData
{
    public string productId;
    public StringKeyValue titleLimit;
    public string titleDiscount;
    public int goldReward;
    public int gemReward;
    public int materialReward;
    public int towerKeyReward;
    public List<PFSpecialOfferEquipmentDetail> equipments;
    public PFSpecialOfferRandomEquipment randomEquipment;
    public List<PFSpecialOfferAbilityDetail> abilities;
    public PFSpecialOfferRandomAbility randomAbility;
    public PFSpecialOfferCharacterDetail characterID;
    public PFSpecialOfferRandomCharacter randomCharacter;
    public int expBooster;
    public int goldBooster;
    public int chestBooster;
    public int towerKeyUnlimited;
    public int shield;
    public int battlePass;
    public string chest;
    public int isLocked;
}

[Serializable]
public class PFSpecialOfferEquipmentDetail
{
    public int id;
    public int rarity;
}

[Serializable]
public class PFSpecialOfferRandomEquipment
{
    public int quantity;
    public int tier;
    public int rarity;
    public int type;
}

[Serializable]
public class PFSpecialOfferAbilityDetail
{
    public int id;
    public int quantity;
}

[Serializable]
public class PFSpecialOfferRandomAbility
{
    public int stack;
    public int rarity;
    public int quantity;
}

[Serializable]
public class PFSpecialOfferCharacterDetail
{
    public int id;
    public int exp;
}

[Serializable]
public class PFSpecialOfferRandomCharacter
{
    public int stack;
    public int rarity;
    public int exp;
}
