/*
 * Per-level compound growth rates for base and sub stats, read by ConfigItemUpgrade.
 */
using System;
using UnityEngine;


[Serializable]
public class ConfigItemUpgradeRecord
{
    public int id;
    public float BaseStatsGrowthFactor;
    public float SubStatsGrowthFactor;
}
