using System.Collections.Generic;
using System;

/// <summary>
/// What an opened chest or a reward gives: currencies, granted items and experience; chestType is a
/// ChestType value.
/// </summary>
[Serializable]
public class ChestRewardResponse
{
    public int goldReward;
    public int gemReward;
    public List<ItemGrantResponse> itemsReward;
    public List<ItemRewardExp> itemsExp;
    public int chestType;
}
