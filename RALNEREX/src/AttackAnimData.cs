using System;
using UnityEngine;

/// <summary>
/// Serializable so Unity can save these public fields with assets and show them in the inspector.
/// </summary>
[Serializable]
public class AttackAnimCollection {
    public int[] Actions;
    public int weaponType;
    public int LeftWeapon;
    public int Weapon;
    public int Jumping;
    public int Aiming;
}

[Serializable]
public class MoveAnimCollection {
    /// <summary>
    /// Both names start empty rather than null.
    /// </summary>
    public string clipName = string.Empty;
    public string triggerName = string.Empty;
    public float maxSpeedDetect = 1f;
}
