/*
 * Adds nothing to BaseAttribute; both constructors just pass through to its versions.
 */
using UnityEngine;

[System.Serializable]
public class EquipmentAttribute : BaseAttribute
{
    public EquipmentAttribute()
    {
    }

    public EquipmentAttribute(GameObject owningActor, BaseAttributeData data) : base(owningActor, data)
    {
    }
}
