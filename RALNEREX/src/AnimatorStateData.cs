using UnityEngine;

/// <summary>
/// What an AnimatorStateHelper reports when a state is entered or left.
/// </summary>
public class AnimatorStateData
{
    public AnimatorStateInfo stateInfo;
    public int layerIndex;
}
