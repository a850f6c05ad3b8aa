/// <summary>
/// A piece of worn gear (helmet, armor, gloves, boots, accessory) with its stats.
/// </summary>
public class EquipmentItem : BaseItem
{
    public EquipmentType equipmentType;
}
