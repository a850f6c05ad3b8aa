/*
 * Turns fixed localization keys into read-only static string properties so callers can fetch
 * translated text through a compile-checked member name instead of repeating key literals. Each
 * getter hands its own literal key to LocalizationManager.GetTranslation and returns that result
 * unchanged, with no backing field and no caching, so every read is a fresh lookup in the language
 * the manager holds at that moment. The properties share no state with one another and can be read
 * in any order. The only coupling to data outside the code is that each key literal must match a
 * term in the localization source character for character.
 */
using I2.Loc;

namespace I2.Loc
{
    public static partial class ScriptLocalization
    {
        /// <summary>
        /// Key literal and property name are the same text here and in every other getter, but
        /// nothing enforces that. Renaming the property for callers leaves the lookup unchanged,
        /// while editing only the string changes which term is fetched and so which text appears.
        /// </summary>
        public static string LEATHER_ARMOR_DESC
        {
            get
            {
                // The arguments after the key are the same in every getter, so all terms get
                // identical handling. A change made in one getter alone gives that term different
                // output from its neighbours, and nothing warns about the mismatch.
                return LocalizationManager.GetTranslation("LEATHER_ARMOR_DESC", true, 0, true, false, null, null);
            }
        }
        
        /// <summary>
        /// Names and descriptions are stored as separate terms and fetched by separate calls. If
        /// one of a pair is missing or misspelled in the source, only that property is affected;
        /// its partner still resolves on its own.
        /// </summary>
        public static string LEATHER_ARMOR_NAME
        {
            get
            {
                // A misspelled key still compiles, because the key is an ordinary string literal.
                // The mistake shows up only when this getter runs and the manager finds no
                // matching term.
                return LocalizationManager.GetTranslation("LEATHER_ARMOR_NAME", true, 0, true, false, null, null);
            }
        }
        
        /// <summary>
        /// The material word and the slot word together form one flat key. No lookup is built from
        /// a material plus a slot, so every combination the game displays needs its own term and
        /// its own property.
        /// </summary>
        public static string LEATHER_BOOTS_DESC
        {
            get
            {
                return LocalizationManager.GetTranslation("LEATHER_BOOTS_DESC", true, 0, true, false, null, null);
            }
        }
        
        public static string LEATHER_BOOTS_NAME
        {
            get
            {
                // Callers that keep the returned string in a field hold a snapshot of one
                // language. Only reading the property again after a language switch yields the new
                // text.
                return LocalizationManager.GetTranslation("LEATHER_BOOTS_NAME", true, 0, true, false, null, null);
            }
        }
        
        public static string LEATHER_GLOVES_DESC
        {
            get
            {
                return LocalizationManager.GetTranslation("LEATHER_GLOVES_DESC", true, 0, true, false, null, null);
            }
        }
        
        public static string LEATHER_GLOVES_NAME
        {
            get
            {
                return LocalizationManager.GetTranslation("LEATHER_GLOVES_NAME", true, 0, true, false, null, null);
            }
        }
        
        public static string LEATHER_HELMET_DESC
        {
            get
            {
                return LocalizationManager.GetTranslation("LEATHER_HELMET_DESC", true, 0, true, false, null, null);
            }
        }
        
        public static string LEATHER_HELMET_NAME
        {
            get
            {
                return LocalizationManager.GetTranslation("LEATHER_HELMET_NAME", true, 0, true, false, null, null);
            }
        }
        
        /// <summary>
        /// Entries are in ordinal character order, which places LEGENDARY_CHEST_NAME before
        /// LEGEND_NAME. After the shared LEGEND, 'A' (code 65) is compared with '_' (code 95), and
        /// the smaller code sorts first. The order only helps find entries; it has no effect at run
        /// time.
        /// </summary>
        public static string LEGENDARY_CHEST_NAME
        {
            get
            {
                return LocalizationManager.GetTranslation("LEGENDARY_CHEST_NAME", true, 0, true, false, null, null);
            }
        }
        
        /// <summary>
        /// This term and LEGENDARY_CHEST_NAME share a prefix, but the lookup matches whole keys.
        /// Fetching one never returns the other's text.
        /// </summary>
        public static string LEGEND_NAME
        {
            get
            {
                return LocalizationManager.GetTranslation("LEGEND_NAME", true, 0, true, false, null, null);
            }
        }
        
        public static string LIFE_STEAL_DESC
        {
            get
            {
                return LocalizationManager.GetTranslation("LIFE_STEAL_DESC", true, 0, true, false, null, null);
            }
        }
        
        public static string LIFE_STEAL_NAME
        {
            get
            {
                return LocalizationManager.GetTranslation("LIFE_STEAL_NAME", true, 0, true, false, null, null);
            }
        }
        
        /// <summary>
        /// Each getter is a one-line wrapper with no branching. Whatever the manager returns for
        /// this key, including any value it gives for an unknown term, is passed straight back to
        /// the caller.
        /// </summary>
        public static string LIVING_SHADOW_DESC
        {
            get
            {
                return LocalizationManager.GetTranslation("LIVING_SHADOW_DESC", true, 0, true, false, null, null);
            }
        }
        
        public static string LIVING_SHADOW_NAME
        {
            get
            {
                return LocalizationManager.GetTranslation("LIVING_SHADOW_NAME", true, 0, true, false, null, null);
            }
        }
        
        /// <summary>
        /// Unlike most neighbours, this key has no _NAME or _DESC suffix. Its literal is used
        /// exactly as written, so a suffix must not be added to the string without also adding a
        /// matching term to the source.
        /// </summary>
        public static string MAP_FLOATING_ISLAND
        {
            get
            {
                return LocalizationManager.GetTranslation("MAP_FLOATING_ISLAND", true, 0, true, false, null, null);
            }
        }
        
        public static string MAP_GROUND_ON_FIRE
        {
            get
            {
                return LocalizationManager.GetTranslation("MAP_GROUND_ON_FIRE", true, 0, true, false, null, null);
            }
        }
        
        public static string MASTER_III_NAME
        {
            get
            {
                return LocalizationManager.GetTranslation("MASTER_III_NAME", true, 0, true, false, null, null);
            }
        }
        
        public static string MASTER_II_NAME
        {
            get
            {
                return LocalizationManager.GetTranslation("MASTER_II_NAME", true, 0, true, false, null, null);
            }
        }
        
        public static string MASTER_I_NAME
        {
            get
            {
                return LocalizationManager.GetTranslation("MASTER_I_NAME", true, 0, true, false, null, null);
            }
        }
        
        /// <summary>
        /// The base rank name is its own term. It is not joined onto the tier terms above, so
        /// changing its text does not change how MASTER_I_NAME and the other tiers read.
        /// </summary>
        public static string MASTER_NAME
        {
            get
            {
                return LocalizationManager.GetTranslation("MASTER_NAME", true, 0, true, false, null, null);
            }
        }
        
        /// <summary>
        /// Reading a property costs one call into the manager. Code that reads the same text many
        /// times per frame can store it locally, as long as it reads the property again after a
        /// language change.
        /// </summary>
        public static string MEDITATE_DESC
        {
            get
            {
                return LocalizationManager.GetTranslation("MEDITATE_DESC", true, 0, true, false, null, null);
            }
        }
        
        public static string MEDITATE_NAME
        {
            get
            {
                return LocalizationManager.GetTranslation("MEDITATE_NAME", true, 0, true, false, null, null);
            }
        }
        
        public static string MONSOON_DESC
        {
            get
            {
                return LocalizationManager.GetTranslation("MONSOON_DESC", true, 0, true, false, null, null);
            }
        }
        
        public static string MONSOON_NAME
        {
            get
            {
                return LocalizationManager.GetTranslation("MONSOON_NAME", true, 0, true, false, null, null);
            }
        }
        
        /// <summary>
        /// The getter has no setter, so callers cannot replace this text from code. New wording
        /// goes into the localization source under the same key, and the property picks it up on
        /// its next read.
        /// </summary>
        public static string MUD_GOLEM_DESC
        {
            get
            {
                return LocalizationManager.GetTranslation("MUD_GOLEM_DESC", true, 0, true, false, null, null);
            }
        }
        
        public static string MUD_GOLEM_NAME
        {
            get
            {
                return LocalizationManager.GetTranslation("MUD_GOLEM_NAME", true, 0, true, false, null, null);
            }
        }
        
        public static string NINJA_DESC
        {
            get
            {
                return LocalizationManager.GetTranslation("NINJA_DESC", true, 0, true, false, null, null);
            }
        }
        
        public static string NINJA_NAME
        {
            get
            {
                return LocalizationManager.GetTranslation("NINJA_NAME", true, 0, true, false, null, null);
            }
        }
        
        public static string NORMAL_PUNCH_DESC
        {
            get
            {
                return LocalizationManager.GetTranslation("NORMAL_PUNCH_DESC", true, 0, true, false, null, null);
            }
        }
        
        public static string NORMAL_PUNCH_NAME
        {
            get
            {
                return LocalizationManager.GetTranslation("NORMAL_PUNCH_NAME", true, 0, true, false, null, null);
            }
        }
        
        /// <summary>
        /// Every property is static, so no instance is needed and nothing is initialised before the
        /// first read. The only precondition is that LocalizationManager can already answer lookups
        /// when the getter runs.
        /// </summary>
        public static string PETRIFYING_GAZE_DESC
        {
            get
            {
                return LocalizationManager.GetTranslation("PETRIFYING_GAZE_DESC", true, 0, true, false, null, null);
            }
        }
        
        public static string PETRIFYING_GAZE_NAME
        {
            get
            {
                return LocalizationManager.GetTranslation("PETRIFYING_GAZE_NAME", true, 0, true, false, null, null);
            }
        }
        
        /// <summary>
        /// The key words are fixed text in the literal. Whatever a caller shows next to this
        /// string, such as a chosen spell, has to be combined with the result outside the getter.
        /// </summary>
        public static string PICK_A_SPELL_DESC
        {
            get
            {
                return LocalizationManager.GetTranslation("PICK_A_SPELL_DESC", true, 0, true, false, null, null);
            }
        }
        
        public static string PICK_A_SPELL_NAME
        {
            get
            {
                return LocalizationManager.GetTranslation("PICK_A_SPELL_NAME", true, 0, true, false, null, null);
            }
        }
        
        /// <summary>
        /// The three currency bundle keys, PILE, POUCH and SACK, share no common base. Each is
        /// resolved independently, so a missing term for one size does not affect the others.
        /// </summary>
        public static string PILE_OF_CRYPTOS_NAME
        {
            get
            {
                return LocalizationManager.GetTranslation("PILE_OF_CRYPTOS_NAME", true, 0, true, false, null, null);
            }
        }
        
        public static string PLATINUM_CHEST_NAME
        {
            get
            {
                return LocalizationManager.GetTranslation("PLATINUM_CHEST_NAME", true, 0, true, false, null, null);
            }
        }
        
        /// <summary>
        /// The Roman tier marks are part of the key text and are not parsed. Adding a fourth tier
        /// means adding a new term and a new property; no numeric parameter produces one.
        /// </summary>
        public static string PLATINUM_III_NAME
        {
            get
            {
                return LocalizationManager.GetTranslation("PLATINUM_III_NAME", true, 0, true, false, null, null);
            }
        }
        
        public static string PLATINUM_II_NAME
        {
            get
            {
                return LocalizationManager.GetTranslation("PLATINUM_II_NAME", true, 0, true, false, null, null);
            }
        }
        
        public static string PLATINUM_I_NAME
        {
            get
            {
                return LocalizationManager.GetTranslation("PLATINUM_I_NAME", true, 0, true, false, null, null);
            }
        }
        
        public static string PLATINUM_NAME
        {
            get
            {
                return LocalizationManager.GetTranslation("PLATINUM_NAME", true, 0, true, false, null, null);
            }
        }
        
        /// <summary>
        /// This key breaks the NAME/DESC naming used nearby but is resolved the same way. Where it
        /// sorts depends only on its characters: PLATINUM is followed by PLEASE because 'A' (65)
        /// comes before 'E' (69).
        /// </summary>
        public static string PLEASE_CHOOSE_SKILL
        {
            get
            {
                return LocalizationManager.GetTranslation("PLEASE_CHOOSE_SKILL", true, 0, true, false, null, null);
            }
        }
        
        public static string POUCH_OF_CRYPTOS_NAME
        {
            get
            {
                return LocalizationManager.GetTranslation("POUCH_OF_CRYPTOS_NAME", true, 0, true, false, null, null);
            }
        }
        
        /// <summary>
        /// POUCH_OF_CRYPTOS_NAME comes before POUCH_OF_GOLD_NAME because 'C' comes before 'G' after
        /// the shared prefix. Inserting a new POUCH_OF_ entry in this order keeps the list
        /// searchable by eye.
        /// </summary>
        public static string POUCH_OF_GOLD_NAME
        {
            get
            {
                return LocalizationManager.GetTranslation("POUCH_OF_GOLD_NAME", true, 0, true, false, null, null);
            }
        }
        
        /// <summary>
        /// From here on the PROFILE_ keys form a group only by sharing a prefix. The manager is
        /// never asked for a prefix, so adding a term under PROFILE_ has no effect until a property
        /// with the exact key is written.
        /// </summary>
        public static string PROFILE_ACCOUNT
        {
            get
            {
                return LocalizationManager.GetTranslation("PROFILE_ACCOUNT", true, 0, true, false, null, null);
            }
        }
        
        public static string PROFILE_ACCOUNT_STATISTIC
        {
            get
            {
                return LocalizationManager.GetTranslation("PROFILE_ACCOUNT_STATISTIC", true, 0, true, false, null, null);
            }
        }
        
        public static string PROFILE_CHANGE
        {
            get
            {
                return LocalizationManager.GetTranslation("PROFILE_CHANGE", true, 0, true, false, null, null);
            }
        }
        
        public static string PROFILE_CHANGE_NAME
        {
            get
            {
                return LocalizationManager.GetTranslation("PROFILE_CHANGE_NAME", true, 0, true, false, null, null);
            }
        }
        
        /// <summary>
        /// This key extends PROFILE_CHANGE_NAME with a suffix, but the two are unrelated terms.
        /// Because lookups match exact strings, each of the three PROFILE_CHANGE variants can carry
        /// wording that differs from the others.
        /// </summary>
        public static string PROFILE_CHANGE_NAME_NOTI
        {
            get
            {
                return LocalizationManager.GetTranslation("PROFILE_CHANGE_NAME_NOTI", true, 0, true, false, null, null);
            }
        }
        
        public static string PROFILE_CHARACTER
        {
            get
            {
                return LocalizationManager.GetTranslation("PROFILE_CHARACTER", true, 0, true, false, null, null);
            }
        }
        
        /// <summary>
        /// A shorter key sorts before any key that starts with it. PROFILE_CHARACTER therefore
        /// comes before PROFILE_CHARACTER_LIST, just as PROFILE_FRIEND comes before
        /// PROFILE_FRIEND_REQUEST.
        /// </summary>
        public static string PROFILE_CHARACTER_LIST
        {
            get
            {
                return LocalizationManager.GetTranslation("PROFILE_CHARACTER_LIST", true, 0, true, false, null, null);
            }
        }
        
        public static string PROFILE_FAVORITE_ABILITY
        {
            get
            {
                return LocalizationManager.GetTranslation("PROFILE_FAVORITE_ABILITY", true, 0, true, false, null, null);
            }
        }
        
        public static string PROFILE_FRIEND
        {
            get
            {
                return LocalizationManager.GetTranslation("PROFILE_FRIEND", true, 0, true, false, null, null);
            }
        }
        
        public static string PROFILE_FRIEND_REQUEST
        {
            get
            {
                return LocalizationManager.GetTranslation("PROFILE_FRIEND_REQUEST", true, 0, true, false, null, null);
            }
        }
        
        public static string PROFILE_LOAD_PROFILE
        {
            get
            {
                return LocalizationManager.GetTranslation("PROFILE_LOAD_PROFILE", true, 0, true, false, null, null);
            }
        }
        
        public static string PROFILE_MOST_PLAYED_ABILITY
        {
            get
            {
                return LocalizationManager.GetTranslation("PROFILE_MOST_PLAYED_ABILITY", true, 0, true, false, null, null);
            }
        }
        
        public static string PROFILE_MOST_PLAYED_HEROES
        {
            get
            {
                return LocalizationManager.GetTranslation("PROFILE_MOST_PLAYED_HEROES", true, 0, true, false, null, null);
            }
        }
        
        /// <summary>
        /// The doubled word is the literal key, and it must match the source term exactly, doubling
        /// included. Shortening it to a single PROFILE would look up a different term.
        /// </summary>
        public static string PROFILE_PROFILE
        {
            get
            {
                return LocalizationManager.GetTranslation("PROFILE_PROFILE", true, 0, true, false, null, null);
            }
        }
        
        public static string PROFILE_REFER_FRIEND
        {
            get
            {
                return LocalizationManager.GetTranslation("PROFILE_REFER_FRIEND", true, 0, true, false, null, null);
            }
        }
        
        public static string PROFILE_SEASON
        {
            get
            {
                return LocalizationManager.GetTranslation("PROFILE_SEASON", true, 0, true, false, null, null);
            }
        }
        
        public static string PROFILE_VIEW_CLAN
        {
            get
            {
                return LocalizationManager.GetTranslation("PROFILE_VIEW_CLAN", true, 0, true, false, null, null);
            }
        }
        
        /// <summary>
        /// As everywhere in this class, any exception the manager throws during lookup is not
        /// caught here and passes straight to the caller of the property.
        /// </summary>
        public static string RAGING_BLAST_DESC
        {
            get
            {
                return LocalizationManager.GetTranslation("RAGING_BLAST_DESC", true, 0, true, false, null, null);
            }
        }
        
        public static string RAGING_BLAST_NAME
        {
            get
            {
                return LocalizationManager.GetTranslation("RAGING_BLAST_NAME", true, 0, true, false, null, null);
            }
        }
        
        public static string RAVAGE_DESC
        {
            get
            {
                return LocalizationManager.GetTranslation("RAVAGE_DESC", true, 0, true, false, null, null);
            }
        }
        
        public static string RAVAGE_NAME
        {
            get
            {
                return LocalizationManager.GetTranslation("RAVAGE_NAME", true, 0, true, false, null, null);
            }
        }
        
        public static string REINCARNATION_DESC
        {
            get
            {
                return LocalizationManager.GetTranslation("REINCARNATION_DESC", true, 0, true, false, null, null);
            }
        }
        
        public static string REINCARNATION_NAME
        {
            get
            {
                return LocalizationManager.GetTranslation("REINCARNATION_NAME", true, 0, true, false, null, null);
            }
        }
        
        public static string RETURN_DESC
        {
            get
            {
                return LocalizationManager.GetTranslation("RETURN_DESC", true, 0, true, false, null, null);
            }
        }
        
        public static string RETURN_NAME
        {
            get
            {
                return LocalizationManager.GetTranslation("RETURN_NAME", true, 0, true, false, null, null);
            }
        }
        
        /// <summary>
        /// SACK_OF_CRYPTOS_NAME sorts before SALLY_DESC because 'C' (67) is below 'L' (76) at the
        /// first differing character. The two keys are unrelated apart from that ordering.
        /// </summary>
        public static string SACK_OF_CRYPTOS_NAME
        {
            get
            {
                return LocalizationManager.GetTranslation("SACK_OF_CRYPTOS_NAME", true, 0, true, false, null, null);
            }
        }
        
        public static string SALLY_DESC
        {
            get
            {
                return LocalizationManager.GetTranslation("SALLY_DESC", true, 0, true, false, null, null);
            }
        }
        
        public static string SALLY_NAME
        {
            get
            {
                return LocalizationManager.GetTranslation("SALLY_NAME", true, 0, true, false, null, null);
            }
        }
        
        public static string SHACKLES_DESC
        {
            get
            {
                return LocalizationManager.GetTranslation("SHACKLES_DESC", true, 0, true, false, null, null);
            }
        }
        
        public static string SHACKLES_NAME
        {
            get
            {
                return LocalizationManager.GetTranslation("SHACKLES_NAME", true, 0, true, false, null, null);
            }
        }
        
        /// <summary>
        /// Digits sort by character code, not by value. SHIELD_10 precedes SHIELD_168 ('0' 48
        /// before '6' 54), SHIELD_168 precedes SHIELD_1_ ('6' before '_' 95), and SHIELD_1_
        /// precedes SHIELD_24 ('1' before '2'). That is why the six numbered entries do not appear
        /// in numeric order.
        /// </summary>
        public static string SHIELD_10_NAME
        {
            get
            {
                // The number is part of the key string, and no numeric value reaches the manager.
                // A caller that holds the number must pick the matching property itself; the
                // string cannot be built from it inside this class.
                return LocalizationManager.GetTranslation("SHIELD_10_NAME", true, 0, true, false, null, null);
            }
        }
        
        public static string SHIELD_168_NAME
        {
            get
            {
                return LocalizationManager.GetTranslation("SHIELD_168_NAME", true, 0, true, false, null, null);
            }
        }
        
        public static string SHIELD_1_NAME
        {
            get
            {
                return LocalizationManager.GetTranslation("SHIELD_1_NAME", true, 0, true, false, null, null);
            }
        }
        
        public static string SHIELD_24_NAME
        {
            get
            {
                return LocalizationManager.GetTranslation("SHIELD_24_NAME", true, 0, true, false, null, null);
            }
        }
        
        public static string SHIELD_2_NAME
        {
            get
            {
                return LocalizationManager.GetTranslation("SHIELD_2_NAME", true, 0, true, false, null, null);
            }
        }
        
        public static string SHIELD_48_NAME
        {
            get
            {
                return LocalizationManager.GetTranslation("SHIELD_48_NAME", true, 0, true, false, null, null);
            }
        }
        
        /// <summary>
        /// This key and TOOLTIP_COOLDOWN are separate terms even though both name a cooldown.
        /// Editing the wording of one leaves the other unchanged.
        /// </summary>
        public static string SHIELD_COOLDOWN
        {
            get
            {
                return LocalizationManager.GetTranslation("SHIELD_COOLDOWN", true, 0, true, false, null, null);
            }
        }
        
        public static string SHIELD_DESC
        {
            get
            {
                return LocalizationManager.GetTranslation("SHIELD_DESC", true, 0, true, false, null, null);
            }
        }
        
        public static string SHIELD_EXTENT_SHIELD
        {
            get
            {
                return LocalizationManager.GetTranslation("SHIELD_EXTENT_SHIELD", true, 0, true, false, null, null);
            }
        }
        
        public static string SHIELD_OFF_DESC
        {
            get
            {
                return LocalizationManager.GetTranslation("SHIELD_OFF_DESC", true, 0, true, false, null, null);
            }
        }
        
        /// <summary>
        /// SHIELD_REMOVE and SHIELD_REMOVE_SHIELD_WARNING are independent lookups. The warning text
        /// is not assembled from the shorter term, so both need their own entries in the source.
        /// </summary>
        public static string SHIELD_REMOVE
        {
            get
            {
                return LocalizationManager.GetTranslation("SHIELD_REMOVE", true, 0, true, false, null, null);
            }
        }
        
        public static string SHIELD_REMOVE_SHIELD_WARNING
        {
            get
            {
                return LocalizationManager.GetTranslation("SHIELD_REMOVE_SHIELD_WARNING", true, 0, true, false, null, null);
            }
        }
        
        /// <summary>
        /// Like PROFILE_PROFILE, the repeated word is part of the exact key. It sorts after
        /// SHIELD_REMOVE_SHIELD_WARNING because 'S' follows 'R'.
        /// </summary>
        public static string SHIELD_SHIELD
        {
            get
            {
                return LocalizationManager.GetTranslation("SHIELD_SHIELD", true, 0, true, false, null, null);
            }
        }
        
        /// <summary>
        /// The getter takes no arguments, so it cannot insert a time or amount into the text. Any
        /// value shown with this phrase has to be joined to the returned string by the caller.
        /// </summary>
        public static string SHIELD_SHOP_ACTIVE_FOR
        {
            get
            {
                return LocalizationManager.GetTranslation("SHIELD_SHOP_ACTIVE_FOR", true, 0, true, false, null, null);
            }
        }
        
        public static string SHIELD_UNPROTECTED
        {
            get
            {
                return LocalizationManager.GetTranslation("SHIELD_UNPROTECTED", true, 0, true, false, null, null);
            }
        }
        
        /// <summary>
        /// SHIELD_YOUR_SHIELD_IS_ACTIVE and SHIELD_YOUR_SHIELD_IS_OFF differ only in their final
        /// word. Each is looked up under its full key, so the two state texts can be translated
        /// separately.
        /// </summary>
        public static string SHIELD_YOUR_SHIELD_IS_ACTIVE
        {
            get
            {
                return LocalizationManager.GetTranslation("SHIELD_YOUR_SHIELD_IS_ACTIVE", true, 0, true, false, null, null);
            }
        }
        
        public static string SHIELD_YOUR_SHIELD_IS_OFF
        {
            get
            {
                return LocalizationManager.GetTranslation("SHIELD_YOUR_SHIELD_IS_OFF", true, 0, true, false, null, null);
            }
        }
        
        public static string SHOP_ABILITY_CARD
        {
            get
            {
                return LocalizationManager.GetTranslation("SHOP_ABILITY_CARD", true, 0, true, false, null, null);
            }
        }
        
        /// <summary>
        /// Like SHIELD_SHOP_ACTIVE_FOR, this phrase stands alone, and any countdown value is joined
        /// by the caller. Reading the property again returns the same text for the same language,
        /// so caching it between language changes is harmless.
        /// </summary>
        public static string SHOP_AVAILABLE_IN
        {
            get
            {
                return LocalizationManager.GetTranslation("SHOP_AVAILABLE_IN", true, 0, true, false, null, null);
            }
        }
        
        public static string SHOP_BOOSTER
        {
            get
            {
                return LocalizationManager.GetTranslation("SHOP_BOOSTER", true, 0, true, false, null, null);
            }
        }
        
        /// <summary>
        /// SHOP_BOOSTER sorts before SHOP_BUY_BOOSTER_PROCESSING because 'O' (79) comes before 'U'
        /// (85). The words after BUY_ have no bearing on that placement.
        /// </summary>
        public static string SHOP_BUY_BOOSTER_PROCESSING
        {
            get
            {
                return LocalizationManager.GetTranslation("SHOP_BUY_BOOSTER_PROCESSING", true, 0, true, false, null, null);
            }
        }
        
        public static string SHOP_BUY_SHIELD_SUCCESS
        {
            get
            {
                return LocalizationManager.GetTranslation("SHOP_BUY_SHIELD_SUCCESS", true, 0, true, false, null, null);
            }
        }
        
        public static string SHOP_CHEST
        {
            get
            {
                return LocalizationManager.GetTranslation("SHOP_CHEST", true, 0, true, false, null, null);
            }
        }
        
        public static string SHOP_CRYPTO
        {
            get
            {
                return LocalizationManager.GetTranslation("SHOP_CRYPTO", true, 0, true, false, null, null);
            }
        }
        
        public static string SHOP_DAILY
        {
            get
            {
                return LocalizationManager.GetTranslation("SHOP_DAILY", true, 0, true, false, null, null);
            }
        }
        
        public static string SHOP_DAILY_SALE
        {
            get
            {
                return LocalizationManager.GetTranslation("SHOP_DAILY_SALE", true, 0, true, false, null, null);
            }
        }
        
        public static string SHOP_END_IN
        {
            get
            {
                return LocalizationManager.GetTranslation("SHOP_END_IN", true, 0, true, false, null, null);
            }
        }
        
        public static string SHOP_FEATURE
        {
            get
            {
                return LocalizationManager.GetTranslation("SHOP_FEATURE", true, 0, true, false, null, null);
            }
        }
        
        public static string SHOP_FIGHTER_EXP
        {
            get
            {
                return LocalizationManager.GetTranslation("SHOP_FIGHTER_EXP", true, 0, true, false, null, null);
            }
        }
        
        public static string SHOP_GOLD
        {
            get
            {
                return LocalizationManager.GetTranslation("SHOP_GOLD", true, 0, true, false, null, null);
            }
        }
        
        public static string SHOP_GOLD_DESC
        {
            get
            {
                return LocalizationManager.GetTranslation("SHOP_GOLD_DESC", true, 0, true, false, null, null);
            }
        }
        
        /// <summary>
        /// The doubled SHOP in this key is literal text. Because the lookup is exact, a source term
        /// named SHOP alone would not be found through this property.
        /// </summary>
        public static string SHOP_SHOP
        {
            get
            {
                return LocalizationManager.GetTranslation("SHOP_SHOP", true, 0, true, false, null, null);
            }
        }
        
        public static string SHOP_SPECIAL_OFFERS
        {
            get
            {
                return LocalizationManager.GetTranslation("SHOP_SPECIAL_OFFERS", true, 0, true, false, null, null);
            }
        }
        
        /// <summary>
        /// The key is used exactly as it stands. The getter needs nothing more than a source term
        /// spelled SIG_DESC.
        /// </summary>
        public static string SIG_DESC
        {
            get
            {
                return LocalizationManager.GetTranslation("SIG_DESC", true, 0, true, false, null, null);
            }
        }
        
        public static string SIG_NAME
        {
            get
            {
                return LocalizationManager.GetTranslation("SIG_NAME", true, 0, true, false, null, null);
            }
        }
        
        public static string SILVER_CHEST_NAME
        {
            get
            {
                return LocalizationManager.GetTranslation("SILVER_CHEST_NAME", true, 0, true, false, null, null);
            }
        }
        
        /// <summary>
        /// These tier keys follow the same ordinal pattern as MASTER and PLATINUM: III, II, I, then
        /// the base NAME. A new metal tier should be inserted in the same pattern to keep the
        /// layout consistent.
        /// </summary>
        public static string SILVER_III_NAME
        {
            get
            {
                return LocalizationManager.GetTranslation("SILVER_III_NAME", true, 0, true, false, null, null);
            }
        }
        
        public static string SILVER_II_NAME
        {
            get
            {
                return LocalizationManager.GetTranslation("SILVER_II_NAME", true, 0, true, false, null, null);
            }
        }
        
        public static string SILVER_I_NAME
        {
            get
            {
                return LocalizationManager.GetTranslation("SILVER_I_NAME", true, 0, true, false, null, null);
            }
        }
        
        public static string SILVER_NAME
        {
            get
            {
                return LocalizationManager.GetTranslation("SILVER_NAME", true, 0, true, false, null, null);
            }
        }
        
        public static string SLOW_TIME_DESC
        {
            get
            {
                return LocalizationManager.GetTranslation("SLOW_TIME_DESC", true, 0, true, false, null, null);
            }
        }
        
        public static string SLOW_TIME_NAME
        {
            get
            {
                return LocalizationManager.GetTranslation("SLOW_TIME_NAME", true, 0, true, false, null, null);
            }
        }
        
        /// <summary>
        /// Each STONE_ item has its own NAME and DESC terms, and the material prefix is part of
        /// every key. No lookup replaces STONE with another material to reach LEATHER_ terms.
        /// </summary>
        public static string STONE_ARMOR_DESC
        {
            get
            {
                return LocalizationManager.GetTranslation("STONE_ARMOR_DESC", true, 0, true, false, null, null);
            }
        }
        
        public static string STONE_ARMOR_NAME
        {
            get
            {
                return LocalizationManager.GetTranslation("STONE_ARMOR_NAME", true, 0, true, false, null, null);
            }
        }
        
        public static string STONE_AXE_DESC
        {
            get
            {
                return LocalizationManager.GetTranslation("STONE_AXE_DESC", true, 0, true, false, null, null);
            }
        }
        
        public static string STONE_AXE_NAME
        {
            get
            {
                return LocalizationManager.GetTranslation("STONE_AXE_NAME", true, 0, true, false, null, null);
            }
        }
        
        public static string STONE_BOOTS_DESC
        {
            get
            {
                return LocalizationManager.GetTranslation("STONE_BOOTS_DESC", true, 0, true, false, null, null);
            }
        }
        
        public static string STONE_BOOTS_NAME
        {
            get
            {
                return LocalizationManager.GetTranslation("STONE_BOOTS_NAME", true, 0, true, false, null, null);
            }
        }
        
        public static string STONE_CROSSBOW_DESC
        {
            get
            {
                return LocalizationManager.GetTranslation("STONE_CROSSBOW_DESC", true, 0, true, false, null, null);
            }
        }
        
        public static string STONE_CROSSBOW_NAME
        {
            get
            {
                return LocalizationManager.GetTranslation("STONE_CROSSBOW_NAME", true, 0, true, false, null, null);
            }
        }
        
        public static string STONE_FIST_DESC
        {
            get
            {
                return LocalizationManager.GetTranslation("STONE_FIST_DESC", true, 0, true, false, null, null);
            }
        }
        
        public static string STONE_FIST_NAME
        {
            get
            {
                return LocalizationManager.GetTranslation("STONE_FIST_NAME", true, 0, true, false, null, null);
            }
        }
        
        public static string STONE_GLOVES_DESC
        {
            get
            {
                return LocalizationManager.GetTranslation("STONE_GLOVES_DESC", true, 0, true, false, null, null);
            }
        }
        
        public static string STONE_GLOVES_NAME
        {
            get
            {
                return LocalizationManager.GetTranslation("STONE_GLOVES_NAME", true, 0, true, false, null, null);
            }
        }
        
        public static string STONE_GREATSWORD_DESC
        {
            get
            {
                return LocalizationManager.GetTranslation("STONE_GREATSWORD_DESC", true, 0, true, false, null, null);
            }
        }
        
        public static string STONE_GREATSWORD_NAME
        {
            get
            {
                return LocalizationManager.GetTranslation("STONE_GREATSWORD_NAME", true, 0, true, false, null, null);
            }
        }
        
        public static string STONE_HELMET_DESC
        {
            get
            {
                return LocalizationManager.GetTranslation("STONE_HELMET_DESC", true, 0, true, false, null, null);
            }
        }
        
        public static string STONE_HELMET_NAME
        {
            get
            {
                return LocalizationManager.GetTranslation("STONE_HELMET_NAME", true, 0, true, false, null, null);
            }
        }
        
        public static string STONE_SCEPTER_DESC
        {
            get
            {
                return LocalizationManager.GetTranslation("STONE_SCEPTER_DESC", true, 0, true, false, null, null);
            }
        }
        
        public static string STONE_SCEPTER_NAME
        {
            get
            {
                return LocalizationManager.GetTranslation("STONE_SCEPTER_NAME", true, 0, true, false, null, null);
            }
        }
        
        /// <summary>
        /// The digit here is fixed key text, as in the SHIELD keys. SUMMON_1 and SUMMON_2 sort by
        /// character code, which for single digits happens to match numeric order.
        /// </summary>
        public static string SUMMON_1_DESC
        {
            get
            {
                return LocalizationManager.GetTranslation("SUMMON_1_DESC", true, 0, true, false, null, null);
            }
        }
        
        public static string SUMMON_1_NAME
        {
            get
            {
                return LocalizationManager.GetTranslation("SUMMON_1_NAME", true, 0, true, false, null, null);
            }
        }
        
        public static string SUMMON_2_DESC
        {
            get
            {
                return LocalizationManager.GetTranslation("SUMMON_2_DESC", true, 0, true, false, null, null);
            }
        }
        
        public static string SUMMON_2_NAME
        {
            get
            {
                return LocalizationManager.GetTranslation("SUMMON_2_NAME", true, 0, true, false, null, null);
            }
        }
        
        public static string TANK_DESC
        {
            get
            {
                return LocalizationManager.GetTranslation("TANK_DESC", true, 0, true, false, null, null);
            }
        }
        
        public static string TANK_NAME
        {
            get
            {
                return LocalizationManager.GetTranslation("TANK_NAME", true, 0, true, false, null, null);
            }
        }
        
        /// <summary>
        /// The TOL_ prefix is used exactly as it stands. Ordinal order places TOL_ before TOOLTIP_
        /// because 'L' (76) comes before 'O' (79) after the shared TO.
        /// </summary>
        public static string TOL_DESC
        {
            get
            {
                return LocalizationManager.GetTranslation("TOL_DESC", true, 0, true, false, null, null);
            }
        }
        
        public static string TOL_FLOOR_RECORD
        {
            get
            {
                return LocalizationManager.GetTranslation("TOL_FLOOR_RECORD", true, 0, true, false, null, null);
            }
        }
        
        public static string TOL_GUARDIAN
        {
            get
            {
                return LocalizationManager.GetTranslation("TOL_GUARDIAN", true, 0, true, false, null, null);
            }
        }
        
        public static string TOL_GUARDIAN_ABILITY
        {
            get
            {
                return LocalizationManager.GetTranslation("TOL_GUARDIAN_ABILITY", true, 0, true, false, null, null);
            }
        }
        
        public static string TOL_REPLAY_BOARD
        {
            get
            {
                return LocalizationManager.GetTranslation("TOL_REPLAY_BOARD", true, 0, true, false, null, null);
            }
        }
        
        public static string TOL_TOP_RANKING
        {
            get
            {
                return LocalizationManager.GetTranslation("TOL_TOP_RANKING", true, 0, true, false, null, null);
            }
        }
        
        public static string TOL_TOWER_OF_LIGHT
        {
            get
            {
                return LocalizationManager.GetTranslation("TOL_TOWER_OF_LIGHT", true, 0, true, false, null, null);
            }
        }
        
        /// <summary>
        /// TOL_TOWER_OF_LIGHT_LEADERBOARD extends TOL_TOWER_OF_LIGHT and so sorts right after it.
        /// The two return independent texts.
        /// </summary>
        public static string TOL_TOWER_OF_LIGHT_LEADERBOARD
        {
            get
            {
                return LocalizationManager.GetTranslation("TOL_TOWER_OF_LIGHT_LEADERBOARD", true, 0, true, false, null, null);
            }
        }
        
        /// <summary>
        /// The TOOLTIP_ keys are stat labels fetched one term at a time. Each getter returns only
        /// the label text, and any stat value shown beside it is supplied by the caller.
        /// </summary>
        public static string TOOLTIP_ABILITY_EXP
        {
            get
            {
                return LocalizationManager.GetTranslation("TOOLTIP_ABILITY_EXP", true, 0, true, false, null, null);
            }
        }
        
        public static string TOOLTIP_ABILITY_UPGRADE_GIVE_EXP
        {
            get
            {
                return LocalizationManager.GetTranslation("TOOLTIP_ABILITY_UPGRADE_GIVE_EXP", true, 0, true, false, null, null);
            }
        }
        
        public static string TOOLTIP_AREADAMAGE
        {
            get
            {
                return LocalizationManager.GetTranslation("TOOLTIP_AREADAMAGE", true, 0, true, false, null, null);
            }
        }
        
        /// <summary>
        /// TOOLTIP_ATKRANGE comes before TOOLTIP_ATTACKDAMAGERES because after the shared
        /// TOOLTIP_AT, 'K' (75) comes before 'T' (84).
        /// </summary>
        public static string TOOLTIP_ATKRANGE
        {
            get
            {
                return LocalizationManager.GetTranslation("TOOLTIP_ATKRANGE", true, 0, true, false, null, null);
            }
        }
        
        public static string TOOLTIP_ATTACKDAMAGERES
        {
            get
            {
                return LocalizationManager.GetTranslation("TOOLTIP_ATTACKDAMAGERES", true, 0, true, false, null, null);
            }
        }
        
        public static string TOOLTIP_ATTACKSPD
        {
            get
            {
                return LocalizationManager.GetTranslation("TOOLTIP_ATTACKSPD", true, 0, true, false, null, null);
            }
        }
        
        /// <summary>
        /// TOOLTIP_ATTACKSPDPERCENT extends TOOLTIP_ATTACKSPD and therefore sorts after it. The two
        /// labels are distinct terms, and neither one is derived from the other.
        /// </summary>
        public static string TOOLTIP_ATTACKSPDPERCENT
        {
            get
            {
                return LocalizationManager.GetTranslation("TOOLTIP_ATTACKSPDPERCENT", true, 0, true, false, null, null);
            }
        }
        
        public static string TOOLTIP_BATTLE_ESSENCE
        {
            get
            {
                return LocalizationManager.GetTranslation("TOOLTIP_BATTLE_ESSENCE", true, 0, true, false, null, null);
            }
        }
        
        public static string TOOLTIP_CASTRANGE
        {
            get
            {
                return LocalizationManager.GetTranslation("TOOLTIP_CASTRANGE", true, 0, true, false, null, null);
            }
        }
        
        public static string TOOLTIP_CASTTIME
        {
            get
            {
                return LocalizationManager.GetTranslation("TOOLTIP_CASTTIME", true, 0, true, false, null, null);
            }
        }
        
        public static string TOOLTIP_CHANCE
        {
            get
            {
                return LocalizationManager.GetTranslation("TOOLTIP_CHANCE", true, 0, true, false, null, null);
            }
        }
        
        public static string TOOLTIP_COOLDOWN
        {
            get
            {
                return LocalizationManager.GetTranslation("TOOLTIP_COOLDOWN", true, 0, true, false, null, null);
            }
        }
        
        public static string TOOLTIP_COOLDOWNREDUCTION
        {
            get
            {
                return LocalizationManager.GetTranslation("TOOLTIP_COOLDOWNREDUCTION", true, 0, true, false, null, null);
            }
        }
        
        public static string TOOLTIP_CRITCHANCE
        {
            get
            {
                return LocalizationManager.GetTranslation("TOOLTIP_CRITCHANCE", true, 0, true, false, null, null);
            }
        }
        
        public static string TOOLTIP_CRITDAMAGE
        {
            get
            {
                return LocalizationManager.GetTranslation("TOOLTIP_CRITDAMAGE", true, 0, true, false, null, null);
            }
        }
        
        /// <summary>
        /// TOOLTIP_DAMAGE, DAMAGEPERCENT, DAMAGEPERSEC and DAMAGERETURN follow the
        /// shorter-prefix-first rule, and among themselves they sort by the first differing letter:
        /// 'C' before 'S' in PERCENT versus PERSEC, and 'P' before 'R'.
        /// </summary>
        public static string TOOLTIP_DAMAGE
        {
            get
            {
                return LocalizationManager.GetTranslation("TOOLTIP_DAMAGE", true, 0, true, false, null, null);
            }
        }
        
        public static string TOOLTIP_DAMAGEPERCENT
        {
            get
            {
                return LocalizationManager.GetTranslation("TOOLTIP_DAMAGEPERCENT", true, 0, true, false, null, null);
            }
        }
        
        public static string TOOLTIP_DAMAGEPERSEC
        {
            get
            {
                return LocalizationManager.GetTranslation("TOOLTIP_DAMAGEPERSEC", true, 0, true, false, null, null);
            }
        }
        
        public static string TOOLTIP_DAMAGERETURN
        {
            get
            {
                return LocalizationManager.GetTranslation("TOOLTIP_DAMAGERETURN", true, 0, true, false, null, null);
            }
        }
        
        public static string TOOLTIP_DURATION
        {
            get
            {
                return LocalizationManager.GetTranslation("TOOLTIP_DURATION", true, 0, true, false, null, null);
            }
        }
        
        public static string TOOLTIP_EFFECTRANGE
        {
            get
            {
                return LocalizationManager.GetTranslation("TOOLTIP_EFFECTRANGE", true, 0, true, false, null, null);
            }
        }
        
        public static string TOOLTIP_FIGHTER_EXP
        {
            get
            {
                return LocalizationManager.GetTranslation("TOOLTIP_FIGHTER_EXP", true, 0, true, false, null, null);
            }
        }
        
        public static string TOOLTIP_HEAL
        {
            get
            {
                return LocalizationManager.GetTranslation("TOOLTIP_HEAL", true, 0, true, false, null, null);
            }
        }
        
        public static string TOOLTIP_HEALPERCENT
        {
            get
            {
                return LocalizationManager.GetTranslation("TOOLTIP_HEALPERCENT", true, 0, true, false, null, null);
            }
        }
        
        public static string TOOLTIP_HEALPERSEC
        {
            get
            {
                return LocalizationManager.GetTranslation("TOOLTIP_HEALPERSEC", true, 0, true, false, null, null);
            }
        }
        
        /// <summary>
        /// TOOLTIP_HP follows TOOLTIP_HEALPERSEC because 'E' (69) comes before 'P' (80).
        /// TOOLTIP_HPMIN then follows TOOLTIP_HP as its longer extension.
        /// </summary>
        public static string TOOLTIP_HP
        {
            get
            {
                return LocalizationManager.GetTranslation("TOOLTIP_HP", true, 0, true, false, null, null);
            }
        }
        
        public static string TOOLTIP_HPMIN
        {
            get
            {
                return LocalizationManager.GetTranslation("TOOLTIP_HPMIN", true, 0, true, false, null, null);
            }
        }
        
        public static string TOOLTIP_LIFESTEAL
        {
            get
            {
                return LocalizationManager.GetTranslation("TOOLTIP_LIFESTEAL", true, 0, true, false, null, null);
            }
        }
        
        /// <summary>
        /// A new term is added by copying any getter here, replacing both the property name and the
        /// literal with the new key, and placing it in ordinal order. The term must also exist in
        /// the localization source for the lookup to return text.
        /// </summary>
        public static string TOOLTIP_MAXHPPERCENT
        {
            get
            {
                return LocalizationManager.GetTranslation("TOOLTIP_MAXHPPERCENT", true, 0, true, false, null, null);
            }
        }
    }
}
