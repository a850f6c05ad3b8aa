/*
 * Holds the icon and text label references for one unlock entry.
 */
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

public class ItemUnlockPrefab : MonoBehaviour
{
    public Image icon;

    public Text lbContent;
}
