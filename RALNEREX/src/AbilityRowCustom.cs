/*
 * Holds the cells of one scroll row; Init prepares each cell, and AbilityListSelect calls it once
 * per pooled row.
 */
using SuperScrollView;
using System.Collections.Generic;
using UnityEngine;

public class AbilityRowCustom : MonoBehaviour
{
    public List<AbilityItemPrefab> mItemList;

    public AbilityRowCustom()
    {
    }

    public void Init()
    {
        foreach (var item in mItemList)
        {
            item.Init();
        }
    }
}
