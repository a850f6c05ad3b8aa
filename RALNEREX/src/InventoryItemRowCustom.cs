/*
 * Initializes every item cell listed in the row so that each one responds to taps.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class InventoryItemRowCustom : MonoBehaviour
{
    public List<InventoryItemPrefab> mItemList;

    public void Init()
    {
        foreach (InventoryItemPrefab itemPrefab in mItemList)
        {
            itemPrefab.Init();
        }

    }

}
