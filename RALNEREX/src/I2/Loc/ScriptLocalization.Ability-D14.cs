/*
 * Turns fixed localization term keys into static string properties, so calling code can read
 * translated text by member name instead of passing key strings around. Each getter sends one
 * hard-coded key to LocalizationManager.GetTranslation, always with the same six trailing
 * arguments (true, 0, true, false, null, null), and returns whatever that call yields, unchanged.
 * There are no fields, so nothing is cached or shared between members, and no order of calls is
 * needed. Most keys match their property names character for character; where a key holds a space
 * or a hyphen, the property name puts an underscore in that place.
 */
namespace I2.Loc
{
	public static partial class ScriptLocalization
	{
		/// <summary>
		/// Every getter below has this shape: one key literal plus the same six fixed arguments.
		/// The literal, not the property name, decides which term is fetched. Renaming the property
		/// leaves lookups unchanged, but editing the literal points the getter at a different term.
		/// A change to how terms are fetched has to be repeated in each getter, because nothing
		/// here routes the calls through a shared helper.
		/// </summary>
		public static string ABILITY_ABILITY
		{
			// The property has only a getter, so callers can read the text but cannot assign it.
			// With no backing field, each read runs the lookup again. A caller that stores the
			// result in its own variable keeps the text as it was at the moment of that read.
			get
			{
				// The lookup result goes straight back to the caller, with no null check, trimming
				// or default value. If the lookup returns null or an empty string for a term it
				// cannot resolve, the caller receives exactly that.
				return LocalizationManager.GetTranslation ("ABILITY_ABILITY", true, 0, true, false, null, null);
			}
		}

		/// <summary>
		/// ABILITY_BY_LEVEL, ABILITY_BY_RARITY, ABILITY_BY_TIER and ABILITY_BY_TYPE are four
		/// separate terms. The code never builds one from another, so each needs its own entry
		/// under its exact key for its getter to return text.
		/// </summary>
		public static string ABILITY_BY_LEVEL
		{
			get
			{
				return LocalizationManager.GetTranslation ("ABILITY_BY_LEVEL", true, 0, true, false, null, null);
			}
		}

		public static string ABILITY_BY_RARITY
		{
			get
			{
				return LocalizationManager.GetTranslation ("ABILITY_BY_RARITY", true, 0, true, false, null, null);
			}
		}

		public static string ABILITY_BY_TIER
		{
			get
			{
				return LocalizationManager.GetTranslation ("ABILITY_BY_TIER", true, 0, true, false, null, null);
			}
		}

		public static string ABILITY_BY_TYPE
		{
			get
			{
				return LocalizationManager.GetTranslation ("ABILITY_BY_TYPE", true, 0, true, false, null, null);
			}
		}

		public static string ABILITY_CARD_COLLECTION
		{
			get
			{
				return LocalizationManager.GetTranslation ("ABILITY_CARD_COLLECTION", true, 0, true, false, null, null);
			}
		}

		/// <summary>
		/// Like every getter here, ABILITY_MAX returns the term's text alone. Any number shown next
		/// to it on screen is not passed in, so combining the two is up to the caller.
		/// </summary>
		public static string ABILITY_MAX
		{
			get
			{
				return LocalizationManager.GetTranslation ("ABILITY_MAX", true, 0, true, false, null, null);
			}
		}

		/// <summary>
		/// The ABILITY_TYPE_ getters run in ordinal order of their names, which puts ACTIVE, AOE
		/// and CHARGE_BASED first. This ordering does not change any lookup; it only makes a member
		/// easy to find when adding or checking one.
		/// </summary>
		public static string ABILITY_TYPE_ACTIVE
		{
			get
			{
				return LocalizationManager.GetTranslation ("ABILITY_TYPE_ACTIVE", true, 0, true, false, null, null);
			}
		}

		public static string ABILITY_TYPE_AOE
		{
			get
			{
				return LocalizationManager.GetTranslation ("ABILITY_TYPE_AOE", true, 0, true, false, null, null);
			}
		}

		/// <summary>
		/// A C# identifier cannot contain a hyphen, so this property uses an underscore while its
		/// key keeps the hyphen, as ABILITY_TYPE_CHARGE-BASED. Searching the translation data for
		/// the property name will therefore not find the term; search for the literal instead.
		/// </summary>
		public static string ABILITY_TYPE_CHARGE_BASED
		{
			get
			{
				// The literal must match the stored term exactly, hyphen included. Changing it to
				// ABILITY_TYPE_CHARGE_BASED to mirror the property name would make the getter
				// request a different key.
				return LocalizationManager.GetTranslation ("ABILITY_TYPE_CHARGE-BASED", true, 0, true, false, null, null);
			}
		}

		public static string ABILITY_TYPE_INNATE
		{
			get
			{
				return LocalizationManager.GetTranslation ("ABILITY_TYPE_INNATE", true, 0, true, false, null, null);
			}
		}

		/// <summary>
		/// This key contains a space, ABILITY_TYPE_NO TARGET, which an identifier cannot hold. The
		/// property swaps that space for an underscore, so the property name and the key differ by
		/// exactly one character.
		/// </summary>
		public static string ABILITY_TYPE_NO_TARGET
		{
			get
			{
				return LocalizationManager.GetTranslation ("ABILITY_TYPE_NO TARGET", true, 0, true, false, null, null);
			}
		}

		public static string ABILITY_TYPE_PASSIVE
		{
			get
			{
				return LocalizationManager.GetTranslation ("ABILITY_TYPE_PASSIVE", true, 0, true, false, null, null);
			}
		}

		public static string ABILITY_TYPE_SUMMON
		{
			get
			{
				return LocalizationManager.GetTranslation ("ABILITY_TYPE_SUMMON", true, 0, true, false, null, null);
			}
		}

		/// <summary>
		/// The three TARGET getters follow the same mapping. Each key has a space after TARGET
		/// (TARGET AREA, TARGET DIRECTION, TARGET UNIT), and each property name has an underscore
		/// in that spot. Keep the space in the literals when editing them.
		/// </summary>
		public static string ABILITY_TYPE_TARGET_AREA
		{
			get
			{
				return LocalizationManager.GetTranslation ("ABILITY_TYPE_TARGET AREA", true, 0, true, false, null, null);
			}
		}

		public static string ABILITY_TYPE_TARGET_DIRECTION
		{
			get
			{
				return LocalizationManager.GetTranslation ("ABILITY_TYPE_TARGET DIRECTION", true, 0, true, false, null, null);
			}
		}

		public static string ABILITY_TYPE_TARGET_UNIT
		{
			get
			{
				return LocalizationManager.GetTranslation ("ABILITY_TYPE_TARGET UNIT", true, 0, true, false, null, null);
			}
		}

		/// <summary>
		/// From this property on, each key matches its property name character for character, since
		/// none of the later keys holds a space or a hyphen. A property name can be copied directly
		/// as the search key for these.
		/// </summary>
		public static string ABILITY_TYPE_TRANSFORM
		{
			get
			{
				return LocalizationManager.GetTranslation ("ABILITY_TYPE_TRANSFORM", true, 0, true, false, null, null);
			}
		}

		/// <summary>
		/// This getter inserts no level or other value into the text. It sends only the key and the
		/// fixed arguments, so filling in any value that goes with this message happens in the
		/// caller, on the returned string.
		/// </summary>
		public static string ABILITY_UNLOCK_AT
		{
			get
			{
				return LocalizationManager.GetTranslation ("ABILITY_UNLOCK_AT", true, 0, true, false, null, null);
			}
		}

		public static string ALL_GIFT_CLAIMED
		{
			get
			{
				return LocalizationManager.GetTranslation ("ALL_GIFT_CLAIMED", true, 0, true, false, null, null);
			}
		}

		/// <summary>
		/// Named content in this class comes mostly as DESC and NAME pairs, and each half is
		/// fetched by its own getter. A missing description term does not affect the name lookup.
		/// DESC sorts before NAME because D ranks below N in ordinal order.
		/// </summary>
		public static string ALPHA_STRIKE_DESC
		{
			get
			{
				return LocalizationManager.GetTranslation ("ALPHA_STRIKE_DESC", true, 0, true, false, null, null);
			}
		}

		public static string ALPHA_STRIKE_NAME
		{
			get
			{
				return LocalizationManager.GetTranslation ("ALPHA_STRIKE_NAME", true, 0, true, false, null, null);
			}
		}

		public static string BAGS_OF_CRYPTOS_NAME
		{
			get
			{
				return LocalizationManager.GetTranslation ("BAGS_OF_CRYPTOS_NAME", true, 0, true, false, null, null);
			}
		}

		/// <summary>
		/// The BATTLE_ getters, like the other prefix groups, differ only in their key literal. To
		/// the code, the prefix is just part of the string passed to the lookup; nothing groups or
		/// filters these members at runtime.
		/// </summary>
		public static string BATTLE_ARENA_NAME
		{
			get
			{
				return LocalizationManager.GetTranslation ("BATTLE_ARENA_NAME", true, 0, true, false, null, null);
			}
		}

		public static string BATTLE_AUTO_NEXT
		{
			get
			{
				return LocalizationManager.GetTranslation ("BATTLE_AUTO_NEXT", true, 0, true, false, null, null);
			}
		}

		public static string BATTLE_BATTLE
		{
			get
			{
				return LocalizationManager.GetTranslation ("BATTLE_BATTLE", true, 0, true, false, null, null);
			}
		}

		public static string BATTLE_CURRENT_WIN_STREAK
		{
			get
			{
				return LocalizationManager.GetTranslation ("BATTLE_CURRENT_WIN_STREAK", true, 0, true, false, null, null);
			}
		}

		public static string BATTLE_DOMESTIC_RANKING
		{
			get
			{
				return LocalizationManager.GetTranslation ("BATTLE_DOMESTIC_RANKING", true, 0, true, false, null, null);
			}
		}

		/// <summary>
		/// The key literal is spelled exactly like the property name, so the stored term must use
		/// this same spelling for the lookup to find it.
		/// </summary>
		public static string BATTLE_QUEST_DECSRIPTION
		{
			get
			{
				return LocalizationManager.GetTranslation ("BATTLE_QUEST_DECSRIPTION", true, 0, true, false, null, null);
			}
		}

		public static string BATTLE_WIN_STREAK_BONUS
		{
			get
			{
				return LocalizationManager.GetTranslation ("BATTLE_WIN_STREAK_BONUS", true, 0, true, false, null, null);
			}
		}

		/// <summary>
		/// BATTLE_WORLD_RANKING and BATTLE_DOMESTIC_RANKING are independent lookups. One resolving
		/// while the other does not leaves them with mixed results, since neither getter checks or
		/// falls back on the other.
		/// </summary>
		public static string BATTLE_WORLD_RANKING
		{
			get
			{
				return LocalizationManager.GetTranslation ("BATTLE_WORLD_RANKING", true, 0, true, false, null, null);
			}
		}

		/// <summary>
		/// BIG_DADDY_DESC and BIG_DADDY_NAME, and the BIG_MOM pair after them, follow the DESC then
		/// NAME pattern. Each of the four is a distinct key, looked up on its own each time it is
		/// read.
		/// </summary>
		public static string BIG_DADDY_DESC
		{
			get
			{
				return LocalizationManager.GetTranslation ("BIG_DADDY_DESC", true, 0, true, false, null, null);
			}
		}

		public static string BIG_DADDY_NAME
		{
			get
			{
				return LocalizationManager.GetTranslation ("BIG_DADDY_NAME", true, 0, true, false, null, null);
			}
		}

		public static string BIG_MOM_DESC
		{
			get
			{
				return LocalizationManager.GetTranslation ("BIG_MOM_DESC", true, 0, true, false, null, null);
			}
		}

		public static string BIG_MOM_NAME
		{
			get
			{
				return LocalizationManager.GetTranslation ("BIG_MOM_NAME", true, 0, true, false, null, null);
			}
		}

		public static string BOX_OF_CRYPTOS_NAME
		{
			get
			{
				return LocalizationManager.GetTranslation ("BOX_OF_CRYPTOS_NAME", true, 0, true, false, null, null);
			}
		}

		public static string BPASS_SEASON_END
		{
			get
			{
				return LocalizationManager.GetTranslation ("BPASS_SEASON_END", true, 0, true, false, null, null);
			}
		}

		public static string BPASS_WEEKLY
		{
			get
			{
				return LocalizationManager.GetTranslation ("BPASS_WEEKLY", true, 0, true, false, null, null);
			}
		}

		/// <summary>
		/// The BRONZE item getters cover eleven item kinds (amulet through scepter), each with a
		/// DESC and a NAME key. The CRYSTAL group further down repeats these same kinds, so text
		/// for one kind is spread over four getters across the two groups.
		/// </summary>
		public static string BRONZE_AMULET_DESC
		{
			get
			{
				return LocalizationManager.GetTranslation ("BRONZE_AMULET_DESC", true, 0, true, false, null, null);
			}
		}

		public static string BRONZE_AMULET_NAME
		{
			get
			{
				return LocalizationManager.GetTranslation ("BRONZE_AMULET_NAME", true, 0, true, false, null, null);
			}
		}

		public static string BRONZE_ARMOR_DESC
		{
			get
			{
				return LocalizationManager.GetTranslation ("BRONZE_ARMOR_DESC", true, 0, true, false, null, null);
			}
		}

		public static string BRONZE_ARMOR_NAME
		{
			get
			{
				return LocalizationManager.GetTranslation ("BRONZE_ARMOR_NAME", true, 0, true, false, null, null);
			}
		}

		public static string BRONZE_AXE_DESC
		{
			get
			{
				return LocalizationManager.GetTranslation ("BRONZE_AXE_DESC", true, 0, true, false, null, null);
			}
		}

		public static string BRONZE_AXE_NAME
		{
			get
			{
				return LocalizationManager.GetTranslation ("BRONZE_AXE_NAME", true, 0, true, false, null, null);
			}
		}

		public static string BRONZE_BOOTS_DESC
		{
			get
			{
				return LocalizationManager.GetTranslation ("BRONZE_BOOTS_DESC", true, 0, true, false, null, null);
			}
		}

		public static string BRONZE_BOOTS_NAME
		{
			get
			{
				return LocalizationManager.GetTranslation ("BRONZE_BOOTS_NAME", true, 0, true, false, null, null);
			}
		}

		public static string BRONZE_CROSSBOW_DESC
		{
			get
			{
				return LocalizationManager.GetTranslation ("BRONZE_CROSSBOW_DESC", true, 0, true, false, null, null);
			}
		}

		public static string BRONZE_CROSSBOW_NAME
		{
			get
			{
				return LocalizationManager.GetTranslation ("BRONZE_CROSSBOW_NAME", true, 0, true, false, null, null);
			}
		}

		public static string BRONZE_FIST_DESC
		{
			get
			{
				return LocalizationManager.GetTranslation ("BRONZE_FIST_DESC", true, 0, true, false, null, null);
			}
		}

		public static string BRONZE_FIST_NAME
		{
			get
			{
				return LocalizationManager.GetTranslation ("BRONZE_FIST_NAME", true, 0, true, false, null, null);
			}
		}

		public static string BRONZE_GLOVES_DESC
		{
			get
			{
				return LocalizationManager.GetTranslation ("BRONZE_GLOVES_DESC", true, 0, true, false, null, null);
			}
		}

		public static string BRONZE_GLOVES_NAME
		{
			get
			{
				return LocalizationManager.GetTranslation ("BRONZE_GLOVES_NAME", true, 0, true, false, null, null);
			}
		}

		public static string BRONZE_GREATSWORD_DESC
		{
			get
			{
				return LocalizationManager.GetTranslation ("BRONZE_GREATSWORD_DESC", true, 0, true, false, null, null);
			}
		}

		public static string BRONZE_GREATSWORD_NAME
		{
			get
			{
				return LocalizationManager.GetTranslation ("BRONZE_GREATSWORD_NAME", true, 0, true, false, null, null);
			}
		}

		public static string BRONZE_HELMET_DESC
		{
			get
			{
				return LocalizationManager.GetTranslation ("BRONZE_HELMET_DESC", true, 0, true, false, null, null);
			}
		}

		public static string BRONZE_HELMET_NAME
		{
			get
			{
				return LocalizationManager.GetTranslation ("BRONZE_HELMET_NAME", true, 0, true, false, null, null);
			}
		}

		/// <summary>
		/// BRONZE_III_NAME comes before BRONZE_II_NAME and BRONZE_I_NAME because of ordinal
		/// comparison. After the shared BRONZE_II, the next character is I (73) in one name and _
		/// (95) in the other, so III sorts first. Each tier name is a complete term of its own; the
		/// code never joins BRONZE_NAME with a numeral.
		/// </summary>
		public static string BRONZE_III_NAME
		{
			get
			{
				return LocalizationManager.GetTranslation ("BRONZE_III_NAME", true, 0, true, false, null, null);
			}
		}

		public static string BRONZE_II_NAME
		{
			get
			{
				return LocalizationManager.GetTranslation ("BRONZE_II_NAME", true, 0, true, false, null, null);
			}
		}

		public static string BRONZE_I_NAME
		{
			get
			{
				return LocalizationManager.GetTranslation ("BRONZE_I_NAME", true, 0, true, false, null, null);
			}
		}

		/// <summary>
		/// BRONZE_NAME sits after the three tier names and before BRONZE_RIFLE_DESC for the same
		/// ordinal reason: _ (95) after BRONZE ranks below any letter. It is still looked up
		/// independently of the tier names.
		/// </summary>
		public static string BRONZE_NAME
		{
			get
			{
				return LocalizationManager.GetTranslation ("BRONZE_NAME", true, 0, true, false, null, null);
			}
		}

		public static string BRONZE_RIFLE_DESC
		{
			get
			{
				return LocalizationManager.GetTranslation ("BRONZE_RIFLE_DESC", true, 0, true, false, null, null);
			}
		}

		public static string BRONZE_RIFLE_NAME
		{
			get
			{
				return LocalizationManager.GetTranslation ("BRONZE_RIFLE_NAME", true, 0, true, false, null, null);
			}
		}

		public static string BRONZE_SCEPTER_DESC
		{
			get
			{
				return LocalizationManager.GetTranslation ("BRONZE_SCEPTER_DESC", true, 0, true, false, null, null);
			}
		}

		public static string BRONZE_SCEPTER_NAME
		{
			get
			{
				return LocalizationManager.GetTranslation ("BRONZE_SCEPTER_NAME", true, 0, true, false, null, null);
			}
		}

		/// <summary>
		/// Single NAME terms such as BUCKET_OF_GOLD_NAME go through the same call as the paired
		/// ones. Having no DESC getter next to it changes nothing about how this lookup works.
		/// </summary>
		public static string BUCKET_OF_GOLD_NAME
		{
			get
			{
				return LocalizationManager.GetTranslation ("BUCKET_OF_GOLD_NAME", true, 0, true, false, null, null);
			}
		}

		public static string CHAIN_FROST_DESC
		{
			get
			{
				return LocalizationManager.GetTranslation ("CHAIN_FROST_DESC", true, 0, true, false, null, null);
			}
		}

		public static string CHAIN_FROST_NAME
		{
			get
			{
				return LocalizationManager.GetTranslation ("CHAIN_FROST_NAME", true, 0, true, false, null, null);
			}
		}

		/// <summary>
		/// The CHALLENGER group and the CHAMPION group after it repeat the bronze tier pattern:
		/// three numbered NAME terms in the order III, II, I, then a base NAME. Each is a separate
		/// lookup with its own key.
		/// </summary>
		public static string CHALLENGER_III_NAME
		{
			get
			{
				return LocalizationManager.GetTranslation ("CHALLENGER_III_NAME", true, 0, true, false, null, null);
			}
		}

		public static string CHALLENGER_II_NAME
		{
			get
			{
				return LocalizationManager.GetTranslation ("CHALLENGER_II_NAME", true, 0, true, false, null, null);
			}
		}

		public static string CHALLENGER_I_NAME
		{
			get
			{
				return LocalizationManager.GetTranslation ("CHALLENGER_I_NAME", true, 0, true, false, null, null);
			}
		}

		public static string CHALLENGER_NAME
		{
			get
			{
				return LocalizationManager.GetTranslation ("CHALLENGER_NAME", true, 0, true, false, null, null);
			}
		}

		public static string CHAMPION_III_NAME
		{
			get
			{
				return LocalizationManager.GetTranslation ("CHAMPION_III_NAME", true, 0, true, false, null, null);
			}
		}

		public static string CHAMPION_II_NAME
		{
			get
			{
				return LocalizationManager.GetTranslation ("CHAMPION_II_NAME", true, 0, true, false, null, null);
			}
		}

		public static string CHAMPION_I_NAME
		{
			get
			{
				return LocalizationManager.GetTranslation ("CHAMPION_I_NAME", true, 0, true, false, null, null);
			}
		}

		public static string CHAMPION_NAME
		{
			get
			{
				return LocalizationManager.GetTranslation ("CHAMPION_NAME", true, 0, true, false, null, null);
			}
		}

		public static string CHARGE_AND_RUSH_DESC
		{
			get
			{
				return LocalizationManager.GetTranslation ("CHARGE_AND_RUSH_DESC", true, 0, true, false, null, null);
			}
		}

		public static string CHARGE_AND_RUSH_NAME
		{
			get
			{
				return LocalizationManager.GetTranslation ("CHARGE_AND_RUSH_NAME", true, 0, true, false, null, null);
			}
		}

		/// <summary>
		/// The CHAT_ getters, like all others here, return plain text for their key. Counts, names
		/// or times that go with these messages are not passed into the call, so any such
		/// composition is left to the caller.
		/// </summary>
		public static string CHAT_CARD_RECEIVED
		{
			get
			{
				return LocalizationManager.GetTranslation ("CHAT_CARD_RECEIVED", true, 0, true, false, null, null);
			}
		}

		public static string CHAT_DAILY_DONATION
		{
			get
			{
				return LocalizationManager.GetTranslation ("CHAT_DAILY_DONATION", true, 0, true, false, null, null);
			}
		}

		public static string CHAT_DONATE
		{
			get
			{
				return LocalizationManager.GetTranslation ("CHAT_DONATE", true, 0, true, false, null, null);
			}
		}

		public static string CHAT_JOIN_CLAN
		{
			get
			{
				return LocalizationManager.GetTranslation ("CHAT_JOIN_CLAN", true, 0, true, false, null, null);
			}
		}

		public static string CHAT_REPORT
		{
			get
			{
				return LocalizationManager.GetTranslation ("CHAT_REPORT", true, 0, true, false, null, null);
			}
		}

		public static string CHAT_REQUEST_ABILITY
		{
			get
			{
				return LocalizationManager.GetTranslation ("CHAT_REQUEST_ABILITY", true, 0, true, false, null, null);
			}
		}

		public static string CHAT_RESET_IN
		{
			get
			{
				return LocalizationManager.GetTranslation ("CHAT_RESET_IN", true, 0, true, false, null, null);
			}
		}

		public static string CHAT_VALUE_DONATED
		{
			get
			{
				return LocalizationManager.GetTranslation ("CHAT_VALUE_DONATED", true, 0, true, false, null, null);
			}
		}

		public static string CHAT_WATCH
		{
			get
			{
				return LocalizationManager.GetTranslation ("CHAT_WATCH", true, 0, true, false, null, null);
			}
		}

		public static string CHAT_YOU_HAVE
		{
			get
			{
				return LocalizationManager.GetTranslation ("CHAT_YOU_HAVE", true, 0, true, false, null, null);
			}
		}

		/// <summary>
		/// CHEST_SPEED_UP_DESC, CHEST_SPEED_UP_DESC_ITEM and CHEST_SPEED_UP_NAME appear in that
		/// order because ordinal order puts a prefix before the longer string that extends it.
		/// DESC_ITEM is a separate key, not a suffix added to the DESC text.
		/// </summary>
		public static string CHEST_SPEED_UP_DESC
		{
			get
			{
				return LocalizationManager.GetTranslation ("CHEST_SPEED_UP_DESC", true, 0, true, false, null, null);
			}
		}

		public static string CHEST_SPEED_UP_DESC_ITEM
		{
			get
			{
				return LocalizationManager.GetTranslation ("CHEST_SPEED_UP_DESC_ITEM", true, 0, true, false, null, null);
			}
		}

		public static string CHEST_SPEED_UP_NAME
		{
			get
			{
				return LocalizationManager.GetTranslation ("CHEST_SPEED_UP_NAME", true, 0, true, false, null, null);
			}
		}

		/// <summary>
		/// CLAN_BADGE comes before CLAN_BAD_TITLE because, at the first differing position, G (71)
		/// ranks below _ (95). The order is only about layout; lookups do not depend on it.
		/// </summary>
		public static string CLAN_BADGE
		{
			get
			{
				return LocalizationManager.GetTranslation ("CLAN_BADGE", true, 0, true, false, null, null);
			}
		}

		public static string CLAN_BAD_TITLE
		{
			get
			{
				return LocalizationManager.GetTranslation ("CLAN_BAD_TITLE", true, 0, true, false, null, null);
			}
		}

		public static string CLAN_BROWSE
		{
			get
			{
				return LocalizationManager.GetTranslation ("CLAN_BROWSE", true, 0, true, false, null, null);
			}
		}

		public static string CLAN_CHANGE_CLAN_SETTINGS
		{
			get
			{
				return LocalizationManager.GetTranslation ("CLAN_CHANGE_CLAN_SETTINGS", true, 0, true, false, null, null);
			}
		}

		public static string CLAN_CHOOSE_A_BADGE
		{
			get
			{
				return LocalizationManager.GetTranslation ("CLAN_CHOOSE_A_BADGE", true, 0, true, false, null, null);
			}
		}

		public static string CLAN_CHOOSE_CARD_REQUEST
		{
			get
			{
				return LocalizationManager.GetTranslation ("CLAN_CHOOSE_CARD_REQUEST", true, 0, true, false, null, null);
			}
		}

		public static string CLAN_CHOOSE_YOUR_COUNTRY
		{
			get
			{
				return LocalizationManager.GetTranslation ("CLAN_CHOOSE_YOUR_COUNTRY", true, 0, true, false, null, null);
			}
		}

		/// <summary>
		/// Names such as CLAN_CLAN and CLAN_CLAN_INFO repeat a word because the property name
		/// mirrors the key exactly, and the key carries that repetition.
		/// </summary>
		public static string CLAN_CLAN
		{
			get
			{
				return LocalizationManager.GetTranslation ("CLAN_CLAN", true, 0, true, false, null, null);
			}
		}

		public static string CLAN_CLAN_INFO
		{
			get
			{
				return LocalizationManager.GetTranslation ("CLAN_CLAN_INFO", true, 0, true, false, null, null);
			}
		}

		public static string CLAN_CLAN_MESSAGE
		{
			get
			{
				return LocalizationManager.GetTranslation ("CLAN_CLAN_MESSAGE", true, 0, true, false, null, null);
			}
		}

		public static string CLAN_CLAN_NAME
		{
			get
			{
				return LocalizationManager.GetTranslation ("CLAN_CLAN_NAME", true, 0, true, false, null, null);
			}
		}

		public static string CLAN_CLAN_TYPE
		{
			get
			{
				return LocalizationManager.GetTranslation ("CLAN_CLAN_TYPE", true, 0, true, false, null, null);
			}
		}

		public static string CLAN_CREATE_CLAN
		{
			get
			{
				return LocalizationManager.GetTranslation ("CLAN_CREATE_CLAN", true, 0, true, false, null, null);
			}
		}

		/// <summary>
		/// CLAN_DEMOTED_BY comes before CLAN_DEMOTE_TO_ELDER because D (68) ranks below _ (95). The
		/// same rule puts CLAN_PROMOTED_BY ahead of CLAN_PROMOTE_CONFIRM further down.
		/// </summary>
		public static string CLAN_DEMOTED_BY
		{
			get
			{
				return LocalizationManager.GetTranslation ("CLAN_DEMOTED_BY", true, 0, true, false, null, null);
			}
		}

		public static string CLAN_DEMOTE_TO_ELDER
		{
			get
			{
				return LocalizationManager.GetTranslation ("CLAN_DEMOTE_TO_ELDER", true, 0, true, false, null, null);
			}
		}

		public static string CLAN_DEMOTE_TO_MEMBER
		{
			get
			{
				return LocalizationManager.GetTranslation ("CLAN_DEMOTE_TO_MEMBER", true, 0, true, false, null, null);
			}
		}

		public static string CLAN_DESC_DESC
		{
			get
			{
				return LocalizationManager.GetTranslation ("CLAN_DESC_DESC", true, 0, true, false, null, null);
			}
		}

		/// <summary>
		/// The CLAN_DONATE_ getters each return a fixed term. Limits, counts or cooldown lengths
		/// are not inserted here, so callers combine those values with the returned string
		/// themselves.
		/// </summary>
		public static string CLAN_DONATE_LIMIT_REACHED
		{
			get
			{
				return LocalizationManager.GetTranslation ("CLAN_DONATE_LIMIT_REACHED", true, 0, true, false, null, null);
			}
		}

		public static string CLAN_DONATE_NOT_ENOUGH_CARDS
		{
			get
			{
				return LocalizationManager.GetTranslation ("CLAN_DONATE_NOT_ENOUGH_CARDS", true, 0, true, false, null, null);
			}
		}

		public static string CLAN_DONATE_PER_REQUEST
		{
			get
			{
				return LocalizationManager.GetTranslation ("CLAN_DONATE_PER_REQUEST", true, 0, true, false, null, null);
			}
		}

		public static string CLAN_DONATE_REQUEST_COOLDOWN
		{
			get
			{
				return LocalizationManager.GetTranslation ("CLAN_DONATE_REQUEST_COOLDOWN", true, 0, true, false, null, null);
			}
		}

		public static string CLAN_DONATE_SELF
		{
			get
			{
				return LocalizationManager.GetTranslation ("CLAN_DONATE_SELF", true, 0, true, false, null, null);
			}
		}

		public static string CLAN_DONATION
		{
			get
			{
				return LocalizationManager.GetTranslation ("CLAN_DONATION", true, 0, true, false, null, null);
			}
		}

		public static string CLAN_FILTER
		{
			get
			{
				return LocalizationManager.GetTranslation ("CLAN_FILTER", true, 0, true, false, null, null);
			}
		}

		public static string CLAN_INVITATION
		{
			get
			{
				return LocalizationManager.GetTranslation ("CLAN_INVITATION", true, 0, true, false, null, null);
			}
		}

		public static string CLAN_INVITE_ONLY
		{
			get
			{
				return LocalizationManager.GetTranslation ("CLAN_INVITE_ONLY", true, 0, true, false, null, null);
			}
		}

		public static string CLAN_JOIN
		{
			get
			{
				return LocalizationManager.GetTranslation ("CLAN_JOIN", true, 0, true, false, null, null);
			}
		}

		public static string CLAN_KICK
		{
			get
			{
				return LocalizationManager.GetTranslation ("CLAN_KICK", true, 0, true, false, null, null);
			}
		}

		/// <summary>
		/// To the code, CLAN_KICK, CLAN_KICK_BY, CLAN_KICK_CONFIRM and CLAN_KICK_NOTICE are four
		/// unrelated lookups. If one term is absent from the data, only its own getter is affected.
		/// </summary>
		public static string CLAN_KICK_BY
		{
			get
			{
				return LocalizationManager.GetTranslation ("CLAN_KICK_BY", true, 0, true, false, null, null);
			}
		}

		public static string CLAN_KICK_CONFIRM
		{
			get
			{
				return LocalizationManager.GetTranslation ("CLAN_KICK_CONFIRM", true, 0, true, false, null, null);
			}
		}

		public static string CLAN_KICK_NOTICE
		{
			get
			{
				return LocalizationManager.GetTranslation ("CLAN_KICK_NOTICE", true, 0, true, false, null, null);
			}
		}

		public static string CLAN_LEADER
		{
			get
			{
				return LocalizationManager.GetTranslation ("CLAN_LEADER", true, 0, true, false, null, null);
			}
		}

		public static string CLAN_LEAVE
		{
			get
			{
				return LocalizationManager.GetTranslation ("CLAN_LEAVE", true, 0, true, false, null, null);
			}
		}

		public static string CLAN_MEMBER
		{
			get
			{
				return LocalizationManager.GetTranslation ("CLAN_MEMBER", true, 0, true, false, null, null);
			}
		}

		/// <summary>
		/// The literal matches the property name letter for letter. Any spelling change has to be
		/// made in the literal and the stored term together, or the lookup will miss.
		/// </summary>
		public static string CLAN_MINIUM_TROPHY_REQUIREMENT
		{
			get
			{
				return LocalizationManager.GetTranslation ("CLAN_MINIUM_TROPHY_REQUIREMENT", true, 0, true, false, null, null);
			}
		}

		public static string CLAN_MY_CLAN
		{
			get
			{
				return LocalizationManager.GetTranslation ("CLAN_MY_CLAN", true, 0, true, false, null, null);
			}
		}

		public static string CLAN_NO_CLAN
		{
			get
			{
				return LocalizationManager.GetTranslation ("CLAN_NO_CLAN", true, 0, true, false, null, null);
			}
		}

		public static string CLAN_PASSIVE
		{
			get
			{
				return LocalizationManager.GetTranslation ("CLAN_PASSIVE", true, 0, true, false, null, null);
			}
		}

		/// <summary>
		/// No member or role name is joined into this text here; the getter returns the term as the
		/// lookup gives it, and the caller works on that string.
		/// </summary>
		public static string CLAN_PROMOTED_BY
		{
			get
			{
				return LocalizationManager.GetTranslation ("CLAN_PROMOTED_BY", true, 0, true, false, null, null);
			}
		}

		public static string CLAN_PROMOTE_CONFIRM
		{
			get
			{
				return LocalizationManager.GetTranslation ("CLAN_PROMOTE_CONFIRM", true, 0, true, false, null, null);
			}
		}

		public static string CLAN_PROMOTE_TO_CO_LEADER
		{
			get
			{
				return LocalizationManager.GetTranslation ("CLAN_PROMOTE_TO_CO_LEADER", true, 0, true, false, null, null);
			}
		}

		public static string CLAN_PROMOTE_TO_ELDER
		{
			get
			{
				return LocalizationManager.GetTranslation ("CLAN_PROMOTE_TO_ELDER", true, 0, true, false, null, null);
			}
		}

		public static string CLAN_PROMOTE_TO_LEADER
		{
			get
			{
				return LocalizationManager.GetTranslation ("CLAN_PROMOTE_TO_LEADER", true, 0, true, false, null, null);
			}
		}

		public static string CLAN_REQUEST_CAPACITY
		{
			get
			{
				return LocalizationManager.GetTranslation ("CLAN_REQUEST_CAPACITY", true, 0, true, false, null, null);
			}
		}

		public static string CLAN_REQUEST_CARD
		{
			get
			{
				return LocalizationManager.GetTranslation ("CLAN_REQUEST_CARD", true, 0, true, false, null, null);
			}
		}

		public static string CLAN_TITLE_DESC
		{
			get
			{
				return LocalizationManager.GetTranslation ("CLAN_TITLE_DESC", true, 0, true, false, null, null);
			}
		}

		public static string COUP_DE_GRACE_DESC
		{
			get
			{
				return LocalizationManager.GetTranslation ("COUP_DE_GRACE_DESC", true, 0, true, false, null, null);
			}
		}

		public static string COUP_DE_GRACE_NAME
		{
			get
			{
				return LocalizationManager.GetTranslation ("COUP_DE_GRACE_NAME", true, 0, true, false, null, null);
			}
		}

		public static string CRATE_OF_CRYPTOS_NAME
		{
			get
			{
				return LocalizationManager.GetTranslation ("CRATE_OF_CRYPTOS_NAME", true, 0, true, false, null, null);
			}
		}

		/// <summary>
		/// The CRYSTAL item getters match the BRONZE ones kind for kind, with DESC before NAME in
		/// each pair. CRYSTAL_CHEST_NAME, further down, is the one entry in this group with no
		/// BRONZE counterpart among the getters here and no DESC partner.
		/// </summary>
		public static string CRYSTAL_AMULET_DESC
		{
			get
			{
				return LocalizationManager.GetTranslation ("CRYSTAL_AMULET_DESC", true, 0, true, false, null, null);
			}
		}

		public static string CRYSTAL_AMULET_NAME
		{
			get
			{
				return LocalizationManager.GetTranslation ("CRYSTAL_AMULET_NAME", true, 0, true, false, null, null);
			}
		}

		public static string CRYSTAL_ARMOR_DESC
		{
			get
			{
				return LocalizationManager.GetTranslation ("CRYSTAL_ARMOR_DESC", true, 0, true, false, null, null);
			}
		}

		public static string CRYSTAL_ARMOR_NAME
		{
			get
			{
				return LocalizationManager.GetTranslation ("CRYSTAL_ARMOR_NAME", true, 0, true, false, null, null);
			}
		}

		public static string CRYSTAL_AXE_DESC
		{
			get
			{
				return LocalizationManager.GetTranslation ("CRYSTAL_AXE_DESC", true, 0, true, false, null, null);
			}
		}

		public static string CRYSTAL_AXE_NAME
		{
			get
			{
				return LocalizationManager.GetTranslation ("CRYSTAL_AXE_NAME", true, 0, true, false, null, null);
			}
		}

		public static string CRYSTAL_BOOTS_DESC
		{
			get
			{
				return LocalizationManager.GetTranslation ("CRYSTAL_BOOTS_DESC", true, 0, true, false, null, null);
			}
		}

		public static string CRYSTAL_BOOTS_NAME
		{
			get
			{
				return LocalizationManager.GetTranslation ("CRYSTAL_BOOTS_NAME", true, 0, true, false, null, null);
			}
		}

		/// <summary>
		/// CRYSTAL_CHEST_NAME sorts between BOOTS and CROSSBOW because CH comes before CR in
		/// ordinal order. Its position does not tie it to the item pairs around it.
		/// </summary>
		public static string CRYSTAL_CHEST_NAME
		{
			get
			{
				return LocalizationManager.GetTranslation ("CRYSTAL_CHEST_NAME", true, 0, true, false, null, null);
			}
		}

		public static string CRYSTAL_CROSSBOW_DESC
		{
			get
			{
				return LocalizationManager.GetTranslation ("CRYSTAL_CROSSBOW_DESC", true, 0, true, false, null, null);
			}
		}

		public static string CRYSTAL_CROSSBOW_NAME
		{
			get
			{
				return LocalizationManager.GetTranslation ("CRYSTAL_CROSSBOW_NAME", true, 0, true, false, null, null);
			}
		}

		public static string CRYSTAL_FIST_DESC
		{
			get
			{
				return LocalizationManager.GetTranslation ("CRYSTAL_FIST_DESC", true, 0, true, false, null, null);
			}
		}

		public static string CRYSTAL_FIST_NAME
		{
			get
			{
				return LocalizationManager.GetTranslation ("CRYSTAL_FIST_NAME", true, 0, true, false, null, null);
			}
		}

		public static string CRYSTAL_GLOVES_DESC
		{
			get
			{
				return LocalizationManager.GetTranslation ("CRYSTAL_GLOVES_DESC", true, 0, true, false, null, null);
			}
		}

		public static string CRYSTAL_GLOVES_NAME
		{
			get
			{
				return LocalizationManager.GetTranslation ("CRYSTAL_GLOVES_NAME", true, 0, true, false, null, null);
			}
		}

		public static string CRYSTAL_GREATSWORD_DESC
		{
			get
			{
				return LocalizationManager.GetTranslation ("CRYSTAL_GREATSWORD_DESC", true, 0, true, false, null, null);
			}
		}

		public static string CRYSTAL_GREATSWORD_NAME
		{
			get
			{
				return LocalizationManager.GetTranslation ("CRYSTAL_GREATSWORD_NAME", true, 0, true, false, null, null);
			}
		}

		public static string CRYSTAL_HELMET_DESC
		{
			get
			{
				return LocalizationManager.GetTranslation ("CRYSTAL_HELMET_DESC", true, 0, true, false, null, null);
			}
		}

		public static string CRYSTAL_HELMET_NAME
		{
			get
			{
				return LocalizationManager.GetTranslation ("CRYSTAL_HELMET_NAME", true, 0, true, false, null, null);
			}
		}

		public static string CRYSTAL_RIFLE_DESC
		{
			get
			{
				return LocalizationManager.GetTranslation ("CRYSTAL_RIFLE_DESC", true, 0, true, false, null, null);
			}
		}

		public static string CRYSTAL_RIFLE_NAME
		{
			get
			{
				return LocalizationManager.GetTranslation ("CRYSTAL_RIFLE_NAME", true, 0, true, false, null, null);
			}
		}

		public static string CRYSTAL_SCEPTER_DESC
		{
			get
			{
				return LocalizationManager.GetTranslation ("CRYSTAL_SCEPTER_DESC", true, 0, true, false, null, null);
			}
		}

		public static string CRYSTAL_SCEPTER_NAME
		{
			get
			{
				return LocalizationManager.GetTranslation ("CRYSTAL_SCEPTER_NAME", true, 0, true, false, null, null);
			}
		}

		/// <summary>
		/// The D10 to D14 quest getters sort as D10, D11, D12, D13, D14 because the second digit
		/// increases in step. Under the same ordinal rule, a D9 key would sort after all of them,
		/// since 9 (57) ranks above 1 (49).
		/// </summary>
		public static string D10_QUEST_DESC
		{
			get
			{
				return LocalizationManager.GetTranslation ("D10_QUEST_DESC", true, 0, true, false, null, null);
			}
		}

		public static string D10_QUEST_NAME
		{
			get
			{
				return LocalizationManager.GetTranslation ("D10_QUEST_NAME", true, 0, true, false, null, null);
			}
		}

		public static string D11_QUEST_DESC
		{
			get
			{
				return LocalizationManager.GetTranslation ("D11_QUEST_DESC", true, 0, true, false, null, null);
			}
		}

		public static string D11_QUEST_NAME
		{
			get
			{
				return LocalizationManager.GetTranslation ("D11_QUEST_NAME", true, 0, true, false, null, null);
			}
		}

		public static string D12_QUEST_DESC
		{
			get
			{
				return LocalizationManager.GetTranslation ("D12_QUEST_DESC", true, 0, true, false, null, null);
			}
		}

		public static string D12_QUEST_NAME
		{
			get
			{
				return LocalizationManager.GetTranslation ("D12_QUEST_NAME", true, 0, true, false, null, null);
			}
		}

		public static string D13_QUEST_DESC
		{
			get
			{
				return LocalizationManager.GetTranslation ("D13_QUEST_DESC", true, 0, true, false, null, null);
			}
		}

		public static string D13_QUEST_NAME
		{
			get
			{
				return LocalizationManager.GetTranslation ("D13_QUEST_NAME", true, 0, true, false, null, null);
			}
		}

		/// <summary>
		/// As with every getter above, this one passes only its key and the fixed arguments, so
		/// reading it twice performs two separate lookups.
		/// </summary>
		public static string D14_QUEST_DESC
		{
			get
			{
				// Returns whatever the lookup yields for D14_QUEST_DESC, with no fallback or
				// change applied.
				return LocalizationManager.GetTranslation ("D14_QUEST_DESC", true, 0, true, false, null, null);
			}
		}
	}
}
