/*
 * One settings row of integer values, reached through ConfigOpenAtLevel.record.
 */
using System;
using UnityEngine;

[Serializable]
public class ConfigOpenAtLevelRecord
{
    public int id;
    public int Manual1vs1LevelRequired;
    public int ChangeName;
}
