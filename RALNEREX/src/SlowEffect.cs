/*
 * Adds an asset-menu entry for a BaseStatusEffect subtype that adds one slowSpeed value.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "StatusEffect/Slow", order = 1)]
public class SlowEffect : BaseStatusEffect
{
    [Tooltip("Action & Anim speed will be slow by this value")]
    public float slowSpeed = 0.2f;
}
