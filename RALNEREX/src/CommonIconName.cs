//-- Base --//
public class CommonIconName
{
    /// <summary>
    /// Each value is a const string, so the compiler copies the literal into every assembly that
    /// references it; a changed value only reaches code that is recompiled against it. These first
    /// keys are "sp_" followed by the lowercase name.
    /// </summary>
    public const string Gem = "sp_gem";
    public const string Gold = "sp_gold";
    public const string Exp = "sp_exp";
    public const string Ability = "sp_ability";
    public const string Material1 = "sp_material1";
    public const string BattlePass = "sp_battle_pass";
    public const string TowerKey = "sp_towerkey";
    public const string Trophy = "sp_trophy";

    /// <summary>
    /// Kept apart from Gold by its own "_in_chest" suffix, so the two keys never coincide.
    /// </summary>
    public const string GoldInChest = "sp_gold_in_chest";

    /// <summary>
    /// Chest keys are "sp_chest_" plus a tier word; Silver is the only tier here with no frame,
    /// border or special-offer key below.
    /// </summary>
    public const string Chest_Silver = "sp_chest_silver";
    public const string Chest_Gold = "sp_chest_gold";
    public const string Chest_Platinum = "sp_chest_platinum";
    public const string Chest_Crystal = "sp_chest_crystal";
    public const string Chest_Epic = "sp_chest_epic";
    public const string Chest_Legendary = "sp_chest_legendary";
    public const string Chest_Immortal = "sp_chest_immortal";

    /// <summary>
    /// The gear, weapon, fighter and card groups each list the same six rarities in the same order,
    /// Common through Ultimate.
    /// </summary>
    public const string Gear_Common = "sp_gear_common";
    public const string Gear_Rare = "sp_gear_rare";
    public const string Gear_Epic = "sp_gear_epic";
    public const string Gear_Legendary = "sp_gear_legendary";
    public const string Gear_Immortal = "sp_gear_immortal";
    public const string Gear_Ultimate = "sp_gear_ultimate";

    public const string Weapon_Common = "sp_weapon_common";
    public const string Weapon_Rare = "sp_weapon_rare";
    public const string Weapon_Epic = "sp_weapon_epic";
    public const string Weapon_Legendary = "sp_weapon_legendary";
    public const string Weapon_Immortal = "sp_weapon_immortal";
    public const string Weapon_Ultimate = "sp_weapon_ultimate";

    public const string Fighter_Common = "sp_fighter_common";
    public const string Fighter_Rare = "sp_fighter_rare";
    public const string Fighter_Epic = "sp_fighter_epic";
    public const string Fighter_Legendary = "sp_fighter_legendary";
    public const string Fighter_Immortal = "sp_fighter_immortal";
    /// <summary>
    /// The member name is shortened to Ulti while the value spells out "ultimate"; the card group
    /// below does the reverse.
    /// </summary>
    public const string Fighter_Ulti = "sp_fighter_ultimate";

    public const string Card_Common = "sp_card_common";
    public const string Card_Rare = "sp_card_rare";
    public const string Card_Epic = "sp_card_epic";
    public const string Card_Legendary = "sp_card_legendary";
    public const string Card_Immortal = "sp_card_immortal";
    /// <summary>
    /// Unlike the other card values, this one ends in "_ulti", so text built as "sp_card_" plus
    /// "ultimate" does not equal it.
    /// </summary>
    public const string Card_Ultimate = "sp_card_ulti";

    /// <summary>
    /// Background keys drop the "sp_" prefix and end in "_bgd"; there is a single chest background
    /// with no tier variants.
    /// </summary>
    public const string BG_Gem = "gem_bgd";
    public const string BG_Gold = "gold_bgd";
    public const string BG_GoldInChest = "gold_in_chest_bgd";
    public const string BG_Exp = "exp_bgd";
    public const string BG_Chest = "chest_bgd";
    public const string BG_Material1 = "material1_bgd";

    /// <summary>
    /// Frame keys go back to the "sp_" prefix and cover all six rarities plus three chest tiers.
    /// </summary>
    public const string BG_Frame_Common = "sp_frame_common";
    public const string BG_Frame_Rare = "sp_frame_rare";
    public const string BG_Frame_Epic = "sp_frame_epic";
    public const string BG_Frame_Legendary = "sp_frame_legendary";
    public const string BG_Frame_Immortal = "sp_frame_immortal";
    public const string BG_Frame_Ultimate = "sp_frame_ultimate";
    /// <summary>
    /// The member says Golden but the value says "gold", as in Chest_Gold and Border_Gold.
    /// </summary>
    public const string BG_Frame_Golden = "sp_frame_gold";
    public const string BG_Frame_Platinum = "sp_frame_platinum";
    public const string BG_Frame_Crystal = "sp_frame_crystal";

    /// <summary>
    /// Only these three tiers have border keys; no rarity has one.
    /// </summary>
    public const string Border_Gold = "border_gold";
    public const string Border_Platinum = "border_platinum";
    public const string Border_Crystal = "border_crystal";

    /// <summary>
    /// Special-offer keys use a "bg_" prefix; the three tier keys end at the tier word, while the
    /// six rarity keys add "_special".
    /// </summary>
    public const string BG_SpecialOffer_Gold = "bg_gold";
    public const string BG_SpecialOffer_Platinum = "bg_platinum";
    public const string BG_SpecialOffer_Crystal = "bg_crystal";
    public const string BG_SpecialOffer_Common = "bg_common_special";
    public const string BG_SpecialOffer_Rare = "bg_rare_special";
    public const string BG_SpecialOffer_Epic = "bg_epic_special";
    public const string BG_SpecialOffer_Legendary = "bg_legendary_special";
    public const string BG_SpecialOffer_Immortal = "bg_immortal_special";
    public const string BG_SpecialOffer_Ultimate = "bg_ultimate_special";

    //-- Booster --//
    public const string Gold_Booster = "Booster_Pack1";
    /// <summary>
    /// These values differ only in their trailing digit and keep capital letters, unlike the
    /// lowercase keys above.
    /// </summary>
    public const string Exp_Booster = "Booster_Pack2";
    public const string Chest_Booster = "Booster_Pack3";

    //-- Gold Pack --//
    public const string Gold_Pack = "Gold_Pack3";

    //-- Gem Pack --//
    public const string Gem_Pack = "Gem_Pack6";

    //-- NGUI --//
    public const string Shield = "sp_shield_hour";
    /// <summary>
    /// The value for Shield carries an "_hour" suffix that its member name lacks.
    /// </summary>
    public const string Mail = "sp_mail";
    public const string Clan = "sp_clan";
    public const string Back_Card = "sp_back_card";
}
