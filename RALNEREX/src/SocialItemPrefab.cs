using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row of the profile's friends list.
/// </summary>
public class SocialItemPrefab : MonoBehaviour
{
    public Text textNumSort;
    public Image imageAvatar;
    public Text textLevel;
    public Text textName;
    public Image imageIconClan;
    public Text textClanName;
    public Text textRankPoint;
}
