namespace RALNEREX.UnityNetwork
{
    /// <summary>
    /// The error code at the head of every reply (packet 1001). OK is 0: only then does the client
    /// read the body. Where ServerErrorHandler shows a text ERROR_CODE_n for a code, the code is n;
    /// the rest are numbered in the band of their feature. 4 is what the client reads when no reply
    /// came (GetResponseData), and a reply with 505 makes the client rebuild its connection.
    /// </summary>
    public enum ErrorCode
    {
        OK = 0,
        // Other spellings of OK used by callers.
        Success = OK,
        NO_ERROR = OK,
        NONE = OK,
        None = OK,
        DONE = OK,

        INTERNAL_SERVER_ERROR = 1,

        AUTHEN_FAILED = 100,
        SOMEONE_LOGGED = 101,
        AccountNotFound = 102,

        NOT_ENOUGH_COIN = 200,
        NOT_ENOUGH_GEM = 201,
        NOT_ENOUGH_MATERIAL = 202,
        NOT_ENOUGH_LEVEL = 210,
        NOT_ENOUGH_EXP_CHARACTER = 211,
        NOT_ENOUGH_RANK_POINT = 212,
        NOT_ENOUGH_TOWER_KEY = 213,
        MAX_INVENTORY = 252,
        CHEST_ON_COUNTDOWN = 306,

        LIST_OPPONENT_NULL = 10002,
        NOT_ENOUGH_WINSTREAK = 10005,
        USER_HAD_SHIELD = 10006,
        CLAIM_REWARD_FAILED = 10007,
        CLAIM_FULL_CHEST = 10008,
        USER_ACTIVATING_SHIELD = 10025,
        EQUIP_ITEM_WEIGHT_EXCEED_LIMIT = 10102,
        UPGRADE_LEVEL_ABILITY_NOT_ENOUGH_EXP = 10131,
        UPGRADE_LEVEL_EQUIPMENT_NOT_ENOUGH_EXP = 10141,
        UPGRADE_STAR_EQUIPMENT_NOT_ENOUGH_MATERIAL = 10153,
        UPGRADE_ENHANCE_EQUIPMENT_NOT_ENOUGH_MATERIAL = 10171,
        PVE_MAX_LEVEL = 10180,
        GET_FILES_FAILED = 10200,
        FileNotFound = 10201,

        BUY_GEM_FAILED = 20000,
        BUY_GOLD_FAILED = 20001,
        BUY_BOOSTER_FAILED = 20002,
        DAILY_DEAL_ITEM_NOT_AVAIABLE = 20011,
        DAILY_DEAL_BOUGHT_ALREADY = 20012,
        SHIELD_IN_COOLDOWN = 20022,
        SPECIAL_OFFER_TIME_EXPIRED = 20032,
        SUBSCRIBED_ALREADY = 20040,
        CONF_TIER_PACK_NOT_FOUND = 20050,
        CONF_LEVEL_PACK_NOT_FOUND = 20060,
        BATTLEPASS_QUEST_CLAMED = 20102,
        BATTLEPASS_QUEST_NOT_COMPLETED = 20103,
        BATTLEPASS_REWARD_CLAMED = 20105,

        CLAN_NOT_FOUND = 30004,
        CLAN_MEMBER_NOT_FOUND = 30010,
        CLAN_MEMBER_NOT_PERMISSION = 30014,
        CLAN_NAME_INVALID = 30021,
        CLAN_DESCRIPTION_INVALID = 30022,
        CLAN_RANK_POINT_REQUIRED_INVALID = 30023,
        CLAN_NAME_EXISTED = 30024,
        CLAN_JOIN_FAILED = 30041,
        CLAN_JOINED_ALREADY = 30042,
        CLAN_MAX_MEMBER = 30043,
        CLAN_SENT_APPLICATION = 30045,
        CLAN_SEND_APPLICATION_FAILED = 30046,
        CLAN_SEND_INVITATION_FAILED = 30050,
        CLAN_INVITE_TARGET_INVALID = 30051,
        CLAN_INVITATION_NOT_FOUND = 30052,
        CLAN_LEADER_LEAVE_INVALID = 30062,
        CLAN_APPLICATION_NOT_FOUND = 30090,
        CLAN_APPLICANT_HAD_JOINED_ALREADY = 30093,
        CLAN_BLOCK_MEMBER_ALREADY = 30112,
        CLAN_SEND_MAIL_LIMITED = 30120,
        CLAN_DONATION_DAILY_LIMITED = 30202,
        CLAN_DONATION_LIMIT_PER_REQUEST = 30209,
    }
}
