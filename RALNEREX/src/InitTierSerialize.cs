/*
 * One integer per tier 1 to 6; field names must match the keys of the per-tier JSON it is parsed
 * from.
 */
using System;
using UnityEngine;

[Serializable]
public class InitTierSerialize
{
    public int Tier1;
    public int Tier2;
    public int Tier3;
    public int Tier4;
    public int Tier5;
    public int Tier6;

}
