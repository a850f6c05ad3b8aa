/*
 * Exposes localized text as static string properties, one per translation term, so callers can
 * write ScriptLocalization.GOLD_AXE_NAME instead of passing a term key by hand. Every property
 * here is a read-only getter. Its only step is a call to LocalizationManager.GetTranslation with a
 * fixed key, and nothing is stored between reads, so each access reflects the language the
 * localization system has selected at that moment. Properties are grouped by key prefix, such as
 * the GOLD_ and IRON_ equipment terms and the INV_ terms, and appear in ordinal order of their key
 * strings.
 */
namespace I2.Loc
{
	public static partial class ScriptLocalization
	{
		/// <summary>
		/// Each property pairs a C# name with a term key, and in most entries the two are spelled
		/// the same. The lookup uses only the quoted key, so renaming the property leaves the
		/// fetched text unchanged, while editing the string switches to a different term.
		/// </summary>
		public static string FINAL_EXPLOSION_DESC
		{
			// The getter calls GetTranslation on every read rather than holding a field. A caller
			// that stores the returned string in its own variable keeps the old language's text
			// after a language change, while rereading the property picks up the new one.
			get{ return LocalizationManager.GetTranslation("FINAL_EXPLOSION_DESC"); }
		}

		/// <summary>
		/// DESC and NAME keys come in pairs for the same subject. Because 'D' (68) is below 'N'
		/// (78), the description entry is listed first in every pair shown.
		/// </summary>
		public static string FINAL_EXPLOSION_NAME
		{
			get{ return LocalizationManager.GetTranslation("FINAL_EXPLOSION_NAME"); }
		}

		/// <summary>
		/// GALEN_DESC and GALEN_NAME are separate terms, and each getter performs its own
		/// independent lookup, so editing the text of one key has no effect on the other.
		/// </summary>
		public static string GALEN_DESC
		{
			get{ return LocalizationManager.GetTranslation("GALEN_DESC"); }
		}

		public static string GALEN_NAME
		{
			get{ return LocalizationManager.GetTranslation("GALEN_NAME"); }
		}

		/// <summary>
		/// GOLDEN_CHEST_NAME precedes the GOLD_ entries because ordinal comparison reaches the
		/// fifth character, where 'E' (69) is below '_' (95). A new key placed by the same
		/// character-code rule keeps the ordering consistent.
		/// </summary>
		public static string GOLDEN_CHEST_NAME
		{
			get{ return LocalizationManager.GetTranslation("GOLDEN_CHEST_NAME"); }
		}

		/// <summary>
		/// The GOLD_ equipment terms cover eleven items: amulet, armor, axe, boots, crossbow, fist,
		/// gloves, greatsword, helmet, rifle and scepter. Each has a DESC and a NAME key, and the
		/// IRON_ block further down has the same eleven items with the same two suffixes.
		/// </summary>
		public static string GOLD_AMULET_DESC
		{
			get{ return LocalizationManager.GetTranslation("GOLD_AMULET_DESC"); }
		}

		public static string GOLD_AMULET_NAME
		{
			get{ return LocalizationManager.GetTranslation("GOLD_AMULET_NAME"); }
		}

		public static string GOLD_ARMOR_DESC
		{
			get{ return LocalizationManager.GetTranslation("GOLD_ARMOR_DESC"); }
		}

		public static string GOLD_ARMOR_NAME
		{
			get{ return LocalizationManager.GetTranslation("GOLD_ARMOR_NAME"); }
		}

		public static string GOLD_AXE_DESC
		{
			get{ return LocalizationManager.GetTranslation("GOLD_AXE_DESC"); }
		}

		public static string GOLD_AXE_NAME
		{
			get{ return LocalizationManager.GetTranslation("GOLD_AXE_NAME"); }
		}

		public static string GOLD_BOOTS_DESC
		{
			get{ return LocalizationManager.GetTranslation("GOLD_BOOTS_DESC"); }
		}

		public static string GOLD_BOOTS_NAME
		{
			get{ return LocalizationManager.GetTranslation("GOLD_BOOTS_NAME"); }
		}

		public static string GOLD_CROSSBOW_DESC
		{
			get{ return LocalizationManager.GetTranslation("GOLD_CROSSBOW_DESC"); }
		}

		public static string GOLD_CROSSBOW_NAME
		{
			get{ return LocalizationManager.GetTranslation("GOLD_CROSSBOW_NAME"); }
		}

		public static string GOLD_FIST_DESC
		{
			get{ return LocalizationManager.GetTranslation("GOLD_FIST_DESC"); }
		}

		public static string GOLD_FIST_NAME
		{
			get{ return LocalizationManager.GetTranslation("GOLD_FIST_NAME"); }
		}

		public static string GOLD_GLOVES_DESC
		{
			get{ return LocalizationManager.GetTranslation("GOLD_GLOVES_DESC"); }
		}

		public static string GOLD_GLOVES_NAME
		{
			get{ return LocalizationManager.GetTranslation("GOLD_GLOVES_NAME"); }
		}

		public static string GOLD_GREATSWORD_DESC
		{
			get{ return LocalizationManager.GetTranslation("GOLD_GREATSWORD_DESC"); }
		}

		public static string GOLD_GREATSWORD_NAME
		{
			get{ return LocalizationManager.GetTranslation("GOLD_GREATSWORD_NAME"); }
		}

		public static string GOLD_HELMET_DESC
		{
			get{ return LocalizationManager.GetTranslation("GOLD_HELMET_DESC"); }
		}

		public static string GOLD_HELMET_NAME
		{
			get{ return LocalizationManager.GetTranslation("GOLD_HELMET_NAME"); }
		}

		public static string GOLD_III_NAME
		{
			get{ return LocalizationManager.GetTranslation("GOLD_III_NAME"); }
		}

		public static string GOLD_II_NAME
		{
			get{ return LocalizationManager.GetTranslation("GOLD_II_NAME"); }
		}

		public static string GOLD_I_NAME
		{
			get{ return LocalizationManager.GetTranslation("GOLD_I_NAME"); }
		}

		/// <summary>
		/// GOLD_NAME has no numeral and comes after the numbered keys because, right after GOLD_,
		/// 'N' (78) is above 'I' (73). It comes before GOLD_RIFLE_ because 'N' is below 'R' (82).
		/// </summary>
		public static string GOLD_NAME
		{
			get{ return LocalizationManager.GetTranslation("GOLD_NAME"); }
		}

		public static string GOLD_RIFLE_DESC
		{
			get{ return LocalizationManager.GetTranslation("GOLD_RIFLE_DESC"); }
		}

		public static string GOLD_RIFLE_NAME
		{
			get{ return LocalizationManager.GetTranslation("GOLD_RIFLE_NAME"); }
		}

		public static string GOLD_SCEPTER_DESC
		{
			get{ return LocalizationManager.GetTranslation("GOLD_SCEPTER_DESC"); }
		}

		public static string GOLD_SCEPTER_NAME
		{
			get{ return LocalizationManager.GetTranslation("GOLD_SCEPTER_NAME"); }
		}

		/// <summary>
		/// HANDFUL_OF_CRYPTOS_NAME has only a NAME term among these entries, with no matching DESC
		/// property.
		/// </summary>
		public static string HANDFUL_OF_CRYPTOS_NAME
		{
			get{ return LocalizationManager.GetTranslation("HANDFUL_OF_CRYPTOS_NAME"); }
		}

		public static string HOOK_DESC
		{
			get{ return LocalizationManager.GetTranslation("HOOK_DESC"); }
		}

		public static string HOOK_NAME
		{
			get{ return LocalizationManager.GetTranslation("HOOK_NAME"); }
		}

		/// <summary>
		/// IMMORTAL_CHEST_NAME, like GOLDEN_CHEST_NAME, exposes a name only; no chest DESC key
		/// appears among these entries.
		/// </summary>
		public static string IMMORTAL_CHEST_NAME
		{
			get{ return LocalizationManager.GetTranslation("IMMORTAL_CHEST_NAME"); }
		}

		/// <summary>
		/// INTERVENTION_DESC and INTERVENTION_NAME are ordinary DESC and NAME lookups. The INV_
		/// block that follows sorts after them because, at the third character, 'V' (86) is above
		/// 'T' (84).
		/// </summary>
		public static string INTERVENTION_DESC
		{
			get{ return LocalizationManager.GetTranslation("INTERVENTION_DESC"); }
		}

		public static string INTERVENTION_NAME
		{
			get{ return LocalizationManager.GetTranslation("INTERVENTION_NAME"); }
		}

		/// <summary>
		/// From here to INV_X4, every key string starts with INV_, and the keys are ordinal-sorted
		/// within the block. The few entries whose key text differs from the property name are
		/// noted where they occur.
		/// </summary>
		public static string INV_AIRBORNE
		{
			get{ return LocalizationManager.GetTranslation("INV_AIRBORNE"); }
		}

		public static string INV_ARHIES
		{
			get{ return LocalizationManager.GetTranslation("INV_ARHIES"); }
		}

		/// <summary>
		/// INV_ATKRANGE and INV_ATKRANGEPLUS are two distinct terms even though one key is a prefix
		/// of the other. Each getter passes its full key, so the shorter key is not used in place
		/// of the longer one.
		/// </summary>
		public static string INV_ATKRANGE
		{
			get{ return LocalizationManager.GetTranslation("INV_ATKRANGE"); }
		}

		public static string INV_ATKRANGEPLUS
		{
			get{ return LocalizationManager.GetTranslation("INV_ATKRANGEPLUS"); }
		}

		public static string INV_ATTACKDAMAGERES
		{
			get{ return LocalizationManager.GetTranslation("INV_ATTACKDAMAGERES"); }
		}

		/// <summary>
		/// INV_ATTACKSPD sorts ahead of INV_ATTACK_DAMAGE because, after INV_ATTACK, 'S' (83) is
		/// below '_' (95). It is also a separate term from INV_ATTACK_SPEED a few entries later, so
		/// text changed under one key is not seen through the other.
		/// </summary>
		public static string INV_ATTACKSPD
		{
			get{ return LocalizationManager.GetTranslation("INV_ATTACKSPD"); }
		}

		public static string INV_ATTACKSPDPERCENT
		{
			get{ return LocalizationManager.GetTranslation("INV_ATTACKSPDPERCENT"); }
		}

		public static string INV_ATTACK_DAMAGE
		{
			get{ return LocalizationManager.GetTranslation("INV_ATTACK_DAMAGE"); }
		}

		public static string INV_ATTACK_SPEED
		{
			get{ return LocalizationManager.GetTranslation("INV_ATTACK_SPEED"); }
		}

		/// <summary>
		/// The INV_BONUS run holds keys that parallel plain INV_ keys further on, such as
		/// INV_BONUSCRITCHANCE beside INV_CRITCHANCE and INV_BONUSSPELLVAMP beside INV_SPELLVAMP.
		/// Each is looked up on its own, and no getter builds one string from another.
		/// </summary>
		public static string INV_BONUSATKDAMAGEREDUCTION
		{
			get{ return LocalizationManager.GetTranslation("INV_BONUSATKDAMAGEREDUCTION"); }
		}

		public static string INV_BONUSCLEAVEDAMAGE
		{
			get{ return LocalizationManager.GetTranslation("INV_BONUSCLEAVEDAMAGE"); }
		}

		public static string INV_BONUSCOOLDOWNREDUCTION
		{
			get{ return LocalizationManager.GetTranslation("INV_BONUSCOOLDOWNREDUCTION"); }
		}

		public static string INV_BONUSCRITCHANCE
		{
			get{ return LocalizationManager.GetTranslation("INV_BONUSCRITCHANCE"); }
		}

		public static string INV_BONUSCRITDAMAGE
		{
			get{ return LocalizationManager.GetTranslation("INV_BONUSCRITDAMAGE"); }
		}

		public static string INV_BONUSDAMAGE
		{
			get{ return LocalizationManager.GetTranslation("INV_BONUSDAMAGE"); }
		}

		public static string INV_BONUSEVASION
		{
			get{ return LocalizationManager.GetTranslation("INV_BONUSEVASION"); }
		}

		public static string INV_BONUSEXP
		{
			get{ return LocalizationManager.GetTranslation("INV_BONUSEXP"); }
		}

		public static string INV_BONUSGOLD
		{
			get{ return LocalizationManager.GetTranslation("INV_BONUSGOLD"); }
		}

		public static string INV_BONUSINCRATKRANGE
		{
			get{ return LocalizationManager.GetTranslation("INV_BONUSINCRATKRANGE"); }
		}

		public static string INV_BONUSINCRATKSPD
		{
			get{ return LocalizationManager.GetTranslation("INV_BONUSINCRATKSPD"); }
		}

		/// <summary>
		/// INV_BONUSINCRCARRYWEIGHT and INV_BONUSINCRWEIGHT are distinct keys. Using the wrong
		/// property compiles without complaint and simply returns the other term's text.
		/// </summary>
		public static string INV_BONUSINCRCARRYWEIGHT
		{
			get{ return LocalizationManager.GetTranslation("INV_BONUSINCRCARRYWEIGHT"); }
		}

		public static string INV_BONUSINCRPUSHBACK
		{
			get{ return LocalizationManager.GetTranslation("INV_BONUSINCRPUSHBACK"); }
		}

		public static string INV_BONUSINCRWEIGHT
		{
			get{ return LocalizationManager.GetTranslation("INV_BONUSINCRWEIGHT"); }
		}

		public static string INV_BONUSLIFESTEAL
		{
			get{ return LocalizationManager.GetTranslation("INV_BONUSLIFESTEAL"); }
		}

		public static string INV_BONUSMAXHPPERCENT
		{
			get{ return LocalizationManager.GetTranslation("INV_BONUSMAXHPPERCENT"); }
		}

		public static string INV_BONUSMOVSPEED
		{
			get{ return LocalizationManager.GetTranslation("INV_BONUSMOVSPEED"); }
		}

		public static string INV_BONUSPUSHBACK
		{
			get{ return LocalizationManager.GetTranslation("INV_BONUSPUSHBACK"); }
		}

		public static string INV_BONUSREDUCECCTIME
		{
			get{ return LocalizationManager.GetTranslation("INV_BONUSREDUCECCTIME"); }
		}

		public static string INV_BONUSRESISTPUSHBACK
		{
			get{ return LocalizationManager.GetTranslation("INV_BONUSRESISTPUSHBACK"); }
		}

		public static string INV_BONUSSPELLAMPLIFICATION
		{
			get{ return LocalizationManager.GetTranslation("INV_BONUSSPELLAMPLIFICATION"); }
		}

		public static string INV_BONUSSPELLDAMAGERESIST
		{
			get{ return LocalizationManager.GetTranslation("INV_BONUSSPELLDAMAGERESIST"); }
		}

		public static string INV_BONUSSPELLVAMP
		{
			get{ return LocalizationManager.GetTranslation("INV_BONUSSPELLVAMP"); }
		}

		public static string INV_BONUSTHORN
		{
			get{ return LocalizationManager.GetTranslation("INV_BONUSTHORN"); }
		}

		public static string INV_BULK_SALE
		{
			get{ return LocalizationManager.GetTranslation("INV_BULK_SALE"); }
		}

		public static string INV_BURNING
		{
			get{ return LocalizationManager.GetTranslation("INV_BURNING"); }
		}

		/// <summary>
		/// INV_CARRY_WEIGHT is separate from INV_WEIGHT near the end of this block and from both
		/// INV_BONUSINCR weight keys above.
		/// </summary>
		public static string INV_CARRY_WEIGHT
		{
			get{ return LocalizationManager.GetTranslation("INV_CARRY_WEIGHT"); }
		}

		public static string INV_CASTRANGE
		{
			get{ return LocalizationManager.GetTranslation("INV_CASTRANGE"); }
		}

		public static string INV_CASTTIME
		{
			get{ return LocalizationManager.GetTranslation("INV_CASTTIME"); }
		}

		public static string INV_CHANCE
		{
			get{ return LocalizationManager.GetTranslation("INV_CHANCE"); }
		}

		public static string INV_CHANGE_HERO
		{
			get{ return LocalizationManager.GetTranslation("INV_CHANGE_HERO"); }
		}

		public static string INV_CHARM
		{
			get{ return LocalizationManager.GetTranslation("INV_CHARM"); }
		}

		public static string INV_COOLDOWN
		{
			get{ return LocalizationManager.GetTranslation("INV_COOLDOWN"); }
		}

		/// <summary>
		/// INV_COOLDOWNREDUCTION and INV_COOLDOWN_REDUCTION differ by one underscore in both the
		/// property name and the key, and each reaches its own term. The compiler accepts either
		/// one, so the choice made at a call site decides which translation appears.
		/// </summary>
		public static string INV_COOLDOWNREDUCTION
		{
			get{ return LocalizationManager.GetTranslation("INV_COOLDOWNREDUCTION"); }
		}

		public static string INV_COOLDOWN_REDUCTION
		{
			get{ return LocalizationManager.GetTranslation("INV_COOLDOWN_REDUCTION"); }
		}

		public static string INV_CRITCHANCE
		{
			get{ return LocalizationManager.GetTranslation("INV_CRITCHANCE"); }
		}

		public static string INV_CRITDAMAGE
		{
			get{ return LocalizationManager.GetTranslation("INV_CRITDAMAGE"); }
		}

		/// <summary>
		/// INV_CRITICAL_RATE is a third key beside INV_CRITCHANCE and INV_CRITDAMAGE. It sorts
		/// after them because, after INV_CRIT, 'I' (73) is above both 'C' (67) and 'D' (68).
		/// </summary>
		public static string INV_CRITICAL_RATE
		{
			get{ return LocalizationManager.GetTranslation("INV_CRITICAL_RATE"); }
		}

		public static string INV_DAMAGE
		{
			get{ return LocalizationManager.GetTranslation("INV_DAMAGE"); }
		}

		public static string INV_DAMAGEPERCENT
		{
			get{ return LocalizationManager.GetTranslation("INV_DAMAGEPERCENT"); }
		}

		public static string INV_DAMAGEPERSEC
		{
			get{ return LocalizationManager.GetTranslation("INV_DAMAGEPERSEC"); }
		}

		public static string INV_DAMAGERETURN
		{
			get{ return LocalizationManager.GetTranslation("INV_DAMAGERETURN"); }
		}

		public static string INV_DURATION
		{
			get{ return LocalizationManager.GetTranslation("INV_DURATION"); }
		}

		public static string INV_EFFECTRANGE
		{
			get{ return LocalizationManager.GetTranslation("INV_EFFECTRANGE"); }
		}

		public static string INV_ENHANCE
		{
			get{ return LocalizationManager.GetTranslation("INV_ENHANCE"); }
		}

		public static string INV_ENHANCE_LEVEL
		{
			get{ return LocalizationManager.GetTranslation("INV_ENHANCE_LEVEL"); }
		}

		public static string INV_ENTANGLING
		{
			get{ return LocalizationManager.GetTranslation("INV_ENTANGLING"); }
		}

		public static string INV_EQUIP
		{
			get{ return LocalizationManager.GetTranslation("INV_EQUIP"); }
		}

		public static string INV_EQUIPMENT
		{
			get{ return LocalizationManager.GetTranslation("INV_EQUIPMENT"); }
		}

		/// <summary>
		/// INV_EXPBONUS and INV_GOLDBONUS put the words in the opposite order from INV_BONUSEXP and
		/// INV_BONUSGOLD in the run above. They are four separate keys, not aliases of one another.
		/// </summary>
		public static string INV_EXPBONUS
		{
			get{ return LocalizationManager.GetTranslation("INV_EXPBONUS"); }
		}

		/// <summary>
		/// The property name INV_FALL_DOWN differs from its key, "INV_FALL DOWN", which contains a
		/// space. A C# identifier cannot hold a space, so the underscore exists only in the name. A
		/// search for the key spelled with an underscore will not find this term, and the
		/// translation data has to keep the space for the lookup to match.
		/// </summary>
		public static string INV_FALL_DOWN
		{
			get{ return LocalizationManager.GetTranslation("INV_FALL DOWN"); }
		}

		public static string INV_FIGHTER_COLLECTION
		{
			get{ return LocalizationManager.GetTranslation("INV_FIGHTER_COLLECTION"); }
		}

		public static string INV_FIGHTER_DAMAGE
		{
			get{ return LocalizationManager.GetTranslation("INV_FIGHTER_DAMAGE"); }
		}

		public static string INV_FIGHTER_STATS
		{
			get{ return LocalizationManager.GetTranslation("INV_FIGHTER_STATS"); }
		}

		public static string INV_FIGHT_INFO
		{
			get{ return LocalizationManager.GetTranslation("INV_FIGHT_INFO"); }
		}

		public static string INV_FLEE
		{
			get{ return LocalizationManager.GetTranslation("INV_FLEE"); }
		}

		public static string INV_GEAR
		{
			get{ return LocalizationManager.GetTranslation("INV_GEAR"); }
		}

		public static string INV_GOLDBONUS
		{
			get{ return LocalizationManager.GetTranslation("INV_GOLDBONUS"); }
		}

		public static string INV_HEAL
		{
			get{ return LocalizationManager.GetTranslation("INV_HEAL"); }
		}

		public static string INV_HEALPERCENT
		{
			get{ return LocalizationManager.GetTranslation("INV_HEALPERCENT"); }
		}

		public static string INV_HEALPERCENTSEC
		{
			get{ return LocalizationManager.GetTranslation("INV_HEALPERCENTSEC"); }
		}

		public static string INV_HEALPERSEC
		{
			get{ return LocalizationManager.GetTranslation("INV_HEALPERSEC"); }
		}

		public static string INV_HERO
		{
			get{ return LocalizationManager.GetTranslation("INV_HERO"); }
		}

		public static string INV_HERO_LIST
		{
			get{ return LocalizationManager.GetTranslation("INV_HERO_LIST"); }
		}

		public static string INV_HERO_TALENT
		{
			get{ return LocalizationManager.GetTranslation("INV_HERO_TALENT"); }
		}

		/// <summary>
		/// INV_HIT_SPEED__ ends in two underscores because its key, "INV_HIT_SPEED_%", ends in a
		/// percent sign, which an identifier cannot contain. The lookup uses the percent form, so
		/// the key string, not the property name, is what has to match the translation data.
		/// </summary>
		public static string INV_HIT_SPEED__
		{
			get{ return LocalizationManager.GetTranslation("INV_HIT_SPEED_%"); }
		}

		public static string INV_HP
		{
			get{ return LocalizationManager.GetTranslation("INV_HP"); }
		}

		public static string INV_HPMIN
		{
			get{ return LocalizationManager.GetTranslation("INV_HPMIN"); }
		}

		public static string INV_HURLBOULDER
		{
			get{ return LocalizationManager.GetTranslation("INV_HURLBOULDER"); }
		}

		public static string INV_INFOCOUNT
		{
			get{ return LocalizationManager.GetTranslation("INV_INFOCOUNT"); }
		}

		public static string INV_INNATE_ABILITY_LOCKED
		{
			get{ return LocalizationManager.GetTranslation("INV_INNATE_ABILITY_LOCKED"); }
		}

		public static string INV_KNOCKBACK
		{
			get{ return LocalizationManager.GetTranslation("INV_KNOCKBACK"); }
		}

		public static string INV_LIFESTEALPERCENT
		{
			get{ return LocalizationManager.GetTranslation("INV_LIFESTEALPERCENT"); }
		}

		public static string INV_MATERIAL
		{
			get{ return LocalizationManager.GetTranslation("INV_MATERIAL"); }
		}

		public static string INV_MAXHPPERCENT
		{
			get{ return LocalizationManager.GetTranslation("INV_MAXHPPERCENT"); }
		}

		/// <summary>
		/// INV_MOVEMENT_SPEED, INV_MOVSPD and INV_MOVSPDPERCENT are three separate keys, and so is
		/// INV_BONUSMOVSPEED above. Sharing a word does not make them aliases.
		/// </summary>
		public static string INV_MOVEMENT_SPEED
		{
			get{ return LocalizationManager.GetTranslation("INV_MOVEMENT_SPEED"); }
		}

		public static string INV_MOVSPD
		{
			get{ return LocalizationManager.GetTranslation("INV_MOVSPD"); }
		}

		public static string INV_MOVSPDPERCENT
		{
			get{ return LocalizationManager.GetTranslation("INV_MOVSPDPERCENT"); }
		}

		public static string INV_NUMBLAST
		{
			get{ return LocalizationManager.GetTranslation("INV_NUMBLAST"); }
		}

		public static string INV_NUMCLONE
		{
			get{ return LocalizationManager.GetTranslation("INV_NUMCLONE"); }
		}

		public static string INV_PUSHBACKDIST
		{
			get{ return LocalizationManager.GetTranslation("INV_PUSHBACKDIST"); }
		}

		public static string INV_PUSHBACKDISTRES
		{
			get{ return LocalizationManager.GetTranslation("INV_PUSHBACKDISTRES"); }
		}

		public static string INV_PUSHDURATION
		{
			get{ return LocalizationManager.GetTranslation("INV_PUSHDURATION"); }
		}

		/// <summary>
		/// INV_PUSH_BACK_DISTANCE sorts after INV_PUSHDURATION because, after INV_PUSH, '_' (95) is
		/// above 'D' (68). It is a different term from INV_PUSHBACKDIST even though the words
		/// match.
		/// </summary>
		public static string INV_PUSH_BACK_DISTANCE
		{
			get{ return LocalizationManager.GetTranslation("INV_PUSH_BACK_DISTANCE"); }
		}

		public static string INV_REDUCECCTIME
		{
			get{ return LocalizationManager.GetTranslation("INV_REDUCECCTIME"); }
		}

		public static string INV_RESIST
		{
			get{ return LocalizationManager.GetTranslation("INV_RESIST"); }
		}

		public static string INV_ROOT
		{
			get{ return LocalizationManager.GetTranslation("INV_ROOT"); }
		}

		public static string INV_SELECT_ALL_TIER
		{
			get{ return LocalizationManager.GetTranslation("INV_SELECT_ALL_TIER"); }
		}

		public static string INV_SELFDMGPERCENT
		{
			get{ return LocalizationManager.GetTranslation("INV_SELFDMGPERCENT"); }
		}

		public static string INV_SHARDSPLIT
		{
			get{ return LocalizationManager.GetTranslation("INV_SHARDSPLIT"); }
		}

		public static string INV_SILENCE
		{
			get{ return LocalizationManager.GetTranslation("INV_SILENCE"); }
		}

		public static string INV_SLOW
		{
			get{ return LocalizationManager.GetTranslation("INV_SLOW"); }
		}

		public static string INV_SPELLAMP
		{
			get{ return LocalizationManager.GetTranslation("INV_SPELLAMP"); }
		}

		public static string INV_SPELLDMG
		{
			get{ return LocalizationManager.GetTranslation("INV_SPELLDMG"); }
		}

		public static string INV_SPELLDMGRES
		{
			get{ return LocalizationManager.GetTranslation("INV_SPELLDMGRES"); }
		}

		public static string INV_SPELLVAMP
		{
			get{ return LocalizationManager.GetTranslation("INV_SPELLVAMP"); }
		}

		/// <summary>
		/// INV_SPELL_DAMAGE follows INV_SPELLVAMP because, after INV_SPELL, '_' (95) is above 'V'
		/// (86). It is not the same term as INV_SPELLDMG.
		/// </summary>
		public static string INV_SPELL_DAMAGE
		{
			get{ return LocalizationManager.GetTranslation("INV_SPELL_DAMAGE"); }
		}

		public static string INV_STAR_UP
		{
			get{ return LocalizationManager.GetTranslation("INV_STAR_UP"); }
		}

		public static string INV_STUN
		{
			get{ return LocalizationManager.GetTranslation("INV_STUN"); }
		}

		public static string INV_SUMMON
		{
			get{ return LocalizationManager.GetTranslation("INV_SUMMON"); }
		}

		public static string INV_SUMMONLEVEL
		{
			get{ return LocalizationManager.GetTranslation("INV_SUMMONLEVEL"); }
		}

		public static string INV_SWAP
		{
			get{ return LocalizationManager.GetTranslation("INV_SWAP"); }
		}

		public static string INV_TAUNT
		{
			get{ return LocalizationManager.GetTranslation("INV_TAUNT"); }
		}

		public static string INV_UNEQUIP
		{
			get{ return LocalizationManager.GetTranslation("INV_UNEQUIP"); }
		}

		public static string INV_UPGRADE_LEVEL
		{
			get{ return LocalizationManager.GetTranslation("INV_UPGRADE_LEVEL"); }
		}

		public static string INV_WEIGHT
		{
			get{ return LocalizationManager.GetTranslation("INV_WEIGHT"); }
		}

		/// <summary>
		/// INV_X2, INV_X3 and INV_X4 are separate keys. Nothing among these entries builds a key
		/// from a number, so each one has to be named directly.
		/// </summary>
		public static string INV_X2
		{
			get{ return LocalizationManager.GetTranslation("INV_X2"); }
		}

		public static string INV_X3
		{
			get{ return LocalizationManager.GetTranslation("INV_X3"); }
		}

		public static string INV_X4
		{
			get{ return LocalizationManager.GetTranslation("INV_X4"); }
		}

		/// <summary>
		/// The IRON_ block repeats the GOLD_ item list, amulet through scepter, with a DESC and a
		/// NAME key for each. It has no numbered names and no bare IRON_NAME among these entries.
		/// </summary>
		public static string IRON_AMULET_DESC
		{
			get{ return LocalizationManager.GetTranslation("IRON_AMULET_DESC"); }
		}

		public static string IRON_AMULET_NAME
		{
			get{ return LocalizationManager.GetTranslation("IRON_AMULET_NAME"); }
		}

		public static string IRON_ARMOR_DESC
		{
			get{ return LocalizationManager.GetTranslation("IRON_ARMOR_DESC"); }
		}

		public static string IRON_ARMOR_NAME
		{
			get{ return LocalizationManager.GetTranslation("IRON_ARMOR_NAME"); }
		}

		public static string IRON_AXE_DESC
		{
			get{ return LocalizationManager.GetTranslation("IRON_AXE_DESC"); }
		}

		public static string IRON_AXE_NAME
		{
			get{ return LocalizationManager.GetTranslation("IRON_AXE_NAME"); }
		}

		public static string IRON_BOOTS_DESC
		{
			get{ return LocalizationManager.GetTranslation("IRON_BOOTS_DESC"); }
		}

		public static string IRON_BOOTS_NAME
		{
			get{ return LocalizationManager.GetTranslation("IRON_BOOTS_NAME"); }
		}

		public static string IRON_CROSSBOW_DESC
		{
			get{ return LocalizationManager.GetTranslation("IRON_CROSSBOW_DESC"); }
		}

		public static string IRON_CROSSBOW_NAME
		{
			get{ return LocalizationManager.GetTranslation("IRON_CROSSBOW_NAME"); }
		}

		public static string IRON_FIST_DESC
		{
			get{ return LocalizationManager.GetTranslation("IRON_FIST_DESC"); }
		}

		public static string IRON_FIST_NAME
		{
			get{ return LocalizationManager.GetTranslation("IRON_FIST_NAME"); }
		}

		public static string IRON_GLOVES_DESC
		{
			get{ return LocalizationManager.GetTranslation("IRON_GLOVES_DESC"); }
		}

		public static string IRON_GLOVES_NAME
		{
			get{ return LocalizationManager.GetTranslation("IRON_GLOVES_NAME"); }
		}

		public static string IRON_GREATSWORD_DESC
		{
			get{ return LocalizationManager.GetTranslation("IRON_GREATSWORD_DESC"); }
		}

		public static string IRON_GREATSWORD_NAME
		{
			get{ return LocalizationManager.GetTranslation("IRON_GREATSWORD_NAME"); }
		}

		public static string IRON_HELMET_DESC
		{
			get{ return LocalizationManager.GetTranslation("IRON_HELMET_DESC"); }
		}

		public static string IRON_HELMET_NAME
		{
			get{ return LocalizationManager.GetTranslation("IRON_HELMET_NAME"); }
		}

		public static string IRON_RIFLE_DESC
		{
			get{ return LocalizationManager.GetTranslation("IRON_RIFLE_DESC"); }
		}

		public static string IRON_RIFLE_NAME
		{
			get{ return LocalizationManager.GetTranslation("IRON_RIFLE_NAME"); }
		}

		public static string IRON_SCEPTER_DESC
		{
			get{ return LocalizationManager.GetTranslation("IRON_SCEPTER_DESC"); }
		}

		public static string IRON_SCEPTER_NAME
		{
			get{ return LocalizationManager.GetTranslation("IRON_SCEPTER_NAME"); }
		}

		/// <summary>
		/// JILL_DESC and JILL_NAME form a DESC and NAME pair, like GALEN above, and each is looked
		/// up independently.
		/// </summary>
		public static string JILL_DESC
		{
			get{ return LocalizationManager.GetTranslation("JILL_DESC"); }
		}

		public static string JILL_NAME
		{
			get{ return LocalizationManager.GetTranslation("JILL_NAME"); }
		}

		/// <summary>
		/// KAIOKEN_DESC and KAIOKEN_NAME follow the same pair pattern. Each read returns the text
		/// for the language that is current at the moment of the read.
		/// </summary>
		public static string KAIOKEN_DESC
		{
			get{ return LocalizationManager.GetTranslation("KAIOKEN_DESC"); }
		}

		public static string KAIOKEN_NAME
		{
			get{ return LocalizationManager.GetTranslation("KAIOKEN_NAME"); }
		}

		public static string KAMEHAMEHA_DESC
		{
			get{ return LocalizationManager.GetTranslation("KAMEHAMEHA_DESC"); }
		}

		/// <summary>
		/// KAMEHAMEHA_NAME is the last entry. Any key added here needs both a property and a
		/// matching term in the translation data, because the getter returns only what
		/// GetTranslation finds for that exact string.
		/// </summary>
		public static string KAMEHAMEHA_NAME
		{
			get{ return LocalizationManager.GetTranslation("KAMEHAMEHA_NAME"); }
		}
	}
}
