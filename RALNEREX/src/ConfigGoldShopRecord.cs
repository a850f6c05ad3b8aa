/*
 * One gold shop entry: display title and icon, gem cost and the gold granted.
 */
using System;
using UnityEngine;

[Serializable]
public class ConfigGoldShopRecord
{
    public int id;
    public string title;
    public string icon;
    public int gemPrice;
    public int goldReward;
}
