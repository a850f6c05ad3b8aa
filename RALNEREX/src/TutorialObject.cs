/// <summary>
/// Tutorial target buttons. The explicit values leave 3, 7, 16 and 18 unused, and each later member
/// counts on by one from the last explicit value.
/// </summary>
public enum TutorialObject
{
    ButtonOpenChest = 0,
    ButtonCharacter,
    ButtonShowAbilityInventory, 
    ButtonUseAbility = 4,
    ButtonAddAbility,
    ButtonBackEquipAbility,
    ButtonEquip = 8,
    ButtonShowUpgradeEquipment,
    ButtonShowWeapon,
    ButtonShowGear,
    ButtonShowAbility,
    ButtonUpgradeAbility,
    
    ButtonBattleStart,
    Button1vs1,
    
    ButtonOkOpenChest = 17,
    
    /// <summary>
    /// Value 19; this is a different member from ButtonItemEquipmentUpgrade0, which is 35.
    /// </summary>
    ButtonItemEquipmentUpgrade = 19,
    ButtonUpgradeEquipMent,
    ButtonBackAbilityUpgrade,
    ButtonUpgradeAbilityOk,
    
    //ability 
    ButtonAbilityItem0,
    /// <summary>
    /// ButtonAbilityItem0 is 23, so this member is 24; in each group of four, index n is the 0
    /// member plus n.
    /// </summary>
    ButtonAbilityItem1,
    ButtonAbilityItem2,
    ButtonAbilityItem3,
    
    //equipment
    ButtonEquipmentItem0,
    ButtonEquipmentItem1,
    ButtonEquipmentItem2,
    ButtonEquipmentItem3,
    
    //Ability slot
    ButtonAbilityItemUpgrade0,
    ButtonAbilityItemUpgrade1,
    ButtonAbilityItemUpgrade2,
    ButtonAbilityItemUpgrade3,
    
    //Equipment Slot
    ButtonItemEquipmentUpgrade0,
    ButtonItemEquipmentUpgrade1,
    ButtonItemEquipmentUpgrade2,
    ButtonItemEquipmentUpgrade3,
    
    //EquipMent Item
    ButtonHelmetSlot,
    ButtonGlovesSlot,
    ButtonAccessorySlot,
    ButtonWeaponSlot,
    ButtonArmorSlot,
    ButtonBootsSlot,
    ButtonBackUpgradeEquipmentItem,
    
    ButtonChestSlot0,
    ButtonChestSlot1,
    ButtonChestSlot2,
    ButtonChestSlot3,
    
    ButtonUnlockChest,
    ButtonOpenChestByGem,

    ButtonShowEquipmentPanel,

    /// <summary>
    /// Last member, value 53; adding a member above any implicit value shifts every implicit value
    /// after it.
    /// </summary>
    ButtonItemCharacter
}
