/*
 * Shared game-wide numeric limits, default player values and outside page addresses.
 */
using System;
public class GameConst
    {
        public const int MAX_TIER = 6;
        public const int MAX_STEP_TUTORIAL = 10;
        public const int MAX_SLOT_CHEST = 4;
		public const int MAX_LENGTH_SHORT_MESSAGE = 99999;
        public const int DEFAULT_CHARACTER_ID = 1010301;
        public const string PREFIX_DEFAULT_NICK_NAME = "Guest";
    public const int MIN_LEVEL_PVE = 4;
    public const int MAX_SORT_ORDER = 500;
    public const int TOWER_KEY_COST = 5;
    public const float TIME_DELAY_SHOW_INFO = 0.75f;
    public const int PRICE_PUSCHASE_LEVEL = 15;
    /// <summary>
    /// Web addresses for social, support and legal pages, with one app-scheme address for the same
    /// social page.
    /// </summary>
    public const string linkFacebook = "https://www.facebook.com/examplepage/";
    public const string linkFacebook_App = "fb://page/000000000000000";
    public const string linkYouTube = "http://www.youtube.com/channel/EXAMPLE_CHANNEL_ID?sub_confirmation=1";
    public const string linkReddit = "https://www.reddit.com/r/examplecommunity/";
    public const string linkTwitter = "https://twitter.com/examplehandle?ref_src=twsrc%5Etfw";
    public const string linkDiscord = "https://discord.gg/example";
    public const string linkSupport = "https://help.example/hc/en-us/categories/360000889214-Ability-Draft";
    public const string linkTermOfService = "https://studio.example/page/terms-of-use";
    public const string linkPrivacyPolice = "https://studio.example/page/privacy-policy";

    /// <summary>
    /// Static rather than const, so it can be assigned at runtime.
    /// </summary>
    public static string APP_STORE_ID = "APP_STORE_ID_PLACEHOLDER"; 
    /// <summary>
    /// DateTime has no const form, hence a static field; its Kind is Unspecified, so take care when
    /// comparing it with UTC or local times.
    /// </summary>
    public static DateTime GAME_PAST_TIME = new DateTime(2018, 10, 01, 0,0,0);
}
