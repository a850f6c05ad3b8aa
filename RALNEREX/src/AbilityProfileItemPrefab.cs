using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One equipped ability on the profile: its icon and level.
/// </summary>
public class AbilityProfileItemPrefab : MonoBehaviour
{
    public Text textLevel;
    public Image imageIconAbility;
}
