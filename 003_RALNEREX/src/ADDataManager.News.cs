using System;
using System.Collections.Generic;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;

/// <summary>
/// The title's news (PlayFab title news), shared by every player, so kept across sign-outs.
/// </summary>
public static partial class ADDataManager
{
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
