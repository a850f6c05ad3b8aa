using System.Collections.Generic;
using System;

/// <summary>
/// An equipped item, ability or character (itemClass "Weapon", "Equipment", "Ability" or
/// "Character"); idChar is the fighter it is equipped on.
/// </summary>
[Serializable]
public class GeneralItemEquipped
{
    public int id;
    public string instanceId;
    public int idChar;
    public string itemClass;
    public int level;
    public Dictionary<string, string> customData;
}
