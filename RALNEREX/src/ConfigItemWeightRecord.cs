/*
 * Maps a rarity's int value to its weight, read by ConfigItemWeight.
 */
using System;
using UnityEngine;


[Serializable]
public class ConfigItemWeightRecord
{
    public int rarity;
    public int weight;
}
