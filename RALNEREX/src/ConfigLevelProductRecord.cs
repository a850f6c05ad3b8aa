/*
 * One store product: id, display title and price text.
 */
using System;
using UnityEngine;

[Serializable]
public class ConfigLevelProductRecord
{
    public string productId;
    public string title;
    public string price;
}
