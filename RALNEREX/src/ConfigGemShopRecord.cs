/*
 * One gem shop entry: display title and icon, a price string and the gems granted.
 */
using System;
using UnityEngine;

[Serializable]
public class ConfigGemShopRecord
{
    public string id;
    public string title;
    public string icon;
    public string price;
    public int gemReward;
}
