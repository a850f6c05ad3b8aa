/*
 * Exposes localized UI, item, quest and shop strings as static read-only properties. Each property
 * passes a fixed term key to LocalizationManager.GetTranslation and returns whatever that call
 * produces. Nothing is stored here: every read performs a fresh lookup, so a caller that keeps the
 * returned string holds the text from the moment it read it. Top-level properties use their own
 * name as the key, while the nested class adds a category path to its keys. Members are kept in
 * ordinal string order of their keys, which is why numbered names do not appear in numeric order.
 */
namespace I2.Loc;

public static partial class ScriptLocalization
{
	/// <summary>
	/// Every property in this file follows the same pattern. The key literal is spelled exactly
	/// like the property (here "UI_UNLOCK_TOURNAMENT"), and the trailing positional arguments true,
	/// 0, true, false are identical everywhere. If the property is renamed without the literal, or
	/// the other way round, it still compiles but looks up a different term, so keep both in step.
	/// If the trailing arguments ever need to change, change them in every member, or lookups will
	/// behave differently from one property to the next.
	/// </summary>
	public static string UI_UNLOCK_TOURNAMENT => LocalizationManager.GetTranslation("UI_UNLOCK_TOURNAMENT", true, 0, true, false);

	/// <summary>
	/// UI_UNNAME sits before UI_UNNAMED_FIGHTER because, in ordinal order, a string that is a
	/// prefix of another sorts first. These are two independent terms, not one text with a suffix
	/// appended.
	/// </summary>
	public static string UI_UNNAME => LocalizationManager.GetTranslation("UI_UNNAME", true, 0, true, false);

	public static string UI_UNNAMED_FIGHTER => LocalizationManager.GetTranslation("UI_UNNAMED_FIGHTER", true, 0, true, false);

	/// <summary>
	/// This term is separate from UNRANKED_NAME further down. The two keys resolve independently,
	/// so changing the translation of one leaves the other untouched.
	/// </summary>
	public static string UI_UNRANKED => LocalizationManager.GetTranslation("UI_UNRANKED", true, 0, true, false);

	public static string UI_UPDATE => LocalizationManager.GetTranslation("UI_UPDATE", true, 0, true, false);

	public static string UI_UPDATE_LEADERBOARD_TEXT => LocalizationManager.GetTranslation("UI_UPDATE_LEADERBOARD_TEXT", true, 0, true, false);

	/// <summary>
	/// The UI_UPGRADE family starts with the bare key, because it is a prefix of all the others.
	/// The rest follow by the character after the shared "UI_UPGRADE_": 'A', 'E', 'F', 'I', 'L',
	/// 'N', 'O'.
	/// </summary>
	public static string UI_UPGRADE => LocalizationManager.GetTranslation("UI_UPGRADE", true, 0, true, false);

	public static string UI_UPGRADE_AVAILABLE => LocalizationManager.GetTranslation("UI_UPGRADE_AVAILABLE", true, 0, true, false);

	public static string UI_UPGRADE_EXCEED_EXP => LocalizationManager.GetTranslation("UI_UPGRADE_EXCEED_EXP", true, 0, true, false);

	public static string UI_UPGRADE_FIGHTER => LocalizationManager.GetTranslation("UI_UPGRADE_FIGHTER", true, 0, true, false);

	public static string UI_UPGRADE_ITEM_NOT_SELECT => LocalizationManager.GetTranslation("UI_UPGRADE_ITEM_NOT_SELECT", true, 0, true, false);

	public static string UI_UPGRADE_LEVEL => LocalizationManager.GetTranslation("UI_UPGRADE_LEVEL", true, 0, true, false);

	public static string UI_UPGRADE_NO_SUBSTATS => LocalizationManager.GetTranslation("UI_UPGRADE_NO_SUBSTATS", true, 0, true, false);

	public static string UI_UPGRADE_OVER_WEIGHT => LocalizationManager.GetTranslation("UI_UPGRADE_OVER_WEIGHT", true, 0, true, false);

	public static string UI_USE => LocalizationManager.GetTranslation("UI_USE", true, 0, true, false);

	public static string UI_USER_INFO => LocalizationManager.GetTranslation("UI_USER_INFO", true, 0, true, false);

	public static string UI_VERSION => LocalizationManager.GetTranslation("UI_VERSION", true, 0, true, false);

	public static string UI_VICTORY => LocalizationManager.GetTranslation("UI_VICTORY", true, 0, true, false);

	public static string UI_VIETNAMESE => LocalizationManager.GetTranslation("UI_VIETNAMESE", true, 0, true, false);

	public static string UI_VIEW_PROFILE => LocalizationManager.GetTranslation("UI_VIEW_PROFILE", true, 0, true, false);

	public static string UI_WAIT => LocalizationManager.GetTranslation("UI_WAIT", true, 0, true, false);

	public static string UI_WARNING => LocalizationManager.GetTranslation("UI_WARNING", true, 0, true, false);

	public static string UI_WARNING_SWAP_FIGHTER => LocalizationManager.GetTranslation("UI_WARNING_SWAP_FIGHTER", true, 0, true, false);

	public static string UI_WARNING_SWAP_NULL_FIGHTER => LocalizationManager.GetTranslation("UI_WARNING_SWAP_NULL_FIGHTER", true, 0, true, false);

	public static string UI_WEAPON => LocalizationManager.GetTranslation("UI_WEAPON", true, 0, true, false);

	/// <summary>
	/// Weapon type terms run without a gap from 0 to 8, nine properties in all. The digit is only
	/// part of the key text; there is no array or indexer here, so a new type number needs its own
	/// property and a matching term.
	/// </summary>
	public static string UI_WEAPON_TYPE_0 => LocalizationManager.GetTranslation("UI_WEAPON_TYPE_0", true, 0, true, false);

	public static string UI_WEAPON_TYPE_1 => LocalizationManager.GetTranslation("UI_WEAPON_TYPE_1", true, 0, true, false);

	public static string UI_WEAPON_TYPE_2 => LocalizationManager.GetTranslation("UI_WEAPON_TYPE_2", true, 0, true, false);

	public static string UI_WEAPON_TYPE_3 => LocalizationManager.GetTranslation("UI_WEAPON_TYPE_3", true, 0, true, false);

	public static string UI_WEAPON_TYPE_4 => LocalizationManager.GetTranslation("UI_WEAPON_TYPE_4", true, 0, true, false);

	public static string UI_WEAPON_TYPE_5 => LocalizationManager.GetTranslation("UI_WEAPON_TYPE_5", true, 0, true, false);

	public static string UI_WEAPON_TYPE_6 => LocalizationManager.GetTranslation("UI_WEAPON_TYPE_6", true, 0, true, false);

	public static string UI_WEAPON_TYPE_7 => LocalizationManager.GetTranslation("UI_WEAPON_TYPE_7", true, 0, true, false);

	public static string UI_WEAPON_TYPE_8 => LocalizationManager.GetTranslation("UI_WEAPON_TYPE_8", true, 0, true, false);

	public static string UI_WEEKLY_LEAGUE_REWARD => LocalizationManager.GetTranslation("UI_WEEKLY_LEAGUE_REWARD", true, 0, true, false);

	/// <summary>
	/// The order is UI_WIN, UI_WINSTREAK, UI_WINSTREAK_REWARD, then UI_WIN_RATE. After the shared
	/// "UI_WIN", the next characters compare as 'S' (0x53) against '_' (0x5F), so both streak keys
	/// come before the rate key. Insert a new key by the same ordinal rule to keep the list easy to
	/// scan.
	/// </summary>
	public static string UI_WIN => LocalizationManager.GetTranslation("UI_WIN", true, 0, true, false);

	public static string UI_WINSTREAK => LocalizationManager.GetTranslation("UI_WINSTREAK", true, 0, true, false);

	public static string UI_WINSTREAK_REWARD => LocalizationManager.GetTranslation("UI_WINSTREAK_REWARD", true, 0, true, false);

	public static string UI_WIN_RATE => LocalizationManager.GetTranslation("UI_WIN_RATE", true, 0, true, false);

	public static string UI_YES => LocalizationManager.GetTranslation("UI_YES", true, 0, true, false);

	public static string UI_YOU_GOT => LocalizationManager.GetTranslation("UI_YOU_GOT", true, 0, true, false);

	/// <summary>
	/// ULTIMATE_CHEST_NAME comes before the ULTRON_BOY pair because the fourth character, 'I',
	/// sorts before 'R'.
	/// </summary>
	public static string ULTIMATE_CHEST_NAME => LocalizationManager.GetTranslation("ULTIMATE_CHEST_NAME", true, 0, true, false);

	public static string ULTRON_BOY_DESC => LocalizationManager.GetTranslation("ULTRON_BOY_DESC", true, 0, true, false);

	public static string ULTRON_BOY_NAME => LocalizationManager.GetTranslation("ULTRON_BOY_NAME", true, 0, true, false);

	public static string UNRANKED_NAME => LocalizationManager.GetTranslation("UNRANKED_NAME", true, 0, true, false);

	/// <summary>
	/// Three terms share the VICTORY_GOLD_BOOST prefix. DESC comes before DESC_ITEM because it is a
	/// prefix of it, and both come before NAME.
	/// </summary>
	public static string VICTORY_GOLD_BOOST_DESC => LocalizationManager.GetTranslation("VICTORY_GOLD_BOOST_DESC", true, 0, true, false);

	public static string VICTORY_GOLD_BOOST_DESC_ITEM => LocalizationManager.GetTranslation("VICTORY_GOLD_BOOST_DESC_ITEM", true, 0, true, false);

	public static string VICTORY_GOLD_BOOST_NAME => LocalizationManager.GetTranslation("VICTORY_GOLD_BOOST_NAME", true, 0, true, false);

	/// <summary>
	/// Quest terms come in DESC and NAME pairs for W1 through W47: 47 pairs with no number skipped.
	/// The block starts at W10 rather than W1 because comparing "W10" with "W1_" reaches index 2,
	/// where '0' (0x30) sorts before '_' (0x5F). The same rule places W1 after W19, W2 after W29,
	/// and so on.
	/// </summary>
	public static string W10_QUEST_DESC => LocalizationManager.GetTranslation("W10_QUEST_DESC", true, 0, true, false);

	public static string W10_QUEST_NAME => LocalizationManager.GetTranslation("W10_QUEST_NAME", true, 0, true, false);

	public static string W11_QUEST_DESC => LocalizationManager.GetTranslation("W11_QUEST_DESC", true, 0, true, false);

	public static string W11_QUEST_NAME => LocalizationManager.GetTranslation("W11_QUEST_NAME", true, 0, true, false);

	public static string W12_QUEST_DESC => LocalizationManager.GetTranslation("W12_QUEST_DESC", true, 0, true, false);

	public static string W12_QUEST_NAME => LocalizationManager.GetTranslation("W12_QUEST_NAME", true, 0, true, false);

	public static string W13_QUEST_DESC => LocalizationManager.GetTranslation("W13_QUEST_DESC", true, 0, true, false);

	public static string W13_QUEST_NAME => LocalizationManager.GetTranslation("W13_QUEST_NAME", true, 0, true, false);

	public static string W14_QUEST_DESC => LocalizationManager.GetTranslation("W14_QUEST_DESC", true, 0, true, false);

	public static string W14_QUEST_NAME => LocalizationManager.GetTranslation("W14_QUEST_NAME", true, 0, true, false);

	public static string W15_QUEST_DESC => LocalizationManager.GetTranslation("W15_QUEST_DESC", true, 0, true, false);

	public static string W15_QUEST_NAME => LocalizationManager.GetTranslation("W15_QUEST_NAME", true, 0, true, false);

	public static string W16_QUEST_DESC => LocalizationManager.GetTranslation("W16_QUEST_DESC", true, 0, true, false);

	public static string W16_QUEST_NAME => LocalizationManager.GetTranslation("W16_QUEST_NAME", true, 0, true, false);

	public static string W17_QUEST_DESC => LocalizationManager.GetTranslation("W17_QUEST_DESC", true, 0, true, false);

	public static string W17_QUEST_NAME => LocalizationManager.GetTranslation("W17_QUEST_NAME", true, 0, true, false);

	public static string W18_QUEST_DESC => LocalizationManager.GetTranslation("W18_QUEST_DESC", true, 0, true, false);

	public static string W18_QUEST_NAME => LocalizationManager.GetTranslation("W18_QUEST_NAME", true, 0, true, false);

	public static string W19_QUEST_DESC => LocalizationManager.GetTranslation("W19_QUEST_DESC", true, 0, true, false);

	public static string W19_QUEST_NAME => LocalizationManager.GetTranslation("W19_QUEST_NAME", true, 0, true, false);

	/// <summary>
	/// W1 appears only after the whole W10 to W19 run; follow the ordering rule above when adding
	/// W-numbered quests.
	/// </summary>
	public static string W1_QUEST_DESC => LocalizationManager.GetTranslation("W1_QUEST_DESC", true, 0, true, false);

	public static string W1_QUEST_NAME => LocalizationManager.GetTranslation("W1_QUEST_NAME", true, 0, true, false);

	public static string W20_QUEST_DESC => LocalizationManager.GetTranslation("W20_QUEST_DESC", true, 0, true, false);

	public static string W20_QUEST_NAME => LocalizationManager.GetTranslation("W20_QUEST_NAME", true, 0, true, false);

	public static string W21_QUEST_DESC => LocalizationManager.GetTranslation("W21_QUEST_DESC", true, 0, true, false);

	public static string W21_QUEST_NAME => LocalizationManager.GetTranslation("W21_QUEST_NAME", true, 0, true, false);

	public static string W22_QUEST_DESC => LocalizationManager.GetTranslation("W22_QUEST_DESC", true, 0, true, false);

	public static string W22_QUEST_NAME => LocalizationManager.GetTranslation("W22_QUEST_NAME", true, 0, true, false);

	public static string W23_QUEST_DESC => LocalizationManager.GetTranslation("W23_QUEST_DESC", true, 0, true, false);

	public static string W23_QUEST_NAME => LocalizationManager.GetTranslation("W23_QUEST_NAME", true, 0, true, false);

	public static string W24_QUEST_DESC => LocalizationManager.GetTranslation("W24_QUEST_DESC", true, 0, true, false);

	public static string W24_QUEST_NAME => LocalizationManager.GetTranslation("W24_QUEST_NAME", true, 0, true, false);

	public static string W25_QUEST_DESC => LocalizationManager.GetTranslation("W25_QUEST_DESC", true, 0, true, false);

	public static string W25_QUEST_NAME => LocalizationManager.GetTranslation("W25_QUEST_NAME", true, 0, true, false);

	public static string W26_QUEST_DESC => LocalizationManager.GetTranslation("W26_QUEST_DESC", true, 0, true, false);

	public static string W26_QUEST_NAME => LocalizationManager.GetTranslation("W26_QUEST_NAME", true, 0, true, false);

	public static string W27_QUEST_DESC => LocalizationManager.GetTranslation("W27_QUEST_DESC", true, 0, true, false);

	public static string W27_QUEST_NAME => LocalizationManager.GetTranslation("W27_QUEST_NAME", true, 0, true, false);

	public static string W28_QUEST_DESC => LocalizationManager.GetTranslation("W28_QUEST_DESC", true, 0, true, false);

	public static string W28_QUEST_NAME => LocalizationManager.GetTranslation("W28_QUEST_NAME", true, 0, true, false);

	public static string W29_QUEST_DESC => LocalizationManager.GetTranslation("W29_QUEST_DESC", true, 0, true, false);

	public static string W29_QUEST_NAME => LocalizationManager.GetTranslation("W29_QUEST_NAME", true, 0, true, false);

	public static string W2_QUEST_DESC => LocalizationManager.GetTranslation("W2_QUEST_DESC", true, 0, true, false);

	public static string W2_QUEST_NAME => LocalizationManager.GetTranslation("W2_QUEST_NAME", true, 0, true, false);

	public static string W30_QUEST_DESC => LocalizationManager.GetTranslation("W30_QUEST_DESC", true, 0, true, false);

	public static string W30_QUEST_NAME => LocalizationManager.GetTranslation("W30_QUEST_NAME", true, 0, true, false);

	public static string W31_QUEST_DESC => LocalizationManager.GetTranslation("W31_QUEST_DESC", true, 0, true, false);

	public static string W31_QUEST_NAME => LocalizationManager.GetTranslation("W31_QUEST_NAME", true, 0, true, false);

	public static string W32_QUEST_DESC => LocalizationManager.GetTranslation("W32_QUEST_DESC", true, 0, true, false);

	public static string W32_QUEST_NAME => LocalizationManager.GetTranslation("W32_QUEST_NAME", true, 0, true, false);

	public static string W33_QUEST_DESC => LocalizationManager.GetTranslation("W33_QUEST_DESC", true, 0, true, false);

	public static string W33_QUEST_NAME => LocalizationManager.GetTranslation("W33_QUEST_NAME", true, 0, true, false);

	public static string W34_QUEST_DESC => LocalizationManager.GetTranslation("W34_QUEST_DESC", true, 0, true, false);

	public static string W34_QUEST_NAME => LocalizationManager.GetTranslation("W34_QUEST_NAME", true, 0, true, false);

	public static string W35_QUEST_DESC => LocalizationManager.GetTranslation("W35_QUEST_DESC", true, 0, true, false);

	public static string W35_QUEST_NAME => LocalizationManager.GetTranslation("W35_QUEST_NAME", true, 0, true, false);

	public static string W36_QUEST_DESC => LocalizationManager.GetTranslation("W36_QUEST_DESC", true, 0, true, false);

	public static string W36_QUEST_NAME => LocalizationManager.GetTranslation("W36_QUEST_NAME", true, 0, true, false);

	public static string W37_QUEST_DESC => LocalizationManager.GetTranslation("W37_QUEST_DESC", true, 0, true, false);

	public static string W37_QUEST_NAME => LocalizationManager.GetTranslation("W37_QUEST_NAME", true, 0, true, false);

	public static string W38_QUEST_DESC => LocalizationManager.GetTranslation("W38_QUEST_DESC", true, 0, true, false);

	public static string W38_QUEST_NAME => LocalizationManager.GetTranslation("W38_QUEST_NAME", true, 0, true, false);

	public static string W39_QUEST_DESC => LocalizationManager.GetTranslation("W39_QUEST_DESC", true, 0, true, false);

	public static string W39_QUEST_NAME => LocalizationManager.GetTranslation("W39_QUEST_NAME", true, 0, true, false);

	public static string W3_QUEST_DESC => LocalizationManager.GetTranslation("W3_QUEST_DESC", true, 0, true, false);

	public static string W3_QUEST_NAME => LocalizationManager.GetTranslation("W3_QUEST_NAME", true, 0, true, false);

	/// <summary>
	/// W40 through W47 are followed directly by W4, because the two-digit keys beginning with 4 end
	/// at 47 and "W47" still sorts before "W4_".
	/// </summary>
	public static string W40_QUEST_DESC => LocalizationManager.GetTranslation("W40_QUEST_DESC", true, 0, true, false);

	public static string W40_QUEST_NAME => LocalizationManager.GetTranslation("W40_QUEST_NAME", true, 0, true, false);

	public static string W41_QUEST_DESC => LocalizationManager.GetTranslation("W41_QUEST_DESC", true, 0, true, false);

	public static string W41_QUEST_NAME => LocalizationManager.GetTranslation("W41_QUEST_NAME", true, 0, true, false);

	public static string W42_QUEST_DESC => LocalizationManager.GetTranslation("W42_QUEST_DESC", true, 0, true, false);

	public static string W42_QUEST_NAME => LocalizationManager.GetTranslation("W42_QUEST_NAME", true, 0, true, false);

	public static string W43_QUEST_DESC => LocalizationManager.GetTranslation("W43_QUEST_DESC", true, 0, true, false);

	public static string W43_QUEST_NAME => LocalizationManager.GetTranslation("W43_QUEST_NAME", true, 0, true, false);

	public static string W44_QUEST_DESC => LocalizationManager.GetTranslation("W44_QUEST_DESC", true, 0, true, false);

	public static string W44_QUEST_NAME => LocalizationManager.GetTranslation("W44_QUEST_NAME", true, 0, true, false);

	public static string W45_QUEST_DESC => LocalizationManager.GetTranslation("W45_QUEST_DESC", true, 0, true, false);

	public static string W45_QUEST_NAME => LocalizationManager.GetTranslation("W45_QUEST_NAME", true, 0, true, false);

	public static string W46_QUEST_DESC => LocalizationManager.GetTranslation("W46_QUEST_DESC", true, 0, true, false);

	public static string W46_QUEST_NAME => LocalizationManager.GetTranslation("W46_QUEST_NAME", true, 0, true, false);

	public static string W47_QUEST_DESC => LocalizationManager.GetTranslation("W47_QUEST_DESC", true, 0, true, false);

	public static string W47_QUEST_NAME => LocalizationManager.GetTranslation("W47_QUEST_NAME", true, 0, true, false);

	/// <summary>
	/// The single-digit quests W4 to W9 close the block, since no key pairs W with a two-digit
	/// number beginning with 5 through 9.
	/// </summary>
	public static string W4_QUEST_DESC => LocalizationManager.GetTranslation("W4_QUEST_DESC", true, 0, true, false);

	public static string W4_QUEST_NAME => LocalizationManager.GetTranslation("W4_QUEST_NAME", true, 0, true, false);

	public static string W5_QUEST_DESC => LocalizationManager.GetTranslation("W5_QUEST_DESC", true, 0, true, false);

	public static string W5_QUEST_NAME => LocalizationManager.GetTranslation("W5_QUEST_NAME", true, 0, true, false);

	public static string W6_QUEST_DESC => LocalizationManager.GetTranslation("W6_QUEST_DESC", true, 0, true, false);

	public static string W6_QUEST_NAME => LocalizationManager.GetTranslation("W6_QUEST_NAME", true, 0, true, false);

	public static string W7_QUEST_DESC => LocalizationManager.GetTranslation("W7_QUEST_DESC", true, 0, true, false);

	public static string W7_QUEST_NAME => LocalizationManager.GetTranslation("W7_QUEST_NAME", true, 0, true, false);

	public static string W8_QUEST_DESC => LocalizationManager.GetTranslation("W8_QUEST_DESC", true, 0, true, false);

	public static string W8_QUEST_NAME => LocalizationManager.GetTranslation("W8_QUEST_NAME", true, 0, true, false);

	public static string W9_QUEST_DESC => LocalizationManager.GetTranslation("W9_QUEST_DESC", true, 0, true, false);

	public static string W9_QUEST_NAME => LocalizationManager.GetTranslation("W9_QUEST_NAME", true, 0, true, false);

	/// <summary>
	/// Item terms that are not quests resume here after the W block, still in ordinal order.
	/// </summary>
	public static string WAGON_OF_GOLD_NAME => LocalizationManager.GetTranslation("WAGON_OF_GOLD_NAME", true, 0, true, false);

	public static string WARSONG_DESC => LocalizationManager.GetTranslation("WARSONG_DESC", true, 0, true, false);

	public static string WARSONG_NAME => LocalizationManager.GetTranslation("WARSONG_NAME", true, 0, true, false);

	/// <summary>
	/// Each of the four WOODEN_ items has a DESC and a NAME term. DESC sorts before NAME within
	/// each pair, matching the pairing used throughout the file.
	/// </summary>
	public static string WOODEN_AXE_DESC => LocalizationManager.GetTranslation("WOODEN_AXE_DESC", true, 0, true, false);

	public static string WOODEN_AXE_NAME => LocalizationManager.GetTranslation("WOODEN_AXE_NAME", true, 0, true, false);

	public static string WOODEN_CROSSBOW_DESC => LocalizationManager.GetTranslation("WOODEN_CROSSBOW_DESC", true, 0, true, false);

	public static string WOODEN_CROSSBOW_NAME => LocalizationManager.GetTranslation("WOODEN_CROSSBOW_NAME", true, 0, true, false);

	public static string WOODEN_FIST_DESC => LocalizationManager.GetTranslation("WOODEN_FIST_DESC", true, 0, true, false);

	public static string WOODEN_FIST_NAME => LocalizationManager.GetTranslation("WOODEN_FIST_NAME", true, 0, true, false);

	public static string WOODEN_SCEPTER_DESC => LocalizationManager.GetTranslation("WOODEN_SCEPTER_DESC", true, 0, true, false);

	public static string WOODEN_SCEPTER_NAME => LocalizationManager.GetTranslation("WOODEN_SCEPTER_NAME", true, 0, true, false);

	/// <summary>
	/// This nested static class groups terms whose keys carry the "Shop - IAP/" category prefix.
	/// The class name is the identifier form of that category, because spaces and hyphens are not
	/// allowed in identifiers. The lookup uses the key string, not the class name, so the prefix in
	/// each literal must match the term's category exactly, including the spaces around the hyphen.
	/// </summary>
	public static class Shop___IAP
	{
		/// <summary>
		/// Pack terms are ordered as strings, not as numbers: 1, 10, 100, 20, 5, 50. "1" is a
		/// prefix of "10", which is a prefix of "100", and '2' sorts before '5', which gives this
		/// sequence. Each property still returns the term for its own number, whatever its
		/// position.
		/// </summary>
		public static string SHOP_CRYPTOPACK_1 => LocalizationManager.GetTranslation("Shop - IAP/SHOP_CRYPTOPACK_1", true, 0, true, false);

		public static string SHOP_CRYPTOPACK_10 => LocalizationManager.GetTranslation("Shop - IAP/SHOP_CRYPTOPACK_10", true, 0, true, false);

		public static string SHOP_CRYPTOPACK_100 => LocalizationManager.GetTranslation("Shop - IAP/SHOP_CRYPTOPACK_100", true, 0, true, false);

		public static string SHOP_CRYPTOPACK_20 => LocalizationManager.GetTranslation("Shop - IAP/SHOP_CRYPTOPACK_20", true, 0, true, false);

		public static string SHOP_CRYPTOPACK_5 => LocalizationManager.GetTranslation("Shop - IAP/SHOP_CRYPTOPACK_5", true, 0, true, false);

		/// <summary>
		/// Last member of the nested class. Outside code reaches it through the outer class, as
		/// ScriptLocalization.Shop___IAP.SHOP_CRYPTOPACK_50.
		/// </summary>
		public static string SHOP_CRYPTOPACK_50 => LocalizationManager.GetTranslation("Shop - IAP/SHOP_CRYPTOPACK_50", true, 0, true, false);
	}
}
