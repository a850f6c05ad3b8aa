using System;
using System.Collections.Generic;
using PlayFab;
using PlayFab.ClientModels;
using RALNEREX.UnityNetwork;
using UnityEngine;

/// <summary>
/// The session's cache of clan, social, leaderboard, catalog and news data. Leaderboards and the clan's members,
/// applicants and chat stay null until loaded.
/// </summary>
public static class ADDataManager
{
    public static PFGroupObjectInfo myClanInfo;
    public static Dictionary<string, PFMemberInfoDetail> myMembersInfo;
    public static Dictionary<string, PFMemberInfoDetail> myApplicantsInfo;
    public static List<ClanChatInfo> myClanLogChat;
    public static Dictionary<string, PFSearchClanResult> searchClanResults;
    public static List<string> membersOnline;
    public static int countMemberOnline;

    public static List<PFLeaderboardInfo> clanLeaderboard;
    public static List<PFLeaderboardInfo> globalLeaderboard;
    public static List<PFLeaderboardInfo> localLeaderboard;

    public static List<CatalogItem> catalogItems = new List<CatalogItem>();

    /// <summary>
    /// Told the clan id when the player joins a clan.
    /// </summary>
    public static Action<string> meJoinedIntoClan;
    public static event Action OnUpdateCatalogItemCompleted;

    /// <summary>
    /// The player left the clan or was removed: all of their clan data goes.
    /// </summary>
    public static void ClearClanMeData()
    {
        if (SGPlayersManager.PlayerMe != null)
            SGPlayersManager.PlayerMe.memberMeInfo = null;
        myClanInfo = null;
        myMembersInfo = null;
        myApplicantsInfo = null;
        myClanLogChat = null;
        membersOnline = null;
        countMemberOnline = 0;
        clanLeaderboard = null;
    }

    /// <summary>
    /// On sign-out: every cached list goes.
    /// </summary>
    public static void ClearAll()
    {
        ClearClanMeData();
        searchClanResults = null;
        globalLeaderboard = null;
        localLeaderboard = null;
        catalogItems = new List<CatalogItem>();
    }

    /// <summary>
    /// A new account starts at the first tutorial step.
    /// </summary>
    public static void UpdateNewlyAccount()
    {
        SGPlayersManager.PlayerMe.Property.TutorialStep = 0;
    }

    public static void ReceivedCatalogItems(List<CatalogItem> items)
    {
        catalogItems = items ?? new List<CatalogItem>();
        OnUpdateCatalogItemCompleted?.Invoke();
    }

    public static void SetPlayerNewGiftbox(ItemInstance item)
    {
        string description = null;
        if (item.CustomData != null)
            item.CustomData.TryGetValue("description", out description);
        SGPlayersManager.PlayerMe.giftboxes[item.ItemInstanceId] = new PFGiftbox
        {
            itemId = item.ItemId,
            instanceId = item.ItemInstanceId,
            title = item.DisplayName,
            description = description ?? string.Empty,
            timeExpired = item.Expiration.HasValue ? item.Expiration.Value : DateTime.Now,
            usesLeft = item.RemainingUses.HasValue ? item.RemainingUses.Value : 0
        };
    }

    /// <summary>
    /// After the game server accepts the sign-in: the player's clan and its chat are fetched.
    /// </summary>
    public static void InitOnAuthSuccess()
    {
        TryGetClanMeInfo();
    }

    /// <summary>
    /// When the player is in a clan, fetches it (GetClanInfoResponse stores it) and its chat.
    /// </summary>
    public static void TryGetClanMeInfo()
    {
        PlayerMeModel me = SGPlayersManager.PlayerMe;
        if (me == null || !me.joinedClan)
            return;
        ManualSingletonMono<SGUNet>.Instance.Request<GetClanInfoResponse>(new GetClanInfoRequest(me.memberMeInfo.clanId, me.memberMeInfo.cn, true));
        ManualSingletonMono<SGUNet>.Instance.Request<GetClanChatResponse>(new GetClanChatRequest());
    }

    /// <summary>
    /// The global chat log arrives from the server after sign-in (MS_UpdateLogChat, which also
    /// draws it); once it is there the callback runs.
    /// </summary>
    public static void GetGlobalChatContent(Action callback)
    {
        if (SGUNet.globalChatInitialized)
            callback?.Invoke();
    }

    public static List<TitleNewsItem> news;

    public static void GetTitleNews(Action<GetTitleNewsResult> success, Action<PlayFabError> error)
    {
        PlayFabClientAPI.GetTitleNews(new GetTitleNewsRequest(), res =>
        {
            news = res.News;
            success?.Invoke(res);
        }, err =>
        {
            Debug.LogError(err.GenerateErrorReport());
            error?.Invoke(err);
        });
    }
}
