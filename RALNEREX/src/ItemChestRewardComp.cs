/*
 * Holds references to the text and images of one chest reward entry, plus its item id and rarity.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemChestRewardComp:MonoBehaviour
{
    public string itemId { get; set; }
    public Text lbValue;
    public Image img_icon;
    public Image img_frame;
    public Image img_background;
    public AbilityRarity rarity;
    public Image img_new;
}
