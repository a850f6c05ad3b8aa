using System;
using UnityEngine;

/// <summary>
/// Sits on an animator state and reports entering and leaving it to the character's animation control.
/// </summary>
public class AnimatorStateHelper : ScriptableObject
{
    public Action<AnimatorStateData> onStateEnter;
    public Action<AnimatorStateData> onStateExit;
}
