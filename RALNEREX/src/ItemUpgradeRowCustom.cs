/*
 * Groups a row of upgrade cells and forwards Init to each cell in list order.
 */
using System.Collections.Generic;
using UnityEngine;

public class ItemUpgradeRowCustom : MonoBehaviour
{
    public List<ItemUpgradePrefab> mItemList;
    // Use this for initialization
    public void Init()
    {
        foreach (ItemUpgradePrefab it in mItemList)
        {
            it.Init();
        }
    }
}
