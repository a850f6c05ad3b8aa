/// <summary>
/// Names of popup dialogs and of message dialogs. Both start with None = 0, so the default value
/// means no dialog.
/// </summary>
public enum UIDialogName
{
    None,
    ResultDialog,
    PopupChestInfo,
    PopupOpenChest,
    PopupLeaderBoard,
    PopupBattleLog,
    PopupBattleLog_Share,
    PopupLogin_ExstringProfile,
    PopupLogin_DuplicatedProfile,
    PopupLogin_ChoseANickName,
    PopupSetting,
    PopupAbility_Upgrade,
    PopupAccountLevelUp,
    PopupRankUpDown,
    PopupUserProfile,
    PopupClanMainUI,
    PopupClanInfo,
    PopupBadgeIcons,
    PopupFlagIcons,
    PopupMail,
    PopupShield,
    PopupShield_Info,
    PopupBoosterInfo,
    PopupSpecialOffer,
    PopupFighterList,
    PopupFeatureItemInfo,
    PopupRateGame,
    PopupTutorialPickItem,
    PopupAbilityDonation,
    PopupLeagueReward,
    /// <summary>
    /// Last popup name, value 30.
    /// </summary>
    PopupLeagueItemUnlock
};
/// <summary>
/// Message dialog kinds, General = 1 through Error = 7.
/// </summary>
public enum UIMessageDialogName
{
    None,
    General,
    Credit,
    GameVersion,
    ConfirmDialog,
    Infomation,
    Warning,
    Error
}
