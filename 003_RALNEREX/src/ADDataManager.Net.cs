using System;
using RALNEREX.UnityNetwork;

/// <summary>
/// The data ADDataManager gets from the game server (clan, chat).
/// </summary>
public static partial class ADDataManager
{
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
}
