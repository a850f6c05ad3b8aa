using System;

// Small records that ADAnalytic serializes to JSON as event parameter values.

/// <summary>An equipped (or newly granted) item: id and level.</summary>
[Serializable]
public class SimpleDataItemEquipped
{
    public int id;
    public int level;
}

/// <summary>An ability from a chest: id, rarity, and the cards (or experience) received.</summary>
[Serializable]
public class SimpleAbilityReward
{
    public int id;
    public int rarity;
    public int quantity;
}

/// <summary>A piece of equipment or a weapon from a chest, with its tier.</summary>
[Serializable]
public class SimpleEquipmentReward
{
    public int id;
    public int tier;
}

/// <summary>Experience granted to an item (a character).</summary>
[Serializable]
public class SimpleItemExpReward
{
    public int id;
    public int exp;
}
