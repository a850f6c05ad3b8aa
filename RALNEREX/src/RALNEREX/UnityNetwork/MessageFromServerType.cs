/*
 * Integer codes for message kinds: MessageFromServerType for incoming messages and MessageToServer
 * for outgoing ones. Each member has an explicit value, grouped into numeric bands, so reordering
 * or inserting members keeps existing codes unchanged.
 */
namespace RALNEREX.UnityNetwork
{
    public enum MessageFromServerType
    {
        /// <summary>
        /// NONE at -1 stays distinct from UNKNOWN at 0, and UNKNOWN is also the default value of an
        /// uninitialized field of this enum.
        /// </summary>
        NONE = -1,
        UNKNOWN = 0,
        TEST = 1,
        SYNC_VIRTUAL_CURRENCY = 50,
        UPDATE_USER_DATA = 100,
        UPDATE_COMMON_DATA = 101,
        UPDATE_BATTLEPASS_DATA = 102,
        UPDATE_LEADERBOARD = 110,
        UPDATE_ITEM_CUSTOM_DATA = 120,

        UPDATE_LOG_CHAT = 200,

        NOTI_UPDATE_INVENTORY = 250,

        MEMBER_JOINED_CLAN = 500,
        MEMBER_LEFT_CLAN = 501,
        MEMBER_PROMOTED = 502,
        MEMBER_DEMOTED = 503,
        CHANGED_CLAN_SETTING = 504,
        NEW_APPLICANT = 505,
        NEW_DONATION_REQUEST = 506,
        RECEIVED_DONATED = 507,

        UPDATE_SHIELD = 600,

        GAME_COUNT_DOWN = 1200,
        END_BATTLE = 1210,

        GAME_COUNT_DOWN_PVE = 1300,
        END_BATTLE_PVE = 1301,
        UPDATE_USER_DATA_PVE = 1302,
        UPDATE_PVE_LEADERBOARD = 1303,

        NEW_SPECIAL_OFFER = 1400,

        #region GLOBAL

        GLOBAL_NOTIFICATION = 5000,
        RESET_SEASON = 5001,
        WEEKLY_BATTLE_PASS = 5002,
        DAILY_RESET = 5003,
        ADS_RESET_TIME_CHEST = 5004,

        #endregion
    }
    
    /// <summary>
    /// Outgoing codes run from 1000 to 1009 and match no value in MessageFromServerType; this enum
    /// has no member at 0, so its default value is unnamed.
    /// </summary>
    public enum MessageToServer
    {
        TEST_MESSAGE = 1000,
        UPDATE_HP = 1001,
        UPDATE_DATA_PURCHASE = 1002,
        LOG_ABILITY_DAMAGE = 1003,
        UPDATE_HP_PVE = 1004,
        PAUSE_GAME = 1005,
        QUIT_GAME = 1006,
        LOG_DAMAGE = 1007,
        LOG_HEAL = 1008,
        SPEED_BATTLE = 1009,
    }
}
