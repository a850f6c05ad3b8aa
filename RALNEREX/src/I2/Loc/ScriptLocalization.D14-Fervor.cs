/*
 * Gives typed, compile-checked access to localized text for a run of keys from quest names and
 * descriptions through skill names, tier names, numbered error messages and item boosts. Every
 * property here has only a getter, whose body passes a string literal identical to the property's
 * own name to LocalizationManager.GetTranslation and returns whatever that call yields. No field
 * stores a result, so each read repeats the lookup against the localization manager's current
 * state, and a language change shows up on the next read. The class is partial and static, and its
 * members here share no state. They can be read in any order.
 */
namespace I2.Loc
{
public static partial class ScriptLocalization
	{
		/// <summary>
		/// Callers reach a translation through this property rather than typing the key. A misspelt
		/// property name then fails at compile time instead of quietly asking for a key that does
		/// not exist.
		/// </summary>
		public static string D14_QUEST_NAME
		{
			// With no backing field, nothing is cached. A caller that stores the returned string
			// keeps the text of the language active at that moment and will not pick up a later
			// switch.
			get
			{
				// The literal must stay character-for-character equal to the property name. If one
				// is renamed and not the other, the property will fetch a different entry than its
				// name promises, and the compiler cannot catch it.
				return LocalizationManager.GetTranslation("D14_QUEST_NAME");
			}
		}

		/// <summary>
		/// Within each numbered pair the _DESC property comes before _NAME, because 'D' sorts ahead
		/// of 'N'. The NAME and DESC getters are independent calls, so one can be changed without
		/// affecting the other.
		/// </summary>
		public static string D15_QUEST_DESC
		{
			get
			{
				return LocalizationManager.GetTranslation("D15_QUEST_DESC");
			}
		}

		/// <summary>
		/// Any property can be read on its own. Showing a name and its description together means
		/// two separate lookups, one per getter.
		/// </summary>
		public static string D15_QUEST_NAME
		{
			get
			{
				return LocalizationManager.GetTranslation("D15_QUEST_NAME");
			}
		}

		/// <summary>
		/// Adding a key means adding a property of this shape and a matching entry wherever
		/// LocalizationManager loads its terms. The property alone supplies no text.
		/// </summary>
		public static string D16_QUEST_DESC
		{
			get
			{
				return LocalizationManager.GetTranslation("D16_QUEST_DESC");
			}
		}

		public static string D16_QUEST_NAME
		{
			get
			{
				return LocalizationManager.GetTranslation("D16_QUEST_NAME");
			}
		}

		public static string D17_QUEST_DESC
		{
			get
			{
				return LocalizationManager.GetTranslation("D17_QUEST_DESC");
			}
		}

		public static string D17_QUEST_NAME
		{
			get
			{
				return LocalizationManager.GetTranslation("D17_QUEST_NAME");
			}
		}

		/// <summary>
		/// Because the class is partial, all its parts compile into one type. Declaring a property
		/// with the same name in two parts is a compile error, so check the other parts before
		/// adding one.
		/// </summary>
		public static string D18_QUEST_DESC
		{
			get
			{
				return LocalizationManager.GetTranslation("D18_QUEST_DESC");
			}
		}

		public static string D18_QUEST_NAME
		{
			get
			{
				return LocalizationManager.GetTranslation("D18_QUEST_NAME");
			}
		}

		public static string D19_QUEST_DESC
		{
			get
			{
				return LocalizationManager.GetTranslation("D19_QUEST_DESC");
			}
		}

		public static string D19_QUEST_NAME
		{
			get
			{
				return LocalizationManager.GetTranslation("D19_QUEST_NAME");
			}
		}

		/// <summary>
		/// Members follow ordinal character-code order, not numeric order. Comparing "D19_" with
		/// "D1_", the third characters are '9' (0x39) and '_' (0x5F), so every D1x entry comes
		/// before D1_ and D1 follows D19.
		/// </summary>
		public static string D1_QUEST_DESC
		{
			get
			{
				return LocalizationManager.GetTranslation("D1_QUEST_DESC");
			}
		}

		public static string D1_QUEST_NAME
		{
			get
			{
				return LocalizationManager.GetTranslation("D1_QUEST_NAME");
			}
		}

		/// <summary>
		/// After D1 the ordinal run moves on to the D2x keys. The same rule places D2 only after
		/// D29, D3 only after D39, and so on, since '_' sorts above every digit.
		/// </summary>
		public static string D20_QUEST_DESC
		{
			get
			{
				return LocalizationManager.GetTranslation("D20_QUEST_DESC");
			}
		}

		public static string D20_QUEST_NAME
		{
			get
			{
				return LocalizationManager.GetTranslation("D20_QUEST_NAME");
			}
		}

		public static string D21_QUEST_DESC
		{
			get
			{
				return LocalizationManager.GetTranslation("D21_QUEST_DESC");
			}
		}

		public static string D21_QUEST_NAME
		{
			get
			{
				return LocalizationManager.GetTranslation("D21_QUEST_NAME");
			}
		}

		public static string D22_QUEST_DESC
		{
			get
			{
				return LocalizationManager.GetTranslation("D22_QUEST_DESC");
			}
		}

		public static string D22_QUEST_NAME
		{
			get
			{
				return LocalizationManager.GetTranslation("D22_QUEST_NAME");
			}
		}

		public static string D23_QUEST_DESC
		{
			get
			{
				return LocalizationManager.GetTranslation("D23_QUEST_DESC");
			}
		}

		public static string D23_QUEST_NAME
		{
			get
			{
				return LocalizationManager.GetTranslation("D23_QUEST_NAME");
			}
		}

		public static string D24_QUEST_DESC
		{
			get
			{
				return LocalizationManager.GetTranslation("D24_QUEST_DESC");
			}
		}

		public static string D24_QUEST_NAME
		{
			get
			{
				return LocalizationManager.GetTranslation("D24_QUEST_NAME");
			}
		}

		public static string D25_QUEST_DESC
		{
			get
			{
				return LocalizationManager.GetTranslation("D25_QUEST_DESC");
			}
		}

		public static string D25_QUEST_NAME
		{
			get
			{
				return LocalizationManager.GetTranslation("D25_QUEST_NAME");
			}
		}

		public static string D26_QUEST_DESC
		{
			get
			{
				return LocalizationManager.GetTranslation("D26_QUEST_DESC");
			}
		}

		public static string D26_QUEST_NAME
		{
			get
			{
				return LocalizationManager.GetTranslation("D26_QUEST_NAME");
			}
		}

		public static string D27_QUEST_DESC
		{
			get
			{
				return LocalizationManager.GetTranslation("D27_QUEST_DESC");
			}
		}

		public static string D27_QUEST_NAME
		{
			get
			{
				return LocalizationManager.GetTranslation("D27_QUEST_NAME");
			}
		}

		public static string D28_QUEST_DESC
		{
			get
			{
				return LocalizationManager.GetTranslation("D28_QUEST_DESC");
			}
		}

		public static string D28_QUEST_NAME
		{
			get
			{
				return LocalizationManager.GetTranslation("D28_QUEST_NAME");
			}
		}

		public static string D29_QUEST_DESC
		{
			get
			{
				return LocalizationManager.GetTranslation("D29_QUEST_DESC");
			}
		}

		public static string D29_QUEST_NAME
		{
			get
			{
				return LocalizationManager.GetTranslation("D29_QUEST_NAME");
			}
		}

		/// <summary>
		/// The ordinal rule puts D2 here, after D29_QUEST_NAME: "D29" and "D2_" differ at the third
		/// character, and '9' (0x39) sorts below '_' (0x5F).
		/// </summary>
		public static string D2_QUEST_DESC
		{
			get
			{
				return LocalizationManager.GetTranslation("D2_QUEST_DESC");
			}
		}

		public static string D2_QUEST_NAME
		{
			get
			{
				return LocalizationManager.GetTranslation("D2_QUEST_NAME");
			}
		}

		/// <summary>
		/// The D30 to D39 block repeats the shape of every block above. Each number contributes one
		/// _DESC and one _NAME property, each with its own lookup.
		/// </summary>
		public static string D30_QUEST_DESC
		{
			get
			{
				return LocalizationManager.GetTranslation("D30_QUEST_DESC");
			}
		}

		public static string D30_QUEST_NAME
		{
			get
			{
				return LocalizationManager.GetTranslation("D30_QUEST_NAME");
			}
		}

		public static string D31_QUEST_DESC
		{
			get
			{
				return LocalizationManager.GetTranslation("D31_QUEST_DESC");
			}
		}

		public static string D31_QUEST_NAME
		{
			get
			{
				return LocalizationManager.GetTranslation("D31_QUEST_NAME");
			}
		}

		public static string D32_QUEST_DESC
		{
			get
			{
				return LocalizationManager.GetTranslation("D32_QUEST_DESC");
			}
		}

		public static string D32_QUEST_NAME
		{
			get
			{
				return LocalizationManager.GetTranslation("D32_QUEST_NAME");
			}
		}

		public static string D33_QUEST_DESC
		{
			get
			{
				return LocalizationManager.GetTranslation("D33_QUEST_DESC");
			}
		}

		public static string D33_QUEST_NAME
		{
			get
			{
				return LocalizationManager.GetTranslation("D33_QUEST_NAME");
			}
		}

		public static string D34_QUEST_DESC
		{
			get
			{
				return LocalizationManager.GetTranslation("D34_QUEST_DESC");
			}
		}

		public static string D34_QUEST_NAME
		{
			get
			{
				return LocalizationManager.GetTranslation("D34_QUEST_NAME");
			}
		}

		public static string D35_QUEST_DESC
		{
			get
			{
				return LocalizationManager.GetTranslation("D35_QUEST_DESC");
			}
		}

		public static string D35_QUEST_NAME
		{
			get
			{
				return LocalizationManager.GetTranslation("D35_QUEST_NAME");
			}
		}

		public static string D36_QUEST_DESC
		{
			get
			{
				return LocalizationManager.GetTranslation("D36_QUEST_DESC");
			}
		}

		public static string D36_QUEST_NAME
		{
			get
			{
				return LocalizationManager.GetTranslation("D36_QUEST_NAME");
			}
		}

		public static string D37_QUEST_DESC
		{
			get
			{
				return LocalizationManager.GetTranslation("D37_QUEST_DESC");
			}
		}

		public static string D37_QUEST_NAME
		{
			get
			{
				return LocalizationManager.GetTranslation("D37_QUEST_NAME");
			}
		}

		public static string D38_QUEST_DESC
		{
			get
			{
				return LocalizationManager.GetTranslation("D38_QUEST_DESC");
			}
		}

		public static string D38_QUEST_NAME
		{
			get
			{
				return LocalizationManager.GetTranslation("D38_QUEST_NAME");
			}
		}

		public static string D39_QUEST_DESC
		{
			get
			{
				return LocalizationManager.GetTranslation("D39_QUEST_DESC");
			}
		}

		public static string D39_QUEST_NAME
		{
			get
			{
				return LocalizationManager.GetTranslation("D39_QUEST_NAME");
			}
		}

		/// <summary>
		/// D3 lands after D39 by the same comparison as D1 and D2, which keeps each bare
		/// single-digit key at the end of its two-digit group.
		/// </summary>
		public static string D3_QUEST_DESC
		{
			get
			{
				return LocalizationManager.GetTranslation("D3_QUEST_DESC");
			}
		}

		public static string D3_QUEST_NAME
		{
			get
			{
				return LocalizationManager.GetTranslation("D3_QUEST_NAME");
			}
		}

		/// <summary>
		/// New two-digit entries such as D4x fit between D39_QUEST_NAME and D3_QUEST_DESC only
		/// while they stay in ordinal order. Putting them elsewhere compiles, but the list becomes
		/// harder to scan.
		/// </summary>
		public static string D40_QUEST_DESC
		{
			get
			{
				return LocalizationManager.GetTranslation("D40_QUEST_DESC");
			}
		}

		public static string D40_QUEST_NAME
		{
			get
			{
				return LocalizationManager.GetTranslation("D40_QUEST_NAME");
			}
		}

		public static string D41_QUEST_DESC
		{
			get
			{
				return LocalizationManager.GetTranslation("D41_QUEST_DESC");
			}
		}

		public static string D41_QUEST_NAME
		{
			get
			{
				return LocalizationManager.GetTranslation("D41_QUEST_NAME");
			}
		}

		public static string D42_QUEST_DESC
		{
			get
			{
				return LocalizationManager.GetTranslation("D42_QUEST_DESC");
			}
		}

		public static string D42_QUEST_NAME
		{
			get
			{
				return LocalizationManager.GetTranslation("D42_QUEST_NAME");
			}
		}

		public static string D43_QUEST_DESC
		{
			get
			{
				return LocalizationManager.GetTranslation("D43_QUEST_DESC");
			}
		}

		public static string D43_QUEST_NAME
		{
			get
			{
				return LocalizationManager.GetTranslation("D43_QUEST_NAME");
			}
		}

		public static string D44_QUEST_DESC
		{
			get
			{
				return LocalizationManager.GetTranslation("D44_QUEST_DESC");
			}
		}

		public static string D44_QUEST_NAME
		{
			get
			{
				return LocalizationManager.GetTranslation("D44_QUEST_NAME");
			}
		}

		public static string D45_QUEST_DESC
		{
			get
			{
				return LocalizationManager.GetTranslation("D45_QUEST_DESC");
			}
		}

		public static string D45_QUEST_NAME
		{
			get
			{
				return LocalizationManager.GetTranslation("D45_QUEST_NAME");
			}
		}

		public static string D46_QUEST_DESC
		{
			get
			{
				return LocalizationManager.GetTranslation("D46_QUEST_DESC");
			}
		}

		public static string D46_QUEST_NAME
		{
			get
			{
				return LocalizationManager.GetTranslation("D46_QUEST_NAME");
			}
		}

		public static string D47_QUEST_DESC
		{
			get
			{
				return LocalizationManager.GetTranslation("D47_QUEST_DESC");
			}
		}

		public static string D47_QUEST_NAME
		{
			get
			{
				return LocalizationManager.GetTranslation("D47_QUEST_NAME");
			}
		}

		public static string D48_QUEST_DESC
		{
			get
			{
				return LocalizationManager.GetTranslation("D48_QUEST_DESC");
			}
		}

		public static string D48_QUEST_NAME
		{
			get
			{
				return LocalizationManager.GetTranslation("D48_QUEST_NAME");
			}
		}

		public static string D49_QUEST_DESC
		{
			get
			{
				return LocalizationManager.GetTranslation("D49_QUEST_DESC");
			}
		}

		public static string D49_QUEST_NAME
		{
			get
			{
				return LocalizationManager.GetTranslation("D49_QUEST_NAME");
			}
		}

		/// <summary>
		/// D4 closes the D4x group. It follows D49_QUEST_NAME because '9' sorts below '_'.
		/// </summary>
		public static string D4_QUEST_DESC
		{
			get
			{
				return LocalizationManager.GetTranslation("D4_QUEST_DESC");
			}
		}

		public static string D4_QUEST_NAME
		{
			get
			{
				return LocalizationManager.GetTranslation("D4_QUEST_NAME");
			}
		}

		/// <summary>
		/// The D50 to D59 run is the last two-digit group in this part. After D59, only the bare D5
		/// to D9 keys remain.
		/// </summary>
		public static string D50_QUEST_DESC
		{
			get
			{
				return LocalizationManager.GetTranslation("D50_QUEST_DESC");
			}
		}

		public static string D50_QUEST_NAME
		{
			get
			{
				return LocalizationManager.GetTranslation("D50_QUEST_NAME");
			}
		}

		public static string D51_QUEST_DESC
		{
			get
			{
				return LocalizationManager.GetTranslation("D51_QUEST_DESC");
			}
		}

		public static string D51_QUEST_NAME
		{
			get
			{
				return LocalizationManager.GetTranslation("D51_QUEST_NAME");
			}
		}

		public static string D52_QUEST_DESC
		{
			get
			{
				return LocalizationManager.GetTranslation("D52_QUEST_DESC");
			}
		}

		public static string D52_QUEST_NAME
		{
			get
			{
				return LocalizationManager.GetTranslation("D52_QUEST_NAME");
			}
		}

		public static string D53_QUEST_DESC
		{
			get
			{
				return LocalizationManager.GetTranslation("D53_QUEST_DESC");
			}
		}

		public static string D53_QUEST_NAME
		{
			get
			{
				return LocalizationManager.GetTranslation("D53_QUEST_NAME");
			}
		}

		public static string D54_QUEST_DESC
		{
			get
			{
				return LocalizationManager.GetTranslation("D54_QUEST_DESC");
			}
		}

		public static string D54_QUEST_NAME
		{
			get
			{
				return LocalizationManager.GetTranslation("D54_QUEST_NAME");
			}
		}

		public static string D55_QUEST_DESC
		{
			get
			{
				return LocalizationManager.GetTranslation("D55_QUEST_DESC");
			}
		}

		public static string D55_QUEST_NAME
		{
			get
			{
				return LocalizationManager.GetTranslation("D55_QUEST_NAME");
			}
		}

		public static string D56_QUEST_DESC
		{
			get
			{
				return LocalizationManager.GetTranslation("D56_QUEST_DESC");
			}
		}

		public static string D56_QUEST_NAME
		{
			get
			{
				return LocalizationManager.GetTranslation("D56_QUEST_NAME");
			}
		}

		public static string D57_QUEST_DESC
		{
			get
			{
				return LocalizationManager.GetTranslation("D57_QUEST_DESC");
			}
		}

		public static string D57_QUEST_NAME
		{
			get
			{
				return LocalizationManager.GetTranslation("D57_QUEST_NAME");
			}
		}

		public static string D58_QUEST_DESC
		{
			get
			{
				return LocalizationManager.GetTranslation("D58_QUEST_DESC");
			}
		}

		public static string D58_QUEST_NAME
		{
			get
			{
				return LocalizationManager.GetTranslation("D58_QUEST_NAME");
			}
		}

		public static string D59_QUEST_DESC
		{
			get
			{
				return LocalizationManager.GetTranslation("D59_QUEST_DESC");
			}
		}

		public static string D59_QUEST_NAME
		{
			get
			{
				return LocalizationManager.GetTranslation("D59_QUEST_NAME");
			}
		}

		/// <summary>
		/// D5 follows D59 for the same reason as D1 to D4. From here D6, D7, D8 and D9 stand alone,
		/// since no D6x to D9x keys sit between them.
		/// </summary>
		public static string D5_QUEST_DESC
		{
			get
			{
				return LocalizationManager.GetTranslation("D5_QUEST_DESC");
			}
		}

		public static string D5_QUEST_NAME
		{
			get
			{
				return LocalizationManager.GetTranslation("D5_QUEST_NAME");
			}
		}

		public static string D6_QUEST_DESC
		{
			get
			{
				return LocalizationManager.GetTranslation("D6_QUEST_DESC");
			}
		}

		public static string D6_QUEST_NAME
		{
			get
			{
				return LocalizationManager.GetTranslation("D6_QUEST_NAME");
			}
		}

		public static string D7_QUEST_DESC
		{
			get
			{
				return LocalizationManager.GetTranslation("D7_QUEST_DESC");
			}
		}

		public static string D7_QUEST_NAME
		{
			get
			{
				return LocalizationManager.GetTranslation("D7_QUEST_NAME");
			}
		}

		public static string D8_QUEST_DESC
		{
			get
			{
				return LocalizationManager.GetTranslation("D8_QUEST_DESC");
			}
		}

		public static string D8_QUEST_NAME
		{
			get
			{
				return LocalizationManager.GetTranslation("D8_QUEST_NAME");
			}
		}

		public static string D9_QUEST_DESC
		{
			get
			{
				return LocalizationManager.GetTranslation("D9_QUEST_DESC");
			}
		}

		public static string D9_QUEST_NAME
		{
			get
			{
				return LocalizationManager.GetTranslation("D9_QUEST_NAME");
			}
		}

		/// <summary>
		/// DARK_FLIGHT comes after every D-number key because the second characters are compared:
		/// '9' (0x39) sorts below 'A' (0x41).
		/// </summary>
		public static string DARK_FLIGHT_DESC
		{
			get
			{
				return LocalizationManager.GetTranslation("DARK_FLIGHT_DESC");
			}
		}

		public static string DARK_FLIGHT_NAME
		{
			get
			{
				return LocalizationManager.GetTranslation("DARK_FLIGHT_NAME");
			}
		}

		/// <summary>
		/// DEAFENING_BLAST comes before DEFLECT because "DEA" sorts ahead of "DEF". As with every
		/// other pair, the _DESC key precedes the _NAME key.
		/// </summary>
		public static string DEAFENING_BLAST_DESC
		{
			get
			{
				return LocalizationManager.GetTranslation("DEAFENING_BLAST_DESC");
			}
		}

		public static string DEAFENING_BLAST_NAME
		{
			get
			{
				return LocalizationManager.GetTranslation("DEAFENING_BLAST_NAME");
			}
		}

		public static string DEFLECT_DESC
		{
			get
			{
				return LocalizationManager.GetTranslation("DEFLECT_DESC");
			}
		}

		public static string DEFLECT_NAME
		{
			get
			{
				return LocalizationManager.GetTranslation("DEFLECT_NAME");
			}
		}

		/// <summary>
		/// DIAMOND_III_NAME precedes DIAMOND_II_NAME. After the shared "DIAMOND_II", the next
		/// characters are 'I' (0x49) and '_' (0x5F), and 'I' is lower.
		/// </summary>
		public static string DIAMOND_III_NAME
		{
			get
			{
				return LocalizationManager.GetTranslation("DIAMOND_III_NAME");
			}
		}

		public static string DIAMOND_II_NAME
		{
			get
			{
				return LocalizationManager.GetTranslation("DIAMOND_II_NAME");
			}
		}

		/// <summary>
		/// DIAMOND_I_NAME follows both longer variants. At the character after "DIAMOND_I", 'I'
		/// sorts before '_'.
		/// </summary>
		public static string DIAMOND_I_NAME
		{
			get
			{
				return LocalizationManager.GetTranslation("DIAMOND_I_NAME");
			}
		}

		/// <summary>
		/// DIAMOND_NAME comes last of the four DIAMOND keys: after "DIAMOND_", 'I' (0x49) sorts
		/// below 'N' (0x4E). Its lookup is separate from the three numbered keys.
		/// </summary>
		public static string DIAMOND_NAME
		{
			get
			{
				return LocalizationManager.GetTranslation("DIAMOND_NAME");
			}
		}

		/// <summary>
		/// DING_DING_DING falls after all DIAMOND keys because at the third character 'A' sorts
		/// below 'N'.
		/// </summary>
		public static string DING_DING_DING_DESC
		{
			get
			{
				return LocalizationManager.GetTranslation("DING_DING_DING_DESC");
			}
		}

		public static string DING_DING_DING_NAME
		{
			get
			{
				return LocalizationManager.GetTranslation("DING_DING_DING_NAME");
			}
		}

		/// <summary>
		/// DIVIDED_WE_STAND follows DING_DING_DING because 'V' sorts after 'N' at the third
		/// character.
		/// </summary>
		public static string DIVIDED_WE_STAND_DESC
		{
			get
			{
				return LocalizationManager.GetTranslation("DIVIDED_WE_STAND_DESC");
			}
		}

		public static string DIVIDED_WE_STAND_NAME
		{
			get
			{
				return LocalizationManager.GetTranslation("DIVIDED_WE_STAND_NAME");
			}
		}

		public static string ENRAGE_DESC
		{
			get
			{
				return LocalizationManager.GetTranslation("ENRAGE_DESC");
			}
		}

		public static string ENRAGE_NAME
		{
			get
			{
				return LocalizationManager.GetTranslation("ENRAGE_NAME");
			}
		}

		/// <summary>
		/// ENSNARE follows ENRAGE because their third characters are 'R' and 'S'.
		/// </summary>
		public static string ENSNARE_DESC
		{
			get
			{
				return LocalizationManager.GetTranslation("ENSNARE_DESC");
			}
		}

		public static string ENSNARE_NAME
		{
			get
			{
				return LocalizationManager.GetTranslation("ENSNARE_NAME");
			}
		}

		/// <summary>
		/// EPIC_CHEST_NAME follows ENSNARE because the second characters are 'N' and 'P'. Like the
		/// others, it is a single pass-through lookup.
		/// </summary>
		public static string EPIC_CHEST_NAME
		{
			get
			{
				return LocalizationManager.GetTranslation("EPIC_CHEST_NAME");
			}
		}

		/// <summary>
		/// The ERROR_CODE_ properties take fixed keys. Code holding an error number at run time
		/// cannot index these properties and has to pick the matching property itself, or build the
		/// key string and call GetTranslation directly.
		/// </summary>
		public static string ERROR_CODE_100
		{
			get
			{
				return LocalizationManager.GetTranslation("ERROR_CODE_100");
			}
		}

		/// <summary>
		/// The numeric suffixes are ordered as text. ERROR_CODE_100 is a prefix of
		/// ERROR_CODE_10005, and a shorter prefix sorts first, so 100 precedes 10005.
		/// </summary>
		public static string ERROR_CODE_10005
		{
			get
			{
				return LocalizationManager.GetTranslation("ERROR_CODE_10005");
			}
		}

		public static string ERROR_CODE_10006
		{
			get
			{
				return LocalizationManager.GetTranslation("ERROR_CODE_10006");
			}
		}

		public static string ERROR_CODE_10007
		{
			get
			{
				return LocalizationManager.GetTranslation("ERROR_CODE_10007");
			}
		}

		public static string ERROR_CODE_10008
		{
			get
			{
				return LocalizationManager.GetTranslation("ERROR_CODE_10008");
			}
		}

		public static string ERROR_CODE_10025
		{
			get
			{
				return LocalizationManager.GetTranslation("ERROR_CODE_10025");
			}
		}

		/// <summary>
		/// ERROR_CODE_101 follows 10025 because the sixth suffix character... more simply, at the
		/// third digit, '1' sorts above '0'. Numerically, 101 would have come much earlier.
		/// </summary>
		public static string ERROR_CODE_101
		{
			get
			{
				return LocalizationManager.GetTranslation("ERROR_CODE_101");
			}
		}

		public static string ERROR_CODE_10102
		{
			get
			{
				return LocalizationManager.GetTranslation("ERROR_CODE_10102");
			}
		}

		public static string ERROR_CODE_10131
		{
			get
			{
				return LocalizationManager.GetTranslation("ERROR_CODE_10131");
			}
		}

		public static string ERROR_CODE_10141
		{
			get
			{
				return LocalizationManager.GetTranslation("ERROR_CODE_10141");
			}
		}

		public static string ERROR_CODE_10153
		{
			get
			{
				return LocalizationManager.GetTranslation("ERROR_CODE_10153");
			}
		}

		public static string ERROR_CODE_10171
		{
			get
			{
				return LocalizationManager.GetTranslation("ERROR_CODE_10171");
			}
		}

		/// <summary>
		/// ERROR_CODE_200 comes after ERROR_CODE_10171 because the first suffix digits are '1' and
		/// '2'. The digit count plays no part in this order.
		/// </summary>
		public static string ERROR_CODE_200
		{
			get
			{
				return LocalizationManager.GetTranslation("ERROR_CODE_200");
			}
		}

		public static string ERROR_CODE_20000
		{
			get
			{
				return LocalizationManager.GetTranslation("ERROR_CODE_20000");
			}
		}

		public static string ERROR_CODE_20001
		{
			get
			{
				return LocalizationManager.GetTranslation("ERROR_CODE_20001");
			}
		}

		public static string ERROR_CODE_20002
		{
			get
			{
				return LocalizationManager.GetTranslation("ERROR_CODE_20002");
			}
		}

		public static string ERROR_CODE_20012
		{
			get
			{
				return LocalizationManager.GetTranslation("ERROR_CODE_20012");
			}
		}

		public static string ERROR_CODE_20020
		{
			get
			{
				return LocalizationManager.GetTranslation("ERROR_CODE_20020");
			}
		}

		public static string ERROR_CODE_20022
		{
			get
			{
				return LocalizationManager.GetTranslation("ERROR_CODE_20022");
			}
		}

		public static string ERROR_CODE_20032
		{
			get
			{
				return LocalizationManager.GetTranslation("ERROR_CODE_20032");
			}
		}

		/// <summary>
		/// ERROR_CODE_201 appears only after the whole 200xx run, since "201" beats "200" at the
		/// third digit. Then 20102 to 20105 follow it as longer strings with that prefix.
		/// </summary>
		public static string ERROR_CODE_201
		{
			get
			{
				return LocalizationManager.GetTranslation("ERROR_CODE_201");
			}
		}

		public static string ERROR_CODE_20102
		{
			get
			{
				return LocalizationManager.GetTranslation("ERROR_CODE_20102");
			}
		}

		public static string ERROR_CODE_20103
		{
			get
			{
				return LocalizationManager.GetTranslation("ERROR_CODE_20103");
			}
		}

		public static string ERROR_CODE_20105
		{
			get
			{
				return LocalizationManager.GetTranslation("ERROR_CODE_20105");
			}
		}

		public static string ERROR_CODE_202
		{
			get
			{
				return LocalizationManager.GetTranslation("ERROR_CODE_202");
			}
		}

		public static string ERROR_CODE_210
		{
			get
			{
				return LocalizationManager.GetTranslation("ERROR_CODE_210");
			}
		}

		public static string ERROR_CODE_211
		{
			get
			{
				return LocalizationManager.GetTranslation("ERROR_CODE_211");
			}
		}

		public static string ERROR_CODE_212
		{
			get
			{
				return LocalizationManager.GetTranslation("ERROR_CODE_212");
			}
		}

		public static string ERROR_CODE_213
		{
			get
			{
				return LocalizationManager.GetTranslation("ERROR_CODE_213");
			}
		}

		/// <summary>
		/// ERROR_CODE_252 sorts after 213 on its second digit ('5' above '1'), and before 30004 on
		/// its first digit.
		/// </summary>
		public static string ERROR_CODE_252
		{
			get
			{
				return LocalizationManager.GetTranslation("ERROR_CODE_252");
			}
		}

		/// <summary>
		/// The 30xxx keys continue the text ordering. For example, 30112 precedes 30120 because at
		/// the fourth digit '1' sorts below '2'.
		/// </summary>
		public static string ERROR_CODE_30004
		{
			get
			{
				return LocalizationManager.GetTranslation("ERROR_CODE_30004");
			}
		}

		public static string ERROR_CODE_30010
		{
			get
			{
				return LocalizationManager.GetTranslation("ERROR_CODE_30010");
			}
		}

		public static string ERROR_CODE_30014
		{
			get
			{
				return LocalizationManager.GetTranslation("ERROR_CODE_30014");
			}
		}

		public static string ERROR_CODE_30021
		{
			get
			{
				return LocalizationManager.GetTranslation("ERROR_CODE_30021");
			}
		}

		public static string ERROR_CODE_30022
		{
			get
			{
				return LocalizationManager.GetTranslation("ERROR_CODE_30022");
			}
		}

		public static string ERROR_CODE_30023
		{
			get
			{
				return LocalizationManager.GetTranslation("ERROR_CODE_30023");
			}
		}

		public static string ERROR_CODE_30024
		{
			get
			{
				return LocalizationManager.GetTranslation("ERROR_CODE_30024");
			}
		}

		public static string ERROR_CODE_30041
		{
			get
			{
				return LocalizationManager.GetTranslation("ERROR_CODE_30041");
			}
		}

		public static string ERROR_CODE_30042
		{
			get
			{
				return LocalizationManager.GetTranslation("ERROR_CODE_30042");
			}
		}

		public static string ERROR_CODE_30043
		{
			get
			{
				return LocalizationManager.GetTranslation("ERROR_CODE_30043");
			}
		}

		public static string ERROR_CODE_30045
		{
			get
			{
				return LocalizationManager.GetTranslation("ERROR_CODE_30045");
			}
		}

		public static string ERROR_CODE_30046
		{
			get
			{
				return LocalizationManager.GetTranslation("ERROR_CODE_30046");
			}
		}

		public static string ERROR_CODE_30050
		{
			get
			{
				return LocalizationManager.GetTranslation("ERROR_CODE_30050");
			}
		}

		public static string ERROR_CODE_30051
		{
			get
			{
				return LocalizationManager.GetTranslation("ERROR_CODE_30051");
			}
		}

		public static string ERROR_CODE_30052
		{
			get
			{
				return LocalizationManager.GetTranslation("ERROR_CODE_30052");
			}
		}

		public static string ERROR_CODE_30062
		{
			get
			{
				return LocalizationManager.GetTranslation("ERROR_CODE_30062");
			}
		}

		public static string ERROR_CODE_30090
		{
			get
			{
				return LocalizationManager.GetTranslation("ERROR_CODE_30090");
			}
		}

		public static string ERROR_CODE_30093
		{
			get
			{
				return LocalizationManager.GetTranslation("ERROR_CODE_30093");
			}
		}

		public static string ERROR_CODE_30112
		{
			get
			{
				return LocalizationManager.GetTranslation("ERROR_CODE_30112");
			}
		}

		public static string ERROR_CODE_30120
		{
			get
			{
				return LocalizationManager.GetTranslation("ERROR_CODE_30120");
			}
		}

		public static string ERROR_CODE_30202
		{
			get
			{
				return LocalizationManager.GetTranslation("ERROR_CODE_30202");
			}
		}

		public static string ERROR_CODE_30209
		{
			get
			{
				return LocalizationManager.GetTranslation("ERROR_CODE_30209");
			}
		}

		/// <summary>
		/// ERROR_CODE_306 closes the error keys, after 30209, because at the third digit '6' sorts
		/// above '2'.
		/// </summary>
		public static string ERROR_CODE_306
		{
			get
			{
				return LocalizationManager.GetTranslation("ERROR_CODE_306");
			}
		}

		/// <summary>
		/// EXP_BOOST comes after the ERROR_CODE keys because at the second character 'R' (0x52)
		/// sorts below 'X' (0x58).
		/// </summary>
		public static string EXP_BOOST_DESC
		{
			get
			{
				return LocalizationManager.GetTranslation("EXP_BOOST_DESC");
			}
		}

		/// <summary>
		/// EXP_BOOST_DESC_ITEM sits between EXP_BOOST_DESC and EXP_BOOST_NAME. It extends the DESC
		/// key, so it sorts after it, and "DESC" still precedes "NAME". It is a separate key with
		/// its own lookup.
		/// </summary>
		public static string EXP_BOOST_DESC_ITEM
		{
			get
			{
				return LocalizationManager.GetTranslation("EXP_BOOST_DESC_ITEM");
			}
		}

		public static string EXP_BOOST_NAME
		{
			get
			{
				return LocalizationManager.GetTranslation("EXP_BOOST_NAME");
			}
		}

		/// <summary>
		/// FEAST starts the F keys and precedes FERVOR because at the second character 'E' ties and
		/// at the third 'A' sorts below 'R'.
		/// </summary>
		public static string FEAST_DESC
		{
			get
			{
				return LocalizationManager.GetTranslation("FEAST_DESC");
			}
		}

		public static string FEAST_NAME
		{
			get
			{
				return LocalizationManager.GetTranslation("FEAST_NAME");
			}
		}

		public static string FERVOR_DESC
		{
			get
			{
				return LocalizationManager.GetTranslation("FERVOR_DESC");
			}
		}

		/// <summary>
		/// FERVOR_NAME is the last member here and follows FERVOR_DESC under the DESC-before-NAME
		/// rule. Like every getter above, it returns the lookup result without checking it.
		/// </summary>
		public static string FERVOR_NAME
		{
			get
			{
				return LocalizationManager.GetTranslation("FERVOR_NAME");
			}
		}
    }
}
