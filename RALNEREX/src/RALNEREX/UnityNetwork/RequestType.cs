namespace RALNEREX.UnityNetwork
{
    /// <summary>
    /// Request ids: (int)RequestType is the message id of packet 1001 both ways, and the client keys
    /// its pending requests by it. The client and the stand-in server compile this one file, so the
    /// numbers only have to be fixed here, grouped in bands by feature.
    /// </summary>
    public enum RequestType
    {
        AUTH_CONNECTION = 1,
        AUTH_RETRY = 2,
        TEST_REQUEST = 9,
        CHANGE_NAME = 10,

        // PVP battle
        MATCHMAKING = 100,
        REFRESH_LIST_OPPONENT = 101,
        FIGHT_OPPONENT = 102,
        READY_BATTLE = 103,
        SKIP_BATTLE = 104,
        REPLACE_OPPONENT = 105,
        REVENGE_USER = 106,
        REMATCH_BATTLE = 107,
        REPLAY_DEFENSE_LOG = 108,
        CLAIM_BATTLE_REWARD = 109,
        ADS_BATTLE_REWARD = 110,

        // PVE tower
        PVE_MATCH = 150,
        READY_BATTLE_PVE = 151,
        VIDEO_REWARD_PVE = 152,
        GET_PVE_LEADERBOARD = 153,
        GET_PVE_MATCH_REPLAY = 154,
        BUY_TOWER_KEY = 155,

        // Inventory
        EQUIP_ABILITY = 200,
        EQUIP_ITEM = 201,
        EQUIP_CHARACTER = 202,
        UPGRADE_LV_ABILITY = 210,
        UPGRADE_LV_CHARACTER = 211,
        UPGRADE_LV_ITEM = 212,
        UPGRADE_STAR_ITEM = 213,
        UPGRADE_ENHANCE_ITEM = 214,

        // Chests and gift boxes
        OPEN_CHEST = 300,
        COUNT_DOWN_CHEST = 301,
        ADS_REDUCE_COUNTDOWN = 302,
        ADS_GET_FREE_CHEST = 303,
        CLAIM_GIFTBOX = 304,

        // Shop
        BUY_GOLD = 400,
        BUY_GEM = 401,
        BUY_BOOSTER = 402,
        BUY_SHIELD = 403,
        REMOVE_SHIELD = 404,
        GET_DAILY_DEAL = 405,
        BUY_DAILY_DEAL = 406,
        REWARD_SUBSCRIPTION = 407,
        VALIDATE_SPECIAL_OFFER = 410,
        REWARD_SPECIAL_OFFER = 411,
        VALIDATE_TIER_PACK = 412,
        REWARD_TIER_PACK = 413,
        VALIDATE_LEVEL_PACK = 414,
        REWARD_LEVEL_PACK = 415,

        // Clan
        CREATE_CLAN = 500,
        CHANGE_CLAN_SETTING = 501,
        SEARCH_CLAN = 502,
        GET_CLAN_INFO = 503,
        JOIN_CLAN = 504,
        LEAVE_CLAN = 505,
        APPLICATION_CLAN = 506,
        INVITATION_CLAN = 507,
        CHANGE_MEMBER_ROLE = 508,
        KICK_MEMBER_CLAN = 509,
        BLOCK_CLAN = 510,
        SEND_MAIL_IN_CLAN = 511,
        GET_CLAN_CHAT = 512,
        CLAN_DONATION = 513,

        GET_LEADERBOARD = 600,

        // Battle pass
        GET_QUEST_BATTLEPASS = 700,
        CLAM_QUEST_BATTLEPASS = 701,
        CLAM_REWARD_BATTLEPASS = 702,
        PUSCHASE_LEVEL_BATTLEPASS = 703,
    }
}
