/*
 * Holds, for each ability level, the card count, coin cost and experience gain for each rarity, as
 * three groups of six columns. The table indexes rows by level, and each of the record's three
 * getters picks one column using an AbilityRarity value. A caller first fetches the row for a
 * level and then asks it about a rarity.
 */
using System;

[Serializable]
public class ConfigUpgradeAbilityRecord
{
    public int level;
    public int cardCommon;
    public int cardRare;
    public int cardEpic;
    public int cardLegendary;
    public int cardImmortal;
    public int cardUltimate;
    public int coinCommon;
    public int coinRare;
    public int coinEpic;
    public int coinLegendary;
    public int coinImmortal;
    public int coinUltimate;
    public int expGainCommon;
    public int expGainRare;
    public int expGainEpic;
    public int expGainLegendary;
    public int expGainImmortal;
    public int expGainUltimate;

    //base on rarity
    public int GetAmount(AbilityRarity Rarity)
    {
        int Amount = -1;
        switch (Rarity)
        {
            case AbilityRarity.Common:
                Amount = cardCommon;
                break;

            case AbilityRarity.Rare:
                Amount = cardRare;
                break;

            case AbilityRarity.Epic:
                Amount = cardEpic;
                break;

            case AbilityRarity.Legendary:
                Amount = cardLegendary;
                break;

            case AbilityRarity.Immortal:
                Amount = cardImmortal;
                break;
            case AbilityRarity.Ultimate:
                Amount = cardUltimate;
                break;
        }
        return Amount;
    }
    //base on rarity
    public int GetCoin(AbilityRarity Rarity)
    {
        int Amount = -1;
        switch (Rarity)
        {
            case AbilityRarity.Common:
                Amount = coinCommon;
                break;

            case AbilityRarity.Rare:
                Amount = coinRare;
                break;

            case AbilityRarity.Epic:
                Amount = coinEpic;
                break;

            case AbilityRarity.Legendary:
                Amount = coinLegendary;
                break;

            case AbilityRarity.Immortal:
                Amount = coinImmortal;
                break;
            case AbilityRarity.Ultimate:
                Amount = coinUltimate;
                break;
        }
        return Amount;
    }
    //base on rarity
    //how much exp gain
    public int GetExpGain(AbilityRarity Rarity)
    {
        int Amount = -1;
        switch (Rarity)
        {
            case AbilityRarity.Common:
                Amount = expGainCommon;
                break;

            case AbilityRarity.Rare:
                Amount = expGainRare;
                break;

            case AbilityRarity.Epic:
                Amount = expGainEpic;
                break;

            case AbilityRarity.Legendary:
                Amount = expGainLegendary;
                break;

            case AbilityRarity.Immortal:
                Amount = expGainImmortal;
                break;
            case AbilityRarity.Ultimate:
                Amount = expGainUltimate;
                break;
        }
        return Amount;
    }
}

public class ConfigUpgradeAbility : SGConfigDataTable<ConfigUpgradeAbilityRecord>
{
    public override void RebuildIndex()
    {
        RebuildIndexByField("level");
    }

    /// <summary>
    /// Looks up by the level field indexed in RebuildIndex. The result is the row the three getters
    /// are called on.
    /// </summary>
    public ConfigUpgradeAbilityRecord GetConfigByLevel(int level)
    {
        return GetRecordByIndex<int>("level", level);
    }
}
