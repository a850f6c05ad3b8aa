/*
 * Exposes a block of localized interface strings as static read-only properties of
 * ScriptLocalization, one per I2 Localization term from UI_HITPOINTS through UI_UNLOCK_PVE. Each
 * getter passes its own term literal, with the same fixed options, to
 * LocalizationManager.GetTranslation and returns the result unchanged. The properties keep no
 * state of their own, and no call has to come before another one. They appear in ordinal order of
 * their term names, where an underscore sorts after every capital letter and digit.
 */
using UnityEngine;
using I2.Loc;

namespace I2.Loc
{
	public static partial class ScriptLocalization
	{
		/// <summary>
		/// Every getter in this block passes the same six arguments after its term. Matched in
		/// order to GetTranslation's parameters, they ask for right-to-left text to be adjusted for
		/// display and set no maximum line length for that adjustment (0). They leave number runs
		/// inside right-to-left text in their own order and skip parameter substitution. They also
		/// pass no root object for local parameters and no override language, so the lookup uses
		/// the active language.
		/// </summary>
		public static string UI_HITPOINTS			// TERM NAME: 'UI_HITPOINTS'
		{
			// Nothing is cached here, so every read of the property runs a new lookup. A caller
			// that reads it after the language changes gets the new translation. A caller that
			// stored an earlier result keeps the old text until it reads the property again.
			get { return LocalizationManager.GetTranslation("UI_HITPOINTS", true, 0, true, false, null, null); }
		}

		/// <summary>
		/// UI_HOUR sits between UI_HITPOINTS and UI_HP because the terms are compared character by
		/// character. After the shared 'H', 'I' comes before 'O', which comes before 'P'.
		/// </summary>
		public static string UI_HOUR			// TERM NAME: 'UI_HOUR'
		{
			// ScriptLocalization is a static partial class, so a second declaration of a property
			// named UI_HOUR anywhere in the class stops compilation. By contrast, the same term
			// literal under a different property name compiles and returns the same text.
			get { return LocalizationManager.GetTranslation("UI_HOUR", true, 0, true, false, null, null); }
		}

		/// <summary>
		/// UI_HP and UI_HITPOINTS are separate keys. Each needs its own entry in the language
		/// source, the two can carry different text, and changing one leaves the other untouched.
		/// </summary>
		public static string UI_HP			// TERM NAME: 'UI_HP'
		{
			get { return LocalizationManager.GetTranslation("UI_HP", true, 0, true, false, null, null); }
		}

		/// <summary>
		/// Only the quoted literal reaches the lookup. Renaming the property breaks its callers at
		/// compile time but leaves the lookup alone. Editing the literal compiles without error and
		/// changes which term is fetched, so a typo there shows up only at run time.
		/// </summary>
		public static string UI_IGNORE			// TERM NAME: 'UI_IGNORE'
		{
			get { return LocalizationManager.GetTranslation("UI_IGNORE", true, 0, true, false, null, null); }
		}

		/// <summary>
		/// The trailing TERM NAME comment repeats the literal for readers only, and the getter
		/// never reads it. The comment and the literal can drift apart without any effect on what
		/// the property returns.
		/// </summary>
		public static string UI_IMMORTAL			// TERM NAME: 'UI_IMMORTAL'
		{
			get { return LocalizationManager.GetTranslation("UI_IMMORTAL", true, 0, true, false, null, null); }
		}

		public static string UI_INBOX			// TERM NAME: 'UI_INBOX'
		{
			get { return LocalizationManager.GetTranslation("UI_INBOX", true, 0, true, false, null, null); }
		}

		public static string UI_INCREASE			// TERM NAME: 'UI_INCREASE'
		{
			get { return LocalizationManager.GetTranslation("UI_INCREASE", true, 0, true, false, null, null); }
		}

		public static string UI_INFO			// TERM NAME: 'UI_INFO'
		{
			get { return LocalizationManager.GetTranslation("UI_INFO", true, 0, true, false, null, null); }
		}

		/// <summary>
		/// UI_INFO comes before UI_INFO_CANCEL, UI_INFO_COUNT and UI_INFO_LEVEL because a term that
		/// is a prefix of another sorts first. The three longer ones then order by what follows the
		/// underscore: CANCEL before COUNT because 'A' precedes 'O', then LEVEL.
		/// </summary>
		public static string UI_INFO_CANCEL			// TERM NAME: 'UI_INFO_CANCEL'
		{
			get { return LocalizationManager.GetTranslation("UI_INFO_CANCEL", true, 0, true, false, null, null); }
		}

		public static string UI_INFO_COUNT			// TERM NAME: 'UI_INFO_COUNT'
		{
			get { return LocalizationManager.GetTranslation("UI_INFO_COUNT", true, 0, true, false, null, null); }
		}

		public static string UI_INFO_LEVEL			// TERM NAME: 'UI_INFO_LEVEL'
		{
			get { return LocalizationManager.GetTranslation("UI_INFO_LEVEL", true, 0, true, false, null, null); }
		}

		/// <summary>
		/// The UI_INPUT_ terms follow UI_INFO_LEVEL because, at the third letter after UI_, 'F'
		/// precedes 'P'. UI_INSTALL comes next because 'P' precedes 'S'.
		/// </summary>
		public static string UI_INPUT_HERE			// TERM NAME: 'UI_INPUT_HERE'
		{
			get { return LocalizationManager.GetTranslation("UI_INPUT_HERE", true, 0, true, false, null, null); }
		}

		public static string UI_INPUT_NICKNAME			// TERM NAME: 'UI_INPUT_NICKNAME'
		{
			get { return LocalizationManager.GetTranslation("UI_INPUT_NICKNAME", true, 0, true, false, null, null); }
		}

		public static string UI_INSTALL			// TERM NAME: 'UI_INSTALL'
		{
			get { return LocalizationManager.GetTranslation("UI_INSTALL", true, 0, true, false, null, null); }
		}

		public static string UI_INVENTORY_AUTO_EQUIP			// TERM NAME: 'UI_INVENTORY_AUTO_EQUIP'
		{
			get { return LocalizationManager.GetTranslation("UI_INVENTORY_AUTO_EQUIP", true, 0, true, false, null, null); }
		}

		/// <summary>
		/// UI_IN_PROGRESS comes after UI_INVENTORY_AUTO_EQUIP, not before it. At the third
		/// character 'V' is 0x56 and '_' is 0x5F, so the underscore sorts later. A new term added
		/// here should be placed by the same byte comparison, not by a case-insensitive or
		/// word-by-word one.
		/// </summary>
		public static string UI_IN_PROGRESS			// TERM NAME: 'UI_IN_PROGRESS'
		{
			get { return LocalizationManager.GetTranslation("UI_IN_PROGRESS", true, 0, true, false, null, null); }
		}

		public static string UI_ITEM			// TERM NAME: 'UI_ITEM'
		{
			get { return LocalizationManager.GetTranslation("UI_ITEM", true, 0, true, false, null, null); }
		}

		/// <summary>
		/// The four UI_JOIN_AD_ properties share a prefix but are independent keys. Nothing here
		/// lists or groups them, so code that shows all four must name each property.
		/// </summary>
		public static string UI_JOIN_AD_DISCORD			// TERM NAME: 'UI_JOIN_AD_DISCORD'
		{
			get { return LocalizationManager.GetTranslation("UI_JOIN_AD_DISCORD", true, 0, true, false, null, null); }
		}

		public static string UI_JOIN_AD_FACEBOOK			// TERM NAME: 'UI_JOIN_AD_FACEBOOK'
		{
			get { return LocalizationManager.GetTranslation("UI_JOIN_AD_FACEBOOK", true, 0, true, false, null, null); }
		}

		public static string UI_JOIN_AD_REDDIT			// TERM NAME: 'UI_JOIN_AD_REDDIT'
		{
			get { return LocalizationManager.GetTranslation("UI_JOIN_AD_REDDIT", true, 0, true, false, null, null); }
		}

		public static string UI_JOIN_AD_SUPPORT			// TERM NAME: 'UI_JOIN_AD_SUPPORT'
		{
			get { return LocalizationManager.GetTranslation("UI_JOIN_AD_SUPPORT", true, 0, true, false, null, null); }
		}

		/// <summary>
		/// The getter adds no fallback, null check or trimming. Whatever GetTranslation returns for
		/// a term absent from the loaded sources reaches the caller unchanged, so code that
		/// concatenates or measures this text has to cope with that result.
		/// </summary>
		public static string UI_JUST_NOW			// TERM NAME: 'UI_JUST_NOW'
		{
			get { return LocalizationManager.GetTranslation("UI_JUST_NOW", true, 0, true, false, null, null); }
		}

		/// <summary>
		/// Short terms such as UI_KO follow the same rule as long ones. The literal must match the
		/// source entry exactly, character for character, for the lookup to find it.
		/// </summary>
		public static string UI_KO			// TERM NAME: 'UI_KO'
		{
			get { return LocalizationManager.GetTranslation("UI_KO", true, 0, true, false, null, null); }
		}

		/// <summary>
		/// Because the override-language argument is null, this returns the label in the active
		/// language, not in a fixed one. Switching the active language changes what the next read
		/// returns.
		/// </summary>
		public static string UI_LANGUAGE			// TERM NAME: 'UI_LANGUAGE'
		{
			get { return LocalizationManager.GetTranslation("UI_LANGUAGE", true, 0, true, false, null, null); }
		}

		/// <summary>
		/// UI_LEADERBOARD_CLAN sorts before UI_LEAGUE_ARENA because, after the shared L-E-A, 'D'
		/// comes before 'G'.
		/// </summary>
		public static string UI_LEADERBOARD_CLAN			// TERM NAME: 'UI_LEADERBOARD_CLAN'
		{
			get { return LocalizationManager.GetTranslation("UI_LEADERBOARD_CLAN", true, 0, true, false, null, null); }
		}

		public static string UI_LEAGUE_ARENA			// TERM NAME: 'UI_LEAGUE_ARENA'
		{
			get { return LocalizationManager.GetTranslation("UI_LEAGUE_ARENA", true, 0, true, false, null, null); }
		}

		/// <summary>
		/// The two UI_LEAGUE_ARENA_ unlock terms follow UI_LEAGUE_ARENA itself. They then order by
		/// their next segment, ABILITY before ITEM, because 'A' precedes 'I'.
		/// </summary>
		public static string UI_LEAGUE_ARENA_ABILITY_UNLOCK			// TERM NAME: 'UI_LEAGUE_ARENA_ABILITY_UNLOCK'
		{
			get { return LocalizationManager.GetTranslation("UI_LEAGUE_ARENA_ABILITY_UNLOCK", true, 0, true, false, null, null); }
		}

		public static string UI_LEAGUE_ARENA_ITEM_UNLOCK			// TERM NAME: 'UI_LEAGUE_ARENA_ITEM_UNLOCK'
		{
			get { return LocalizationManager.GetTranslation("UI_LEAGUE_ARENA_ITEM_UNLOCK", true, 0, true, false, null, null); }
		}

		public static string UI_LEFT			// TERM NAME: 'UI_LEFT'
		{
			get { return LocalizationManager.GetTranslation("UI_LEFT", true, 0, true, false, null, null); }
		}

		public static string UI_LEGENDARY			// TERM NAME: 'UI_LEGENDARY'
		{
			get { return LocalizationManager.GetTranslation("UI_LEGENDARY", true, 0, true, false, null, null); }
		}

		public static string UI_LEVEL			// TERM NAME: 'UI_LEVEL'
		{
			get { return LocalizationManager.GetTranslation("UI_LEVEL", true, 0, true, false, null, null); }
		}

		/// <summary>
		/// Parameter substitution is off, so any placeholder in the translated text comes back
		/// exactly as written. A caller that needs a value inserted, such as a level number, has to
		/// do the replacement itself after reading the property.
		/// </summary>
		public static string UI_LEVEL_REQUIRED			// TERM NAME: 'UI_LEVEL_REQUIRED'
		{
			get { return LocalizationManager.GetTranslation("UI_LEVEL_REQUIRED", true, 0, true, false, null, null); }
		}

		/// <summary>
		/// UI_LEVEL_UP follows UI_LEVEL_REQUIRED because 'U' follows 'R'. Both sit directly after
		/// UI_LEVEL because they extend it.
		/// </summary>
		public static string UI_LEVEL_UP			// TERM NAME: 'UI_LEVEL_UP'
		{
			get { return LocalizationManager.GetTranslation("UI_LEVEL_UP", true, 0, true, false, null, null); }
		}

		public static string UI_LOADING			// TERM NAME: 'UI_LOADING'
		{
			get { return LocalizationManager.GetTranslation("UI_LOADING", true, 0, true, false, null, null); }
		}

		/// <summary>
		/// UI_LOADING_BATTLE_LOG sits between UI_LOADING and UI_LOAD_DATA. When LOADI is compared
		/// with LOAD_, 'I' (0x49) is lower than '_' (0x5F), so both LOADING terms come first.
		/// </summary>
		public static string UI_LOADING_BATTLE_LOG			// TERM NAME: 'UI_LOADING_BATTLE_LOG'
		{
			get { return LocalizationManager.GetTranslation("UI_LOADING_BATTLE_LOG", true, 0, true, false, null, null); }
		}

		public static string UI_LOAD_DATA			// TERM NAME: 'UI_LOAD_DATA'
		{
			get { return LocalizationManager.GetTranslation("UI_LOAD_DATA", true, 0, true, false, null, null); }
		}

		public static string UI_LOCATION			// TERM NAME: 'UI_LOCATION'
		{
			get { return LocalizationManager.GetTranslation("UI_LOCATION", true, 0, true, false, null, null); }
		}

		public static string UI_LOGIN			// TERM NAME: 'UI_LOGIN'
		{
			get { return LocalizationManager.GetTranslation("UI_LOGIN", true, 0, true, false, null, null); }
		}

		public static string UI_LOGIN_WITH_CUSTOMID			// TERM NAME: 'UI_LOGIN_WITH_CUSTOMID'
		{
			get { return LocalizationManager.GetTranslation("UI_LOGIN_WITH_CUSTOMID", true, 0, true, false, null, null); }
		}

		public static string UI_LOW			// TERM NAME: 'UI_LOW'
		{
			get { return LocalizationManager.GetTranslation("UI_LOW", true, 0, true, false, null, null); }
		}

		/// <summary>
		/// UI_LV lands after UI_LOW because, at the second letter after UI_, 'O' precedes 'V'. It
		/// is a separate term from UI_LEVEL and has its own entry.
		/// </summary>
		public static string UI_LV			// TERM NAME: 'UI_LV'
		{
			get { return LocalizationManager.GetTranslation("UI_LV", true, 0, true, false, null, null); }
		}

		public static string UI_MAIL			// TERM NAME: 'UI_MAIL'
		{
			get { return LocalizationManager.GetTranslation("UI_MAIL", true, 0, true, false, null, null); }
		}

		public static string UI_MANUAL_CAST_DESC			// TERM NAME: 'UI_MANUAL_CAST_DESC'
		{
			get { return LocalizationManager.GetTranslation("UI_MANUAL_CAST_DESC", true, 0, true, false, null, null); }
		}

		public static string UI_MATCH			// TERM NAME: 'UI_MATCH'
		{
			get { return LocalizationManager.GetTranslation("UI_MATCH", true, 0, true, false, null, null); }
		}

		/// <summary>
		/// UI_MATCH, UI_MATCHMAKING and UI_MATCH_PLAYED show the ordering rule in one place. The
		/// bare term comes first, then MATCHM because 'M' is below '_', then MATCH_.
		/// UI_MATERIAL_DESC follows because 'C' precedes 'E'.
		/// </summary>
		public static string UI_MATCHMAKING			// TERM NAME: 'UI_MATCHMAKING'
		{
			get { return LocalizationManager.GetTranslation("UI_MATCHMAKING", true, 0, true, false, null, null); }
		}

		public static string UI_MATCH_PLAYED			// TERM NAME: 'UI_MATCH_PLAYED'
		{
			get { return LocalizationManager.GetTranslation("UI_MATCH_PLAYED", true, 0, true, false, null, null); }
		}

		public static string UI_MATERIAL_DESC			// TERM NAME: 'UI_MATERIAL_DESC'
		{
			get { return LocalizationManager.GetTranslation("UI_MATERIAL_DESC", true, 0, true, false, null, null); }
		}

		public static string UI_MAX_FRAME_RATE			// TERM NAME: 'UI_MAX_FRAME_RATE'
		{
			get { return LocalizationManager.GetTranslation("UI_MAX_FRAME_RATE", true, 0, true, false, null, null); }
		}

		public static string UI_MEDIUM			// TERM NAME: 'UI_MEDIUM'
		{
			get { return LocalizationManager.GetTranslation("UI_MEDIUM", true, 0, true, false, null, null); }
		}

		public static string UI_MESSAGE_CONTENT			// TERM NAME: 'UI_MESSAGE_CONTENT'
		{
			get { return LocalizationManager.GetTranslation("UI_MESSAGE_CONTENT", true, 0, true, false, null, null); }
		}

		public static string UI_MINUTE			// TERM NAME: 'UI_MINUTE'
		{
			get { return LocalizationManager.GetTranslation("UI_MINUTE", true, 0, true, false, null, null); }
		}

		/// <summary>
		/// UI_MULTICAST comes before UI_MUSIC because, at the third letter after UI_, 'L' precedes
		/// 'S'.
		/// </summary>
		public static string UI_MULTICAST			// TERM NAME: 'UI_MULTICAST'
		{
			get { return LocalizationManager.GetTranslation("UI_MULTICAST", true, 0, true, false, null, null); }
		}

		public static string UI_MUSIC			// TERM NAME: 'UI_MUSIC'
		{
			get { return LocalizationManager.GetTranslation("UI_MUSIC", true, 0, true, false, null, null); }
		}

		public static string UI_NA			// TERM NAME: 'UI_NA'
		{
			get { return LocalizationManager.GetTranslation("UI_NA", true, 0, true, false, null, null); }
		}

		public static string UI_NAME_NOT_AVAILABLE			// TERM NAME: 'UI_NAME_NOT_AVAILABLE'
		{
			get { return LocalizationManager.GetTranslation("UI_NAME_NOT_AVAILABLE", true, 0, true, false, null, null); }
		}

		public static string UI_NETWORK_ERROR			// TERM NAME: 'UI_NETWORK_ERROR'
		{
			get { return LocalizationManager.GetTranslation("UI_NETWORK_ERROR", true, 0, true, false, null, null); }
		}

		public static string UI_NEW			// TERM NAME: 'UI_NEW'
		{
			get { return LocalizationManager.GetTranslation("UI_NEW", true, 0, true, false, null, null); }
		}

		public static string UI_NEWS			// TERM NAME: 'UI_NEWS'
		{
			get { return LocalizationManager.GetTranslation("UI_NEWS", true, 0, true, false, null, null); }
		}

		/// <summary>
		/// UI_NEWS sorts before UI_NEW_TEXT because 'S' is below '_'. UI_NEXT comes after both
		/// because the comparison is decided at the third letter, where 'W' precedes 'X', before
		/// any underscore is reached.
		/// </summary>
		public static string UI_NEW_TEXT			// TERM NAME: 'UI_NEW_TEXT'
		{
			get { return LocalizationManager.GetTranslation("UI_NEW_TEXT", true, 0, true, false, null, null); }
		}

		public static string UI_NEXT			// TERM NAME: 'UI_NEXT'
		{
			get { return LocalizationManager.GetTranslation("UI_NEXT", true, 0, true, false, null, null); }
		}

		public static string UI_NICKNAME_BAD			// TERM NAME: 'UI_NICKNAME_BAD'
		{
			get { return LocalizationManager.GetTranslation("UI_NICKNAME_BAD", true, 0, true, false, null, null); }
		}

		public static string UI_NICKNAME_CHANGE_SUCCESS			// TERM NAME: 'UI_NICKNAME_CHANGE_SUCCESS'
		{
			get { return LocalizationManager.GetTranslation("UI_NICKNAME_CHANGE_SUCCESS", true, 0, true, false, null, null); }
		}

		public static string UI_NICKNAME_LENGTH			// TERM NAME: 'UI_NICKNAME_LENGTH'
		{
			get { return LocalizationManager.GetTranslation("UI_NICKNAME_LENGTH", true, 0, true, false, null, null); }
		}

		public static string UI_NO			// TERM NAME: 'UI_NO'
		{
			get { return LocalizationManager.GetTranslation("UI_NO", true, 0, true, false, null, null); }
		}

		public static string UI_NONE			// TERM NAME: 'UI_NONE'
		{
			get { return LocalizationManager.GetTranslation("UI_NONE", true, 0, true, false, null, null); }
		}

		public static string UI_NOT_ENOUGH			// TERM NAME: 'UI_NOT_ENOUGH'
		{
			get { return LocalizationManager.GetTranslation("UI_NOT_ENOUGH", true, 0, true, false, null, null); }
		}

		/// <summary>
		/// UI_NOT_ENOUGH_GEM and UI_NOT_ENOUGH_GOLD are keys separate from UI_NOT_ENOUGH. Each
		/// getter passes only its own literal, so the shorter term is never looked up in their
		/// place.
		/// </summary>
		public static string UI_NOT_ENOUGH_GEM			// TERM NAME: 'UI_NOT_ENOUGH_GEM'
		{
			get { return LocalizationManager.GetTranslation("UI_NOT_ENOUGH_GEM", true, 0, true, false, null, null); }
		}

		public static string UI_NOT_ENOUGH_GOLD			// TERM NAME: 'UI_NOT_ENOUGH_GOLD'
		{
			get { return LocalizationManager.GetTranslation("UI_NOT_ENOUGH_GOLD", true, 0, true, false, null, null); }
		}

		public static string UI_NOT_FOUND			// TERM NAME: 'UI_NOT_FOUND'
		{
			get { return LocalizationManager.GetTranslation("UI_NOT_FOUND", true, 0, true, false, null, null); }
		}

		/// <summary>
		/// UI_NO_RECORD follows the whole UI_NOT_ family because at the third letter 'T' (0x54) is
		/// below '_' (0x5F). UI_NONE came before that family because 'N' is below 'T'.
		/// </summary>
		public static string UI_NO_RECORD			// TERM NAME: 'UI_NO_RECORD'
		{
			get { return LocalizationManager.GetTranslation("UI_NO_RECORD", true, 0, true, false, null, null); }
		}

		public static string UI_OFF			// TERM NAME: 'UI_OFF'
		{
			get { return LocalizationManager.GetTranslation("UI_OFF", true, 0, true, false, null, null); }
		}

		public static string UI_OK			// TERM NAME: 'UI_OK'
		{
			get { return LocalizationManager.GetTranslation("UI_OK", true, 0, true, false, null, null); }
		}

		/// <summary>
		/// UI_OK and UI_OKAY are two distinct keys that may carry different text. Swapping one
		/// property for the other at a call site changes which entry is shown.
		/// </summary>
		public static string UI_OKAY			// TERM NAME: 'UI_OKAY'
		{
			get { return LocalizationManager.GetTranslation("UI_OKAY", true, 0, true, false, null, null); }
		}

		public static string UI_OLD_VERSION			// TERM NAME: 'UI_OLD_VERSION'
		{
			get { return LocalizationManager.GetTranslation("UI_OLD_VERSION", true, 0, true, false, null, null); }
		}

		public static string UI_ON			// TERM NAME: 'UI_ON'
		{
			get { return LocalizationManager.GetTranslation("UI_ON", true, 0, true, false, null, null); }
		}

		public static string UI_OPEN			// TERM NAME: 'UI_OPEN'
		{
			get { return LocalizationManager.GetTranslation("UI_OPEN", true, 0, true, false, null, null); }
		}

		public static string UI_OPEN_NOW			// TERM NAME: 'UI_OPEN_NOW'
		{
			get { return LocalizationManager.GetTranslation("UI_OPEN_NOW", true, 0, true, false, null, null); }
		}

		public static string UI_OPPONENT			// TERM NAME: 'UI_OPPONENT'
		{
			get { return LocalizationManager.GetTranslation("UI_OPPONENT", true, 0, true, false, null, null); }
		}

		public static string UI_OPPONENT_BLOCKED			// TERM NAME: 'UI_OPPONENT_BLOCKED'
		{
			get { return LocalizationManager.GetTranslation("UI_OPPONENT_BLOCKED", true, 0, true, false, null, null); }
		}

		/// <summary>
		/// UI_OPTION follows the two UI_OPPONENT terms because, after O-P, 'P' precedes 'T'.
		/// </summary>
		public static string UI_OPTION			// TERM NAME: 'UI_OPTION'
		{
			get { return LocalizationManager.GetTranslation("UI_OPTION", true, 0, true, false, null, null); }
		}

		public static string UI_OUT_OF_DATE			// TERM NAME: 'UI_OUT_OF_DATE'
		{
			get { return LocalizationManager.GetTranslation("UI_OUT_OF_DATE", true, 0, true, false, null, null); }
		}

		public static string UI_PERFECT			// TERM NAME: 'UI_PERFECT'
		{
			get { return LocalizationManager.GetTranslation("UI_PERFECT", true, 0, true, false, null, null); }
		}

		public static string UI_PERMISSION_REQUEST			// TERM NAME: 'UI_PERMISSION_REQUEST'
		{
			get { return LocalizationManager.GetTranslation("UI_PERMISSION_REQUEST", true, 0, true, false, null, null); }
		}

		/// <summary>
		/// The request body and its title are kept as two terms, so a dialog reads both properties.
		/// Each read is its own lookup, so reading them in either order gives the same pair for the
		/// active language.
		/// </summary>
		public static string UI_PERMISSION_REQUEST_TITLE			// TERM NAME: 'UI_PERMISSION_REQUEST_TITLE'
		{
			get { return LocalizationManager.GetTranslation("UI_PERMISSION_REQUEST_TITLE", true, 0, true, false, null, null); }
		}

		public static string UI_PHYSIC_DAMAGE			// TERM NAME: 'UI_PHYSIC_DAMAGE'
		{
			get { return LocalizationManager.GetTranslation("UI_PHYSIC_DAMAGE", true, 0, true, false, null, null); }
		}

		public static string UI_PLAY			// TERM NAME: 'UI_PLAY'
		{
			get { return LocalizationManager.GetTranslation("UI_PLAY", true, 0, true, false, null, null); }
		}

		public static string UI_PLAYER			// TERM NAME: 'UI_PLAYER'
		{
			get { return LocalizationManager.GetTranslation("UI_PLAYER", true, 0, true, false, null, null); }
		}

		public static string UI_POWER_RATING			// TERM NAME: 'UI_POWER_RATING'
		{
			get { return LocalizationManager.GetTranslation("UI_POWER_RATING", true, 0, true, false, null, null); }
		}

		public static string UI_PRIVACY_POLICY			// TERM NAME: 'UI_PRIVACY_POLICY'
		{
			get { return LocalizationManager.GetTranslation("UI_PRIVACY_POLICY", true, 0, true, false, null, null); }
		}

		public static string UI_PROMOTE_SUCCESS			// TERM NAME: 'UI_PROMOTE_SUCCESS'
		{
			get { return LocalizationManager.GetTranslation("UI_PROMOTE_SUCCESS", true, 0, true, false, null, null); }
		}

		/// <summary>
		/// UI_PROMOTE_SUCCESS comes before UI_PROMOTION because both share PROMOT and then 'E'
		/// precedes 'I'.
		/// </summary>
		public static string UI_PROMOTION			// TERM NAME: 'UI_PROMOTION'
		{
			get { return LocalizationManager.GetTranslation("UI_PROMOTION", true, 0, true, false, null, null); }
		}

		public static string UI_PROMOTION_CONGRATULATIONS			// TERM NAME: 'UI_PROMOTION_CONGRATULATIONS'
		{
			get { return LocalizationManager.GetTranslation("UI_PROMOTION_CONGRATULATIONS", true, 0, true, false, null, null); }
		}

		public static string UI_PURCHASE_SUCCESS			// TERM NAME: 'UI_PURCHASE_SUCCESS'
		{
			get { return LocalizationManager.GetTranslation("UI_PURCHASE_SUCCESS", true, 0, true, false, null, null); }
		}

		/// <summary>
		/// UI_PVE_DESC follows UI_PURCHASE_SUCCESS because, at the second letter after UI_, 'U'
		/// precedes 'V'.
		/// </summary>
		public static string UI_PVE_DESC			// TERM NAME: 'UI_PVE_DESC'
		{
			get { return LocalizationManager.GetTranslation("UI_PVE_DESC", true, 0, true, false, null, null); }
		}

		public static string UI_QUIT			// TERM NAME: 'UI_QUIT'
		{
			get { return LocalizationManager.GetTranslation("UI_QUIT", true, 0, true, false, null, null); }
		}

		public static string UI_QUIT_CONFIRM			// TERM NAME: 'UI_QUIT_CONFIRM'
		{
			get { return LocalizationManager.GetTranslation("UI_QUIT_CONFIRM", true, 0, true, false, null, null); }
		}

		public static string UI_RANK_POINT_BONUS			// TERM NAME: 'UI_RANK_POINT_BONUS'
		{
			get { return LocalizationManager.GetTranslation("UI_RANK_POINT_BONUS", true, 0, true, false, null, null); }
		}

		public static string UI_RARE			// TERM NAME: 'UI_RARE'
		{
			get { return LocalizationManager.GetTranslation("UI_RARE", true, 0, true, false, null, null); }
		}

		public static string UI_RARITY			// TERM NAME: 'UI_RARITY'
		{
			get { return LocalizationManager.GetTranslation("UI_RARITY", true, 0, true, false, null, null); }
		}

		public static string UI_RATE_LATER			// TERM NAME: 'UI_RATE_LATER'
		{
			get { return LocalizationManager.GetTranslation("UI_RATE_LATER", true, 0, true, false, null, null); }
		}

		public static string UI_RATE_NO			// TERM NAME: 'UI_RATE_NO'
		{
			get { return LocalizationManager.GetTranslation("UI_RATE_NO", true, 0, true, false, null, null); }
		}

		/// <summary>
		/// The literal repeats RATE, as in the property name, and the lookup matches it exactly.
		/// Dropping the repeated word would ask for a different term.
		/// </summary>
		public static string UI_RATE_RATE_NOW			// TERM NAME: 'UI_RATE_RATE_NOW'
		{
			get { return LocalizationManager.GetTranslation("UI_RATE_RATE_NOW", true, 0, true, false, null, null); }
		}

		public static string UI_RATE_US			// TERM NAME: 'UI_RATE_US'
		{
			get { return LocalizationManager.GetTranslation("UI_RATE_US", true, 0, true, false, null, null); }
		}

		public static string UI_RATE_US_DESC			// TERM NAME: 'UI_RATE_US_DESC'
		{
			get { return LocalizationManager.GetTranslation("UI_RATE_US_DESC", true, 0, true, false, null, null); }
		}

		public static string UI_READ			// TERM NAME: 'UI_READ'
		{
			get { return LocalizationManager.GetTranslation("UI_READ", true, 0, true, false, null, null); }
		}

		public static string UI_READ_MAIL			// TERM NAME: 'UI_READ_MAIL'
		{
			get { return LocalizationManager.GetTranslation("UI_READ_MAIL", true, 0, true, false, null, null); }
		}

		public static string UI_RECEIVE			// TERM NAME: 'UI_RECEIVE'
		{
			get { return LocalizationManager.GetTranslation("UI_RECEIVE", true, 0, true, false, null, null); }
		}

		public static string UI_RECEIVE_GIFT			// TERM NAME: 'UI_RECEIVE_GIFT'
		{
			get { return LocalizationManager.GetTranslation("UI_RECEIVE_GIFT", true, 0, true, false, null, null); }
		}

		public static string UI_RECEIVE_MAIL			// TERM NAME: 'UI_RECEIVE_MAIL'
		{
			get { return LocalizationManager.GetTranslation("UI_RECEIVE_MAIL", true, 0, true, false, null, null); }
		}

		public static string UI_REFRESHING			// TERM NAME: 'UI_REFRESHING'
		{
			get { return LocalizationManager.GetTranslation("UI_REFRESHING", true, 0, true, false, null, null); }
		}

		/// <summary>
		/// UI_REFRESHING comes before the two UI_REFRESH_ terms for the same reason as the LOADING
		/// pair: 'I' sorts below '_'. UI_REFUSE then follows because, after REF, 'R' precedes 'U'.
		/// </summary>
		public static string UI_REFRESH_AND_CLAIM			// TERM NAME: 'UI_REFRESH_AND_CLAIM'
		{
			get { return LocalizationManager.GetTranslation("UI_REFRESH_AND_CLAIM", true, 0, true, false, null, null); }
		}

		public static string UI_REFRESH_CONFIRM			// TERM NAME: 'UI_REFRESH_CONFIRM'
		{
			get { return LocalizationManager.GetTranslation("UI_REFRESH_CONFIRM", true, 0, true, false, null, null); }
		}

		public static string UI_REFUSE			// TERM NAME: 'UI_REFUSE'
		{
			get { return LocalizationManager.GetTranslation("UI_REFUSE", true, 0, true, false, null, null); }
		}

		public static string UI_REPLACE			// TERM NAME: 'UI_REPLACE'
		{
			get { return LocalizationManager.GetTranslation("UI_REPLACE", true, 0, true, false, null, null); }
		}

		/// <summary>
		/// UI_REPLACE comes before UI_REPLAY because, after REPLA, 'C' precedes 'Y'.
		/// </summary>
		public static string UI_REPLAY			// TERM NAME: 'UI_REPLAY'
		{
			get { return LocalizationManager.GetTranslation("UI_REPLAY", true, 0, true, false, null, null); }
		}

		public static string UI_REQUEST			// TERM NAME: 'UI_REQUEST'
		{
			get { return LocalizationManager.GetTranslation("UI_REQUEST", true, 0, true, false, null, null); }
		}

		/// <summary>
		/// UI_REQUEST comes before UI_REQUIRED_TROPHIES because, after REQU, 'E' precedes 'I'.
		/// </summary>
		public static string UI_REQUIRED_TROPHIES			// TERM NAME: 'UI_REQUIRED_TROPHIES'
		{
			get { return LocalizationManager.GetTranslation("UI_REQUIRED_TROPHIES", true, 0, true, false, null, null); }
		}

		public static string UI_RESUME			// TERM NAME: 'UI_RESUME'
		{
			get { return LocalizationManager.GetTranslation("UI_RESUME", true, 0, true, false, null, null); }
		}

		public static string UI_RETRY			// TERM NAME: 'UI_RETRY'
		{
			get { return LocalizationManager.GetTranslation("UI_RETRY", true, 0, true, false, null, null); }
		}

		public static string UI_REVENGE			// TERM NAME: 'UI_REVENGE'
		{
			get { return LocalizationManager.GetTranslation("UI_REVENGE", true, 0, true, false, null, null); }
		}

		public static string UI_REWARD			// TERM NAME: 'UI_REWARD'
		{
			get { return LocalizationManager.GetTranslation("UI_REWARD", true, 0, true, false, null, null); }
		}

		public static string UI_RING_OUT			// TERM NAME: 'UI_RING_OUT'
		{
			get { return LocalizationManager.GetTranslation("UI_RING_OUT", true, 0, true, false, null, null); }
		}

		public static string UI_SCREEN_TAP			// TERM NAME: 'UI_SCREEN_TAP'
		{
			get { return LocalizationManager.GetTranslation("UI_SCREEN_TAP", true, 0, true, false, null, null); }
		}

		public static string UI_SEARCH			// TERM NAME: 'UI_SEARCH'
		{
			get { return LocalizationManager.GetTranslation("UI_SEARCH", true, 0, true, false, null, null); }
		}

		public static string UI_SEARCHING			// TERM NAME: 'UI_SEARCHING'
		{
			get { return LocalizationManager.GetTranslation("UI_SEARCHING", true, 0, true, false, null, null); }
		}

		public static string UI_SEARCH_FOR_PLAYER			// TERM NAME: 'UI_SEARCH_FOR_PLAYER'
		{
			get { return LocalizationManager.GetTranslation("UI_SEARCH_FOR_PLAYER", true, 0, true, false, null, null); }
		}

		/// <summary>
		/// UI_SEARCH, UI_SEARCHING, UI_SEARCH_FOR_PLAYER and UI_SEARCH_PLAYER are four separate
		/// keys. The last two differ only by FOR_, so a call site must use the exact property whose
		/// entry it wants.
		/// </summary>
		public static string UI_SEARCH_PLAYER			// TERM NAME: 'UI_SEARCH_PLAYER'
		{
			get { return LocalizationManager.GetTranslation("UI_SEARCH_PLAYER", true, 0, true, false, null, null); }
		}

		public static string UI_SECOND			// TERM NAME: 'UI_SECOND'
		{
			get { return LocalizationManager.GetTranslation("UI_SECOND", true, 0, true, false, null, null); }
		}

		public static string UI_SEND			// TERM NAME: 'UI_SEND'
		{
			get { return LocalizationManager.GetTranslation("UI_SEND", true, 0, true, false, null, null); }
		}

		public static string UI_SERVER_MAINTENANCE			// TERM NAME: 'UI_SERVER_MAINTENANCE'
		{
			get { return LocalizationManager.GetTranslation("UI_SERVER_MAINTENANCE", true, 0, true, false, null, null); }
		}

		public static string UI_SETTINGS			// TERM NAME: 'UI_SETTINGS'
		{
			get { return LocalizationManager.GetTranslation("UI_SETTINGS", true, 0, true, false, null, null); }
		}

		public static string UI_SHARE			// TERM NAME: 'UI_SHARE'
		{
			get { return LocalizationManager.GetTranslation("UI_SHARE", true, 0, true, false, null, null); }
		}

		/// <summary>
		/// The UI_SHOP_ terms come before UI_SHORT_NAME because, after S-H-O, 'P' precedes 'R'.
		/// Within the group the order is COIN, FREEGIFT, FULL, ITEM, NO, where FREEGIFT comes
		/// before FULL because 'R' precedes 'U'.
		/// </summary>
		public static string UI_SHOP_COIN_CRYPTO			// TERM NAME: 'UI_SHOP_COIN_CRYPTO'
		{
			get { return LocalizationManager.GetTranslation("UI_SHOP_COIN_CRYPTO", true, 0, true, false, null, null); }
		}

		public static string UI_SHOP_FREEGIFT			// TERM NAME: 'UI_SHOP_FREEGIFT'
		{
			get { return LocalizationManager.GetTranslation("UI_SHOP_FREEGIFT", true, 0, true, false, null, null); }
		}

		public static string UI_SHOP_FULL_UNLOCK			// TERM NAME: 'UI_SHOP_FULL_UNLOCK'
		{
			get { return LocalizationManager.GetTranslation("UI_SHOP_FULL_UNLOCK", true, 0, true, false, null, null); }
		}

		public static string UI_SHOP_ITEM_NOT_AVAILABLE			// TERM NAME: 'UI_SHOP_ITEM_NOT_AVAILABLE'
		{
			get { return LocalizationManager.GetTranslation("UI_SHOP_ITEM_NOT_AVAILABLE", true, 0, true, false, null, null); }
		}

		public static string UI_SHOP_NO_SPECIALOFFER			// TERM NAME: 'UI_SHOP_NO_SPECIALOFFER'
		{
			get { return LocalizationManager.GetTranslation("UI_SHOP_NO_SPECIALOFFER", true, 0, true, false, null, null); }
		}

		public static string UI_SHORT_NAME			// TERM NAME: 'UI_SHORT_NAME'
		{
			get { return LocalizationManager.GetTranslation("UI_SHORT_NAME", true, 0, true, false, null, null); }
		}

		public static string UI_SKIN_UNLOCK			// TERM NAME: 'UI_SKIN_UNLOCK'
		{
			get { return LocalizationManager.GetTranslation("UI_SKIN_UNLOCK", true, 0, true, false, null, null); }
		}

		public static string UI_SKIP			// TERM NAME: 'UI_SKIP'
		{
			get { return LocalizationManager.GetTranslation("UI_SKIP", true, 0, true, false, null, null); }
		}

		/// <summary>
		/// UI_SKIP and UI_SKIP_VIDEO both follow UI_SKIN_UNLOCK because, after S-K-I, 'N' precedes
		/// 'P'.
		/// </summary>
		public static string UI_SKIP_VIDEO			// TERM NAME: 'UI_SKIP_VIDEO'
		{
			get { return LocalizationManager.GetTranslation("UI_SKIP_VIDEO", true, 0, true, false, null, null); }
		}

		public static string UI_SOCIAL			// TERM NAME: 'UI_SOCIAL'
		{
			get { return LocalizationManager.GetTranslation("UI_SOCIAL", true, 0, true, false, null, null); }
		}

		public static string UI_SOCIAL_SEARCH_DESCRIPTION			// TERM NAME: 'UI_SOCIAL_SEARCH_DESCRIPTION'
		{
			get { return LocalizationManager.GetTranslation("UI_SOCIAL_SEARCH_DESCRIPTION", true, 0, true, false, null, null); }
		}

		public static string UI_SOLD_OUT			// TERM NAME: 'UI_SOLD_OUT'
		{
			get { return LocalizationManager.GetTranslation("UI_SOLD_OUT", true, 0, true, false, null, null); }
		}

		public static string UI_SORT			// TERM NAME: 'UI_SORT'
		{
			get { return LocalizationManager.GetTranslation("UI_SORT", true, 0, true, false, null, null); }
		}

		public static string UI_SOUND			// TERM NAME: 'UI_SOUND'
		{
			get { return LocalizationManager.GetTranslation("UI_SOUND", true, 0, true, false, null, null); }
		}

		public static string UI_SPECIAL_EVENT			// TERM NAME: 'UI_SPECIAL_EVENT'
		{
			get { return LocalizationManager.GetTranslation("UI_SPECIAL_EVENT", true, 0, true, false, null, null); }
		}

		public static string UI_START_GAME			// TERM NAME: 'UI_START_GAME'
		{
			get { return LocalizationManager.GetTranslation("UI_START_GAME", true, 0, true, false, null, null); }
		}

		public static string UI_START_UNLOCK			// TERM NAME: 'UI_START_UNLOCK'
		{
			get { return LocalizationManager.GetTranslation("UI_START_UNLOCK", true, 0, true, false, null, null); }
		}

		/// <summary>
		/// UI_START_GAME and UI_START_UNLOCK come before UI_STATISTIC because STAR is compared with
		/// STAT and 'R' precedes 'T'.
		/// </summary>
		public static string UI_STATISTIC			// TERM NAME: 'UI_STATISTIC'
		{
			get { return LocalizationManager.GetTranslation("UI_STATISTIC", true, 0, true, false, null, null); }
		}

		public static string UI_STOP			// TERM NAME: 'UI_STOP'
		{
			get { return LocalizationManager.GetTranslation("UI_STOP", true, 0, true, false, null, null); }
		}

		public static string UI_SUBMIT			// TERM NAME: 'UI_SUBMIT'
		{
			get { return LocalizationManager.GetTranslation("UI_SUBMIT", true, 0, true, false, null, null); }
		}

		public static string UI_SUMMARY			// TERM NAME: 'UI_SUMMARY'
		{
			get { return LocalizationManager.GetTranslation("UI_SUMMARY", true, 0, true, false, null, null); }
		}

		public static string UI_SUMMARY_DESC			// TERM NAME: 'UI_SUMMARY_DESC'
		{
			get { return LocalizationManager.GetTranslation("UI_SUMMARY_DESC", true, 0, true, false, null, null); }
		}

		/// <summary>
		/// UI_SUMMARY_DESC comes before UI_SUMMON_LEVEL because, after SUMM, 'A' precedes 'O'.
		/// </summary>
		public static string UI_SUMMON_LEVEL			// TERM NAME: 'UI_SUMMON_LEVEL'
		{
			get { return LocalizationManager.GetTranslation("UI_SUMMON_LEVEL", true, 0, true, false, null, null); }
		}

		public static string UI_SWAP_HERO			// TERM NAME: 'UI_SWAP_HERO'
		{
			get { return LocalizationManager.GetTranslation("UI_SWAP_HERO", true, 0, true, false, null, null); }
		}

		public static string UI_TALENT_SKILL			// TERM NAME: 'UI_TALENT_SKILL'
		{
			get { return LocalizationManager.GetTranslation("UI_TALENT_SKILL", true, 0, true, false, null, null); }
		}

		public static string UI_TAP_TO_VIEW_DETAIL			// TERM NAME: 'UI_TAP_TO_VIEW_DETAIL'
		{
			get { return LocalizationManager.GetTranslation("UI_TAP_TO_VIEW_DETAIL", true, 0, true, false, null, null); }
		}

		/// <summary>
		/// UI_TARGET follows UI_TAP_TO_VIEW_DETAIL because, at the third letter after UI_, 'P'
		/// precedes 'R'.
		/// </summary>
		public static string UI_TARGET			// TERM NAME: 'UI_TARGET'
		{
			get { return LocalizationManager.GetTranslation("UI_TARGET", true, 0, true, false, null, null); }
		}

		public static string UI_TERM_OF_SERVICE			// TERM NAME: 'UI_TERM_OF_SERVICE'
		{
			get { return LocalizationManager.GetTranslation("UI_TERM_OF_SERVICE", true, 0, true, false, null, null); }
		}

		public static string UI_TEXT_NOTICE			// TERM NAME: 'UI_TEXT_NOTICE'
		{
			get { return LocalizationManager.GetTranslation("UI_TEXT_NOTICE", true, 0, true, false, null, null); }
		}

		public static string UI_TIME_LEFT			// TERM NAME: 'UI_TIME_LEFT'
		{
			get { return LocalizationManager.GetTranslation("UI_TIME_LEFT", true, 0, true, false, null, null); }
		}

		public static string UI_TITLE			// TERM NAME: 'UI_TITLE'
		{
			get { return LocalizationManager.GetTranslation("UI_TITLE", true, 0, true, false, null, null); }
		}

		public static string UI_TOTAL			// TERM NAME: 'UI_TOTAL'
		{
			get { return LocalizationManager.GetTranslation("UI_TOTAL", true, 0, true, false, null, null); }
		}

		public static string UI_TOTAL_WIN			// TERM NAME: 'UI_TOTAL_WIN'
		{
			get { return LocalizationManager.GetTranslation("UI_TOTAL_WIN", true, 0, true, false, null, null); }
		}

		public static string UI_TOWER_LEVEL			// TERM NAME: 'UI_TOWER_LEVEL'
		{
			get { return LocalizationManager.GetTranslation("UI_TOWER_LEVEL", true, 0, true, false, null, null); }
		}

		public static string UI_TOWER_MAX_LEVEL			// TERM NAME: 'UI_TOWER_MAX_LEVEL'
		{
			get { return LocalizationManager.GetTranslation("UI_TOWER_MAX_LEVEL", true, 0, true, false, null, null); }
		}

		public static string UI_TROPHY_REQUIREMENT			// TERM NAME: 'UI_TROPHY_REQUIREMENT'
		{
			get { return LocalizationManager.GetTranslation("UI_TROPHY_REQUIREMENT", true, 0, true, false, null, null); }
		}

		public static string UI_TUT_PICK_ABILITY			// TERM NAME: 'UI_TUT_PICK_ABILITY'
		{
			get { return LocalizationManager.GetTranslation("UI_TUT_PICK_ABILITY", true, 0, true, false, null, null); }
		}

		/// <summary>
		/// The four UI_TUT_ terms pair each prompt with a warning. All four are independent
		/// lookups, so reading a prompt neither loads nor checks its warning.
		/// </summary>
		public static string UI_TUT_PICK_ABILITY_WARNING			// TERM NAME: 'UI_TUT_PICK_ABILITY_WARNING'
		{
			get { return LocalizationManager.GetTranslation("UI_TUT_PICK_ABILITY_WARNING", true, 0, true, false, null, null); }
		}

		public static string UI_TUT_PICK_WEP			// TERM NAME: 'UI_TUT_PICK_WEP'
		{
			get { return LocalizationManager.GetTranslation("UI_TUT_PICK_WEP", true, 0, true, false, null, null); }
		}

		public static string UI_TUT_PICK_WEP_WARNING			// TERM NAME: 'UI_TUT_PICK_WEP_WARNING'
		{
			get { return LocalizationManager.GetTranslation("UI_TUT_PICK_WEP_WARNING", true, 0, true, false, null, null); }
		}

		public static string UI_TYPE			// TERM NAME: 'UI_TYPE'
		{
			get { return LocalizationManager.GetTranslation("UI_TYPE", true, 0, true, false, null, null); }
		}

		public static string UI_ULTIMATE			// TERM NAME: 'UI_ULTIMATE'
		{
			get { return LocalizationManager.GetTranslation("UI_ULTIMATE", true, 0, true, false, null, null); }
		}

		/// <summary>
		/// UI_ULTRA comes after UI_ULTIMATE because, after ULT, 'I' precedes 'R'.
		/// </summary>
		public static string UI_ULTRA			// TERM NAME: 'UI_ULTRA'
		{
			get { return LocalizationManager.GetTranslation("UI_ULTRA", true, 0, true, false, null, null); }
		}

		public static string UI_UNLOCK_2ND_ABILITY_SLOT			// TERM NAME: 'UI_UNLOCK_2ND_ABILITY_SLOT'
		{
			get { return LocalizationManager.GetTranslation("UI_UNLOCK_2ND_ABILITY_SLOT", true, 0, true, false, null, null); }
		}

		public static string UI_UNLOCK_3RD_ABILITY_SLOT			// TERM NAME: 'UI_UNLOCK_3RD_ABILITY_SLOT'
		{
			get { return LocalizationManager.GetTranslation("UI_UNLOCK_3RD_ABILITY_SLOT", true, 0, true, false, null, null); }
		}

		public static string UI_UNLOCK_4TH_ABILITY_SLOT			// TERM NAME: 'UI_UNLOCK_4TH_ABILITY_SLOT'
		{
			get { return LocalizationManager.GetTranslation("UI_UNLOCK_4TH_ABILITY_SLOT", true, 0, true, false, null, null); }
		}

		/// <summary>
		/// The numbered slot terms lead the UI_UNLOCK_ group because the digits '2' to '4' (0x32 to
		/// 0x34) are below every capital letter. That is why UI_UNLOCK_4TH_ABILITY_SLOT comes
		/// before this term.
		/// </summary>
		public static string UI_UNLOCK_ALLOW_CHANGING_NAME			// TERM NAME: 'UI_UNLOCK_ALLOW_CHANGING_NAME'
		{
			get { return LocalizationManager.GetTranslation("UI_UNLOCK_ALLOW_CHANGING_NAME", true, 0, true, false, null, null); }
		}

		public static string UI_UNLOCK_BATTLE_PASS			// TERM NAME: 'UI_UNLOCK_BATTLE_PASS'
		{
			get { return LocalizationManager.GetTranslation("UI_UNLOCK_BATTLE_PASS", true, 0, true, false, null, null); }
		}

		public static string UI_UNLOCK_CARD_DONATION			// TERM NAME: 'UI_UNLOCK_CARD_DONATION'
		{
			get { return LocalizationManager.GetTranslation("UI_UNLOCK_CARD_DONATION", true, 0, true, false, null, null); }
		}

		public static string UI_UNLOCK_CLAN			// TERM NAME: 'UI_UNLOCK_CLAN'
		{
			get { return LocalizationManager.GetTranslation("UI_UNLOCK_CLAN", true, 0, true, false, null, null); }
		}

		public static string UI_UNLOCK_CLAN_WARS			// TERM NAME: 'UI_UNLOCK_CLAN_WARS'
		{
			get { return LocalizationManager.GetTranslation("UI_UNLOCK_CLAN_WARS", true, 0, true, false, null, null); }
		}

		/// <summary>
		/// UI_UNLOCK_PVE closes the range, after UI_UNLOCK_CLAN_WARS, because 'P' sorts above 'C'.
		/// A term placed after it must also sort above UI_UNLOCK_PVE for the ascending order to
		/// hold.
		/// </summary>
		public static string UI_UNLOCK_PVE			// TERM NAME: 'UI_UNLOCK_PVE'
		{
			get { return LocalizationManager.GetTranslation("UI_UNLOCK_PVE", true, 0, true, false, null, null); }
		}
	}
}
