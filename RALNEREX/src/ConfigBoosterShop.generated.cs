/*
 * Holds booster shop items keyed by string id. It can resolve a booster's type string, or the
 * first item of a given type.
 */
using System;
using UnityEngine;

[Serializable]
public class ConfigBoosterShopRecord
{
	public string id;
	public string title;
	public string description;
	public string type;
	public string icon;
	public float value;
	public int timeExpiredByHour;
	public int goldPrice;
	public int gemPrice;
	public int isOpen;
}

public class ConfigBoosterShop : SGConfigDataTable< ConfigBoosterShopRecord >
{
    public ConfigBoosterShop() : base ()
    {
    }

    public override void RebuildIndex()
    {
        this.RebuildIndexByField<string>("id");
    }

    public ConfigBoosterShopRecord GetConfigById(string _id)
    {
        return this.GetRecordByIndex<string>("id", _id);
    }

    /// <summary>
    /// Passes the record's type through only when it is one of the four listed values. Any other
    /// type, or an unknown id, logs an error and returns an empty string.
    /// </summary>
    public string GetBoosterTypeById(string _id)
    {
        ConfigBoosterShopRecord configResult = GetConfigById(_id);
        if (configResult != null)
        {
            switch (configResult.type)
            {
                case "GOLD_BOOST":
                    return "GOLD_BOOST";
                case "EXP_BOOST":
                    return "EXP_BOOST";
                case "CHEST_SPEED_UP":
                    return "CHEST_SPEED_UP";
                case "TOWER_KEY_UNLIMITED":
                    return "TOWER_KEY_UNLIMITED";
                default:
                    break;
            }
        }

        Debug.LogError("Cannot find booster type by id = " + _id);
        return string.Empty;
    }

    /// <summary>
    /// Returns the id of the first matching row in table order, or an empty string when no row has
    /// that type.
    /// </summary>
    public string GetDefaultBoosterIdByType(string _type)
    {
        for (int i = 0; i < Records.Count; i++)
        {
            if (Records[i].type.Equals(_type))
            {
                return Records[i].id;
            }
        }

        return string.Empty;
    }
}
