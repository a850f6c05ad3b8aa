/*
 * Bundles one chest's rewards: gold, granted items, item experience, chest type and two flags.
 */
using System.Collections.Generic;
using UnityEngine;

public class ChestRewardInfo
{
    public int goldReward;
    public List<ItemGrantResponse> items;
    public List<ItemRewardExp> itemsRewardExp;
    public ChestType chestType;
    public bool rateBoxTrigger;

    public bool isTutorial;
}
