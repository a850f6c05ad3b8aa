/*
 * Holds one battle reward row's label, icons and marker objects, plus its reward type and amount,
 * which other code sets.
 */
using UnityEngine;
using UnityEngine.UI;

public class RewardBattleItemComp : MonoBehaviour
{
    public Text lbValue;
    public Image icon;
    public Image iconBackGround;

    public GameObject xRewardGO;
    public GameObject limitedGO;
    public GameObject winstreakRewardGO;

    [HideInInspector]
    public BattleResultRewardType rewardType;
    [HideInInspector]
    public int value;
}
