/*
 * Exposes a fixed set of tooltip, tutorial and interface strings as static read-only properties,
 * each of which hands one hard-coded term key to LocalizationManager.GetTranslation at the moment
 * it is read. Nothing is cached here: every read runs a fresh lookup, so the text follows whatever
 * LocalizationManager resolves at that time. A caller that stores the returned string keeps that
 * snapshot and will not see later changes. The properties share no state and need no call order.
 * The only coupling is that each string literal must match a term in the localization data.
 */
namespace I2.Loc
{
    public static partial class ScriptLocalization
    {
        /// <summary>
        /// The string literal, not the property name, picks the term. Renaming the property leaves
        /// the lookup unchanged, while editing the literal makes the property read a different
        /// term. Name and literal are identical for every entry except
        /// UI_CHECKING_DOWNLOADABLE_CONTENT___ below.
        /// </summary>
        public static string TOOLTIP_MOVSPD { get { return LocalizationManager.GetTranslation("TOOLTIP_MOVSPD"); }}
        /// <summary>
        /// This is a separate term from TOOLTIP_MOVSPD even though the keys share a prefix. The two
        /// lookups are independent, so text stored for one never stands in for the other.
        /// </summary>
        public static string TOOLTIP_MOVSPDPERCENT { get { return LocalizationManager.GetTranslation("TOOLTIP_MOVSPDPERCENT"); }}
        public static string TOOLTIP_NUMBLAST { get { return LocalizationManager.GetTranslation("TOOLTIP_NUMBLAST"); }}
        public static string TOOLTIP_NUMCLONE { get { return LocalizationManager.GetTranslation("TOOLTIP_NUMCLONE"); }}
        public static string TOOLTIP_PUSHBACKDIST { get { return LocalizationManager.GetTranslation("TOOLTIP_PUSHBACKDIST"); }}
        /// <summary>
        /// Entries run in ordinal order of their key strings. A key that is a prefix of another
        /// sorts first, so PUSHBACKDIST comes before PUSHBACKDISTRES. PUSHDURATION then follows
        /// because 'D' sorts after 'B' at the position where the keys first differ.
        /// </summary>
        public static string TOOLTIP_PUSHBACKDISTRES { get { return LocalizationManager.GetTranslation("TOOLTIP_PUSHBACKDISTRES"); }}
        public static string TOOLTIP_PUSHDURATION { get { return LocalizationManager.GetTranslation("TOOLTIP_PUSHDURATION"); }}
        /// <summary>
        /// Because the getter has no backing field, reading it inside a per-frame loop repeats the
        /// lookup on every frame. Reading it once and keeping the string avoids the repeated calls,
        /// but the kept copy will not reflect a later change.
        /// </summary>
        public static string TOOLTIP_RARITY { get { return LocalizationManager.GetTranslation("TOOLTIP_RARITY"); }}
        public static string TOOLTIP_REDUCECCTIME { get { return LocalizationManager.GetTranslation("TOOLTIP_REDUCECCTIME"); }}
        public static string TOOLTIP_SELFDMGPERCENT { get { return LocalizationManager.GetTranslation("TOOLTIP_SELFDMGPERCENT"); }}
        public static string TOOLTIP_SPELLAMP { get { return LocalizationManager.GetTranslation("TOOLTIP_SPELLAMP"); }}
        /// <summary>
        /// SPELLDAMAGERESIST sorts ahead of SPELLDMG because, after the shared "SPELLD", 'A'
        /// precedes 'M'. A new key belongs wherever that character-by-character comparison places
        /// it.
        /// </summary>
        public static string TOOLTIP_SPELLDAMAGERESIST { get { return LocalizationManager.GetTranslation("TOOLTIP_SPELLDAMAGERESIST"); }}
        public static string TOOLTIP_SPELLDMG { get { return LocalizationManager.GetTranslation("TOOLTIP_SPELLDMG"); }}
        /// <summary>
        /// SPELLDMG and SPELLDMGRES are two distinct terms looked up separately. A caller showing
        /// both values makes two GetTranslation calls.
        /// </summary>
        public static string TOOLTIP_SPELLDMGRES { get { return LocalizationManager.GetTranslation("TOOLTIP_SPELLDMGRES"); }}
        public static string TOOLTIP_SPELLVAMP { get { return LocalizationManager.GetTranslation("TOOLTIP_SPELLVAMP"); }}
        public static string TOOLTIP_STAR { get { return LocalizationManager.GetTranslation("TOOLTIP_STAR"); }}
        public static string TOOLTIP_THORN { get { return LocalizationManager.GetTranslation("TOOLTIP_THORN"); }}
        /// <summary>
        /// The multiplier keys X2, X3 and X4 are fixed literals, not built from a number.
        /// Supporting another multiplier takes a new property with its own key, and a caller cannot
        /// reach, say, X5 through these members.
        /// </summary>
        public static string TOOLTIP_X2 { get { return LocalizationManager.GetTranslation("TOOLTIP_X2"); }}
        public static string TOOLTIP_X3 { get { return LocalizationManager.GetTranslation("TOOLTIP_X3"); }}
        public static string TOOLTIP_X4 { get { return LocalizationManager.GetTranslation("TOOLTIP_X4"); }}
        /// <summary>
        /// Each DESC and NAME pair is two independent lookups. Reading TRANSFORMER_NAME and then
        /// TRANSFORMER_DESC calls GetTranslation twice, once per key.
        /// </summary>
        public static string TRANSFORMER_DESC { get { return LocalizationManager.GetTranslation("TRANSFORMER_DESC"); }}
        public static string TRANSFORMER_NAME { get { return LocalizationManager.GetTranslation("TRANSFORMER_NAME"); }}
        public static string TRUE_FORM_DESC { get { return LocalizationManager.GetTranslation("TRUE_FORM_DESC"); }}
        public static string TRUE_FORM_NAME { get { return LocalizationManager.GetTranslation("TRUE_FORM_NAME"); }}
        /// <summary>
        /// The numbered tutorial keys are zero-padded to two digits, which keeps ordinal order the
        /// same as numeric order. For example, "TUT02_DESC" sorts before "TUT10_DESC" because '0'
        /// precedes '1'. An unpadded "TUT2_DESC" would sort after "TUT10_DESC" because '2' is
        /// greater than '1'.
        /// </summary>
        public static string TUT01_DESC { get { return LocalizationManager.GetTranslation("TUT01_DESC"); }}
        public static string TUT02_DESC { get { return LocalizationManager.GetTranslation("TUT02_DESC"); }}
        public static string TUT03_DESC { get { return LocalizationManager.GetTranslation("TUT03_DESC"); }}
        public static string TUT04_DESC { get { return LocalizationManager.GetTranslation("TUT04_DESC"); }}
        public static string TUT05_DESC { get { return LocalizationManager.GetTranslation("TUT05_DESC"); }}
        public static string TUT06_DESC { get { return LocalizationManager.GetTranslation("TUT06_DESC"); }}
        public static string TUT07_DESC { get { return LocalizationManager.GetTranslation("TUT07_DESC"); }}
        public static string TUT08_DESC { get { return LocalizationManager.GetTranslation("TUT08_DESC"); }}
        public static string TUT09_DESC { get { return LocalizationManager.GetTranslation("TUT09_DESC"); }}
        public static string TUT10_DESC { get { return LocalizationManager.GetTranslation("TUT10_DESC"); }}
        public static string TUT11_DESC { get { return LocalizationManager.GetTranslation("TUT11_DESC"); }}
        public static string TUT12_DESC { get { return LocalizationManager.GetTranslation("TUT12_DESC"); }}
        public static string TUT13_DESC { get { return LocalizationManager.GetTranslation("TUT13_DESC"); }}
        public static string TUT14_DESC { get { return LocalizationManager.GetTranslation("TUT14_DESC"); }}
        public static string TUT15_DESC { get { return LocalizationManager.GetTranslation("TUT15_DESC"); }}
        public static string TUT16_DESC { get { return LocalizationManager.GetTranslation("TUT16_DESC"); }}
        public static string TUT17_DESC { get { return LocalizationManager.GetTranslation("TUT17_DESC"); }}
        public static string TUT18_DESC { get { return LocalizationManager.GetTranslation("TUT18_DESC"); }}
        public static string TUT19_DESC { get { return LocalizationManager.GetTranslation("TUT19_DESC"); }}
        public static string TUT20_DESC { get { return LocalizationManager.GetTranslation("TUT20_DESC"); }}
        public static string TUT21_DESC { get { return LocalizationManager.GetTranslation("TUT21_DESC"); }}
        public static string TUT22_DESC { get { return LocalizationManager.GetTranslation("TUT22_DESC"); }}
        public static string TUT23_DESC { get { return LocalizationManager.GetTranslation("TUT23_DESC"); }}
        public static string TUT24_DESC { get { return LocalizationManager.GetTranslation("TUT24_DESC"); }}
        /// <summary>
        /// TUT25_DESC is the highest numbered tutorial key here. Adding TUT26_DESC keeps the
        /// ordering as long as it stays two digits wide.
        /// </summary>
        public static string TUT25_DESC { get { return LocalizationManager.GetTranslation("TUT25_DESC"); }}
        /// <summary>
        /// TUT_DEFEAT_ENEMY and TUT_HELLO come after every TUTnn key because the underscore's
        /// character code is above the digits' codes. Between the two, 'D' precedes 'H'.
        /// </summary>
        public static string TUT_DEFEAT_ENEMY { get { return LocalizationManager.GetTranslation("TUT_DEFEAT_ENEMY"); }}
        public static string TUT_HELLO { get { return LocalizationManager.GetTranslation("TUT_HELLO"); }}
        /// <summary>
        /// The interface block starts with keys whose first character after "UI_" is a digit.
        /// Digits sort before letters, so UI_1V1 and UI_3V3 precede UI_ABILITY_DAMAGE.
        /// </summary>
        public static string UI_1V1 { get { return LocalizationManager.GetTranslation("UI_1V1"); }}
        public static string UI_1V1_AUTO { get { return LocalizationManager.GetTranslation("UI_1V1_AUTO"); }}
        public static string UI_1V1_AUTO_DESC { get { return LocalizationManager.GetTranslation("UI_1V1_AUTO_DESC"); }}
        /// <summary>
        /// The property returns the text exactly as GetTranslation yields it. Nothing here inserts
        /// a line break, formats values or substitutes parameters, so any line break or placeholder
        /// must come from the stored text or from the caller.
        /// </summary>
        public static string UI_1V1_AUTO_NEW_LINE { get { return LocalizationManager.GetTranslation("UI_1V1_AUTO_NEW_LINE"); }}
        public static string UI_1V1_BATTLE_RESULT { get { return LocalizationManager.GetTranslation("UI_1V1_BATTLE_RESULT"); }}
        public static string UI_1V1_MANUAL { get { return LocalizationManager.GetTranslation("UI_1V1_MANUAL"); }}
        public static string UI_1V1_MANUAL_DESC { get { return LocalizationManager.GetTranslation("UI_1V1_MANUAL_DESC"); }}
        public static string UI_1V1_MANUAL_NEW_LINE { get { return LocalizationManager.GetTranslation("UI_1V1_MANUAL_NEW_LINE"); }}
        public static string UI_3V3 { get { return LocalizationManager.GetTranslation("UI_3V3"); }}
        /// <summary>
        /// UI_ABILITY_DAMAGE and UI_DAMAGE further down are different keys and so different terms.
        /// Choosing one over the other changes which entry is read.
        /// </summary>
        public static string UI_ABILITY_DAMAGE { get { return LocalizationManager.GetTranslation("UI_ABILITY_DAMAGE"); }}
        public static string UI_ABILITY_DECK { get { return LocalizationManager.GetTranslation("UI_ABILITY_DECK"); }}
        public static string UI_ABILITY_LEVEL { get { return LocalizationManager.GetTranslation("UI_ABILITY_LEVEL"); }}
        public static string UI_ABORT { get { return LocalizationManager.GetTranslation("UI_ABORT"); }}
        public static string UI_ACCEPT { get { return LocalizationManager.GetTranslation("UI_ACCEPT"); }}
        public static string UI_AGO { get { return LocalizationManager.GetTranslation("UI_AGO"); }}
        public static string UI_ALL { get { return LocalizationManager.GetTranslation("UI_ALL"); }}
        public static string UI_ANY { get { return LocalizationManager.GetTranslation("UI_ANY"); }}
        public static string UI_ARENA_MISSION { get { return LocalizationManager.GetTranslation("UI_ARENA_MISSION"); }}
        public static string UI_ATTACK_LOG { get { return LocalizationManager.GetTranslation("UI_ATTACK_LOG"); }}
        /// <summary>
        /// Like every member here, this property only returns display text for its key. It triggers
        /// no authentication or other action.
        /// </summary>
        public static string UI_AUTHENTICATE { get { return LocalizationManager.GetTranslation("UI_AUTHENTICATE"); }}
        public static string UI_AUTO { get { return LocalizationManager.GetTranslation("UI_AUTO"); }}
        public static string UI_AUTO_CAST_DESC { get { return LocalizationManager.GetTranslation("UI_AUTO_CAST_DESC"); }}
        public static string UI_AVERAGE_LEVEL_OF_ABILITY { get { return LocalizationManager.GetTranslation("UI_AVERAGE_LEVEL_OF_ABILITY"); }}
        public static string UI_BACK { get { return LocalizationManager.GetTranslation("UI_BACK"); }}
        /// <summary>
        /// The BATTLEPASS keys sort before the BATTLE_ keys because 'P' precedes '_' in ordinal
        /// comparison, even though both start with "UI_BATTLE".
        /// </summary>
        public static string UI_BATTLEPASS_ITEM_UNLOCKED { get { return LocalizationManager.GetTranslation("UI_BATTLEPASS_ITEM_UNLOCKED"); }}
        public static string UI_BATTLEPASS_PURCHASE_DES { get { return LocalizationManager.GetTranslation("UI_BATTLEPASS_PURCHASE_DES"); }}
        /// <summary>
        /// PURCHASE_DES sorts before PURCHASE_LV because 'D' precedes 'L'. Each is a standalone
        /// term, and no shared prefix links their texts.
        /// </summary>
        public static string UI_BATTLEPASS_PURCHASE_LV { get { return LocalizationManager.GetTranslation("UI_BATTLEPASS_PURCHASE_LV"); }}
        public static string UI_BATTLEPASS_REACHED_LV { get { return LocalizationManager.GetTranslation("UI_BATTLEPASS_REACHED_LV"); }}
        public static string UI_BATTLE_ESSENCE_BONUS { get { return LocalizationManager.GetTranslation("UI_BATTLE_ESSENCE_BONUS"); }}
        public static string UI_BATTLE_LIMIT { get { return LocalizationManager.GetTranslation("UI_BATTLE_LIMIT"); }}
        public static string UI_BATTLE_PASS { get { return LocalizationManager.GetTranslation("UI_BATTLE_PASS"); }}
        public static string UI_BATTLE_REWARD { get { return LocalizationManager.GetTranslation("UI_BATTLE_REWARD"); }}
        public static string UI_BATTLE_VICTORY_GOLD { get { return LocalizationManager.GetTranslation("UI_BATTLE_VICTORY_GOLD"); }}
        public static string UI_BLANK_NICKNAME { get { return LocalizationManager.GetTranslation("UI_BLANK_NICKNAME"); }}
        public static string UI_BLOCK { get { return LocalizationManager.GetTranslation("UI_BLOCK"); }}
        public static string UI_BUG_REPORT { get { return LocalizationManager.GetTranslation("UI_BUG_REPORT"); }}
        public static string UI_BUG_SUBMIT { get { return LocalizationManager.GetTranslation("UI_BUG_SUBMIT"); }}
        public static string UI_BUTTON { get { return LocalizationManager.GetTranslation("UI_BUTTON"); }}
        public static string UI_BUY_CONFIRM { get { return LocalizationManager.GetTranslation("UI_BUY_CONFIRM"); }}
        public static string UI_BUY_ERROR { get { return LocalizationManager.GetTranslation("UI_BUY_ERROR"); }}
        public static string UI_BUY_SUCCESS { get { return LocalizationManager.GetTranslation("UI_BUY_SUCCESS"); }}
        public static string UI_CANCEL { get { return LocalizationManager.GetTranslation("UI_CANCEL"); }}
        public static string UI_CARD { get { return LocalizationManager.GetTranslation("UI_CARD"); }}
        public static string UI_CHALLENGE { get { return LocalizationManager.GetTranslation("UI_CHALLENGE"); }}
        /// <summary>
        /// Keys are matched character for character as written in the literal. This literal and the
        /// one on the next line must keep their exact present spelling for the lookup to reach
        /// their terms.
        /// </summary>
        public static string UI_CHANGE_LANGUAGE_SUCCESSFULL { get { return LocalizationManager.GetTranslation("UI_CHANGE_LANGUAGE_SUCCESSFULL"); }}
        public static string UI_CHANGE_LANGUAGUE { get { return LocalizationManager.GetTranslation("UI_CHANGE_LANGUAGUE"); }}
        public static string UI_CHANGE_NAME_SUCCESS { get { return LocalizationManager.GetTranslation("UI_CHANGE_NAME_SUCCESS"); }}
        public static string UI_CHANGE_NAME_WARNING { get { return LocalizationManager.GetTranslation("UI_CHANGE_NAME_WARNING"); }}
        /// <summary>
        /// The key ends in three periods, which a C# identifier cannot contain, so the property
        /// name uses three underscores in their place. The literal keeps the periods, and that
        /// literal is what the lookup uses. Searching the source for the key text finds this line
        /// but not uses of the property.
        /// </summary>
        public static string UI_CHECKING_DOWNLOADABLE_CONTENT___ { get { return LocalizationManager.GetTranslation("UI_CHECKING_DOWNLOADABLE_CONTENT..."); }}
        public static string UI_CHECKING_LATEST_DATA { get { return LocalizationManager.GetTranslation("UI_CHECKING_LATEST_DATA"); }}
        public static string UI_CHECK_FOR_UPDATES { get { return LocalizationManager.GetTranslation("UI_CHECK_FOR_UPDATES"); }}
        public static string UI_CHECK_PLAYER_DATA { get { return LocalizationManager.GetTranslation("UI_CHECK_PLAYER_DATA"); }}
        /// <summary>
        /// UI_CHESTS sorts ahead of UI_CHEST_COUNTDOWN_IN_PROGRESS because 'S' precedes '_' at the
        /// sixth character after "UI_".
        /// </summary>
        public static string UI_CHESTS { get { return LocalizationManager.GetTranslation("UI_CHESTS"); }}
        public static string UI_CHEST_COUNTDOWN_IN_PROGRESS { get { return LocalizationManager.GetTranslation("UI_CHEST_COUNTDOWN_IN_PROGRESS"); }}
        public static string UI_CHEST_REWARD { get { return LocalizationManager.GetTranslation("UI_CHEST_REWARD"); }}
        public static string UI_CHOOSE { get { return LocalizationManager.GetTranslation("UI_CHOOSE"); }}
        public static string UI_CHOOSE_ACCOUNT_NOTI { get { return LocalizationManager.GetTranslation("UI_CHOOSE_ACCOUNT_NOTI"); }}
        /// <summary>
        /// UI_CHOOSE_A_NICKNAME and UI_CHOSE_A_NICKNAME are two distinct keys with independent
        /// lookups. Switching a caller from one to the other changes which stored text it shows.
        /// </summary>
        public static string UI_CHOOSE_A_NICKNAME { get { return LocalizationManager.GetTranslation("UI_CHOOSE_A_NICKNAME"); }}
        public static string UI_CHOSE_A_NICKNAME { get { return LocalizationManager.GetTranslation("UI_CHOSE_A_NICKNAME"); }}
        public static string UI_CLAIM { get { return LocalizationManager.GetTranslation("UI_CLAIM"); }}
        /// <summary>
        /// The four CLAIM keys share a prefix but resolve separately. The shortest sorts first, and
        /// each longer key follows in the order of its remaining characters.
        /// </summary>
        public static string UI_CLAIM_ALL { get { return LocalizationManager.GetTranslation("UI_CLAIM_ALL"); }}
        public static string UI_CLAIM_REWARD { get { return LocalizationManager.GetTranslation("UI_CLAIM_REWARD"); }}
        public static string UI_CLAIM_REWARD_SUCCESS { get { return LocalizationManager.GetTranslation("UI_CLAIM_REWARD_SUCCESS"); }}
        public static string UI_CLAN_DONATION_REQUEST { get { return LocalizationManager.GetTranslation("UI_CLAN_DONATION_REQUEST"); }}
        public static string UI_CLOSE { get { return LocalizationManager.GetTranslation("UI_CLOSE"); }}
        public static string UI_COMING_SOON { get { return LocalizationManager.GetTranslation("UI_COMING_SOON"); }}
        public static string UI_COMING_SOON_TEXT { get { return LocalizationManager.GetTranslation("UI_COMING_SOON_TEXT"); }}
        public static string UI_COMMON { get { return LocalizationManager.GetTranslation("UI_COMMON"); }}
        public static string UI_CONFIRM { get { return LocalizationManager.GetTranslation("UI_CONFIRM"); }}
        public static string UI_CONGRATULATION { get { return LocalizationManager.GetTranslation("UI_CONGRATULATION"); }}
        public static string UI_CONNECT { get { return LocalizationManager.GetTranslation("UI_CONNECT"); }}
        public static string UI_CONNECT_TO_GAME_ROOM { get { return LocalizationManager.GetTranslation("UI_CONNECT_TO_GAME_ROOM"); }}
        public static string UI_CONTENT { get { return LocalizationManager.GetTranslation("UI_CONTENT"); }}
        public static string UI_CONTINUE { get { return LocalizationManager.GetTranslation("UI_CONTINUE"); }}
        public static string UI_CREATE { get { return LocalizationManager.GetTranslation("UI_CREATE"); }}
        public static string UI_CREDITS { get { return LocalizationManager.GetTranslation("UI_CREDITS"); }}
        public static string UI_CURRENT_SEASON { get { return LocalizationManager.GetTranslation("UI_CURRENT_SEASON"); }}
        public static string UI_DAILY_CHALLENGE { get { return LocalizationManager.GetTranslation("UI_DAILY_CHALLENGE"); }}
        public static string UI_DAILY_LEAGUE_REWARD { get { return LocalizationManager.GetTranslation("UI_DAILY_LEAGUE_REWARD"); }}
        public static string UI_DAILY_LIMIT { get { return LocalizationManager.GetTranslation("UI_DAILY_LIMIT"); }}
        public static string UI_DAMAGE { get { return LocalizationManager.GetTranslation("UI_DAMAGE"); }}
        public static string UI_DAY { get { return LocalizationManager.GetTranslation("UI_DAY"); }}
        public static string UI_DEFENSE_LOG { get { return LocalizationManager.GetTranslation("UI_DEFENSE_LOG"); }}
        public static string UI_DELETE { get { return LocalizationManager.GetTranslation("UI_DELETE"); }}
        public static string UI_DELETE_ALL { get { return LocalizationManager.GetTranslation("UI_DELETE_ALL"); }}
        /// <summary>
        /// UI_DEMOTE_SUCCESS sorts before UI_DEMOTION because 'E' precedes 'I' right after the
        /// shared "DEMOT".
        /// </summary>
        public static string UI_DEMOTE_SUCCESS { get { return LocalizationManager.GetTranslation("UI_DEMOTE_SUCCESS"); }}
        public static string UI_DEMOTION { get { return LocalizationManager.GetTranslation("UI_DEMOTION"); }}
        public static string UI_DESCRIPTION { get { return LocalizationManager.GetTranslation("UI_DESCRIPTION"); }}
        public static string UI_DETAIL { get { return LocalizationManager.GetTranslation("UI_DETAIL"); }}
        public static string UI_DISCONNECT { get { return LocalizationManager.GetTranslation("UI_DISCONNECT"); }}
        public static string UI_DONATION_REQUEST_LIMIT { get { return LocalizationManager.GetTranslation("UI_DONATION_REQUEST_LIMIT"); }}
        public static string UI_DONE { get { return LocalizationManager.GetTranslation("UI_DONE"); }}
        public static string UI_DOWNLOAD { get { return LocalizationManager.GetTranslation("UI_DOWNLOAD"); }}
        public static string UI_DROP_DOWN_NOTI { get { return LocalizationManager.GetTranslation("UI_DROP_DOWN_NOTI"); }}
        public static string UI_DROP_ITEM_UPGRADE { get { return LocalizationManager.GetTranslation("UI_DROP_ITEM_UPGRADE"); }}
        public static string UI_EDIT_FIGHTER { get { return LocalizationManager.GetTranslation("UI_EDIT_FIGHTER"); }}
        public static string UI_EMERGENCY_MAINTANCE { get { return LocalizationManager.GetTranslation("UI_EMERGENCY_MAINTANCE"); }}
        public static string UI_EMPTY { get { return LocalizationManager.GetTranslation("UI_EMPTY"); }}
        /// <summary>
        /// The language name comes from a lookup rather than a constant, so its text depends on the
        /// localization data, not on this literal.
        /// </summary>
        public static string UI_ENGLISH { get { return LocalizationManager.GetTranslation("UI_ENGLISH"); }}
        public static string UI_ENTER { get { return LocalizationManager.GetTranslation("UI_ENTER"); }}
        public static string UI_ENTER_CUSTOMID_HERE { get { return LocalizationManager.GetTranslation("UI_ENTER_CUSTOMID_HERE"); }}
        public static string UI_ENTER_NEW_NAME { get { return LocalizationManager.GetTranslation("UI_ENTER_NEW_NAME"); }}
        public static string UI_ENTER_TEXT { get { return LocalizationManager.GetTranslation("UI_ENTER_TEXT"); }}
        public static string UI_EPIC { get { return LocalizationManager.GetTranslation("UI_EPIC"); }}
        public static string UI_ERROR_REQUEST_TIME_OUT { get { return LocalizationManager.GetTranslation("UI_ERROR_REQUEST_TIME_OUT"); }}
        public static string UI_EVENT { get { return LocalizationManager.GetTranslation("UI_EVENT"); }}
        public static string UI_EXP { get { return LocalizationManager.GetTranslation("UI_EXP"); }}
        /// <summary>
        /// Service names such as this one, and the Google and Game Center keys below, are looked up
        /// like any other term. The text shown comes from the localization data, not from the key.
        /// </summary>
        public static string UI_FACEBOOK { get { return LocalizationManager.GetTranslation("UI_FACEBOOK"); }}
        public static string UI_FEATURE_IS_IN_DEVELOPMENT { get { return LocalizationManager.GetTranslation("UI_FEATURE_IS_IN_DEVELOPMENT"); }}
        public static string UI_FIGHT { get { return LocalizationManager.GetTranslation("UI_FIGHT"); }}
        public static string UI_FOUND { get { return LocalizationManager.GetTranslation("UI_FOUND"); }}
        public static string UI_FREE { get { return LocalizationManager.GetTranslation("UI_FREE"); }}
        /// <summary>
        /// UI_FREE sorts first as the shortest key. UI_FREEGIFTS_ALREADYTAKEN then precedes
        /// UI_FREE_REFRESH because 'G' sorts before '_'.
        /// </summary>
        public static string UI_FREEGIFTS_ALREADYTAKEN { get { return LocalizationManager.GetTranslation("UI_FREEGIFTS_ALREADYTAKEN"); }}
        public static string UI_FREE_REFRESH { get { return LocalizationManager.GetTranslation("UI_FREE_REFRESH"); }}
        public static string UI_FRIENDLY_CHALLENGE { get { return LocalizationManager.GetTranslation("UI_FRIENDLY_CHALLENGE"); }}
        /// <summary>
        /// UI_FULL_CHEST and UI_FULL_CHEST_SHORT are separate terms. A caller that wants the
        /// shorter text must read the _SHORT property explicitly, since neither falls back to the
        /// other in this code.
        /// </summary>
        public static string UI_FULL_CHEST { get { return LocalizationManager.GetTranslation("UI_FULL_CHEST"); }}
        public static string UI_FULL_CHEST_SHORT { get { return LocalizationManager.GetTranslation("UI_FULL_CHEST_SHORT"); }}
        public static string UI_GAME_CENTER { get { return LocalizationManager.GetTranslation("UI_GAME_CENTER"); }}
        public static string UI_GAME_MODE { get { return LocalizationManager.GetTranslation("UI_GAME_MODE"); }}
        /// <summary>
        /// As everywhere here, the getter fetches text only. It issues no request, and the returned
        /// string carries nothing beyond what GetTranslation supplies.
        /// </summary>
        public static string UI_GET_LEADERBOARD_TEXT { get { return LocalizationManager.GetTranslation("UI_GET_LEADERBOARD_TEXT"); }}
        public static string UI_GIFTBOX { get { return LocalizationManager.GetTranslation("UI_GIFTBOX"); }}
        public static string UI_GLOBAL { get { return LocalizationManager.GetTranslation("UI_GLOBAL"); }}
        public static string UI_GO { get { return LocalizationManager.GetTranslation("UI_GO"); }}
        public static string UI_GOOGLE { get { return LocalizationManager.GetTranslation("UI_GOOGLE"); }}
        /// <summary>
        /// UI_GOOGLE_PLAY and UI_GOOGLE_PLAY_NOTICE differ only by a suffix but are distinct keys,
        /// each resolved by its own call.
        /// </summary>
        public static string UI_GOOGLE_PLAY { get { return LocalizationManager.GetTranslation("UI_GOOGLE_PLAY"); }}
        public static string UI_GOOGLE_PLAY_NOTICE { get { return LocalizationManager.GetTranslation("UI_GOOGLE_PLAY_NOTICE"); }}
        public static string UI_GRAPHIC { get { return LocalizationManager.GetTranslation("UI_GRAPHIC"); }}
        public static string UI_GUEST { get { return LocalizationManager.GetTranslation("UI_GUEST"); }}
        public static string UI_HEAL { get { return LocalizationManager.GetTranslation("UI_HEAL"); }}
        public static string UI_HIGH { get { return LocalizationManager.GetTranslation("UI_HIGH"); }}
        /// <summary>
        /// UI_HISTORY is the last entry in ordinal order. A key that sorts after it goes below this
        /// line, before the closing brace of the class.
        /// </summary>
        public static string UI_HISTORY { get { return LocalizationManager.GetTranslation("UI_HISTORY"); }}
    }
}
