using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The profile's panel of one character's statistics: matches, wins and base stats.
/// </summary>
public class PanelUserProfileStatistic : MonoBehaviour
{
    public Text textNumMatch;
    public Text textNumMatchWin;
    public Text textGrowthMultiPlayer;
    public Text textLevel;
    public Text textHp;
    public Text textDamage;
    public Text textAttackSpeed;
    public Text textMoveSpeed;
    public Text textCarryWeight;
}
