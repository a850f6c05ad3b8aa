/*
 * Serializable bundle of the GameObjects an action resolves against, tagged with the action's
 * target type.
 */
using System.Collections.Generic;
using UnityEngine;
[System.Serializable]
public class ActionTargetInfo
{
    public BaseAction.TargetType type;
    public GameObject self; //自身GameObj
    public GameObject targeted; //目标GameObj
    public GameObject selfTargetedBy; //正在攻击self的GameObj
    public List<GameObject> targets; //类型为双方的时候 目标双方GameObj
}
