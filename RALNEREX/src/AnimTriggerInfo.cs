/*
 * Serializable pair naming an Animator parameter and its type, with the value held as a string in
 * val.
 */
using UnityEngine;

[System.Serializable]
public struct AnimTriggerInfo
{
    public string key;
    public string val;
    public AnimatorControllerParameterType paramType;
}
