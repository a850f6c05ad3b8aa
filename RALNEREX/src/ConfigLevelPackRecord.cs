/*
 * One level pack: required level, store product id, and the chest and gem rewards.
 */
using System;
using UnityEngine;

[Serializable]
public class ConfigLevelPackRecord
{
    public int id;
    public int levelRequired;
    public string productId;
    public string chestIdReward;
    public int gemReward;
}
