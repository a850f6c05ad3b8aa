/*
 * Drives a player from start to the main menu, then checks what reaches analytics. A character
 * upgrade must appear in the Unity Analytics and Firebase log lines and as an event in the saved
 * PlayFab state. Sign-in must store the Firebase messaging token and let SGFirebaseAPI build long
 * and short dynamic links.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using GameServerStandIn;
using Newtonsoft.Json.Linq;
using PlayFab;
using RALNEREX.UnityNetwork;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>Analytics, push registration and links, from the player's start.</summary>
public class TutorialAnalyticsTests : PlayerRunTests
{

    /// <summary>The logged player's record in the PlayFab stand-in's saved state.</summary>
    JObject PlayFabPlayer() => (JObject)JObject.Parse(File.ReadAllText(Path.Combine(PlayFabStandIn.Folder, "state.json")))["Players"][Net.PlayFabId];

    [Fact]
    public void CharacterUpgradeReachesUnityAnalyticsFirebaseAndPlayFabEventsWithItsParameters()
    {
        StartToMainMenu();
        int charId = SGPlayersManager.PlayerMe.GetCharacterIdEquipped();
        UpgradeLvCharacterResponse answer = null;
        // As InventoryUI.OnClickUpgradeCharacter sends it.
        Net.Request<UpgradeLvCharacterResponse>(new UpgradeLvCharacterRequest(charId), (res, state, unit) => answer = res);
        // The callback sets answer, so this waits up to 4 seconds for the server reply.
        Assert.True(RealTime.Run(() => answer != null, 4));
        Assert.Equal(ErrorCode.OK, answer.ErrorCode);

        // Both log lines carry the event name and the same two parameters; the exact strings also
        // fix their format and order.
        Assert.Contains("Analytics: character_level_up {new_level_index=2, character_id=" + charId + "}", log);
        Assert.Contains("[Firebase] event character_level_up new_level_index=2, character_id=" + charId, log);
        // Single fails if the event was recorded twice or not at all; its body names the character
        // by its config display name, not its id.
        JToken evt = PlayFabPlayer()["Events"].Single(e => (string)e["EventName"] == "character_level_up");
        Assert.Equal(SGConfigManager.configCharacter.GetCharacterByID(charId).displayName, (string)evt["Body"]["char_name"]);
        Assert.Equal(2, (int)evt["Body"]["new_level_index"]);
    }

    [Fact]
    public void SignInRegistersTheMessagingTokenAndFirebaseBuildsLongAndShortLinks()
    {
        StartToMainMenu();

        // Sign-in must have saved the messaging token as the player's push device token.
        Assert.Equal(Firebase.Messaging.FirebaseMessaging.Token, (string)PlayFabPlayer()["PushDeviceToken"]);
        SGFirebaseAPI links = SGFirebaseAPI.Instance;
        Uri longLink = links.GetLongLink();
        // The long link is the domain, then "/?link=" and the escaped base link; StartsWith leaves
        // any further parameters unchecked.
        Assert.StartsWith(links.dynamicLinksDomain + "/?link=" + Uri.EscapeDataString(new Uri(links.baseLink).ToString()), longLink.ToString());
        // Result blocks the test until the short-link task finishes.
        Uri shortLink = links.GetShortLinkAsync().Result.Url;
        Assert.StartsWith(links.dynamicLinksDomain + "/", shortLink.ToString());
        Assert.True(shortLink.ToString().Length < longLink.ToString().Length);
        // The instance keeps the last short link it built, so its field must match the returned
        // URL.
        Assert.Equal(shortLink, links.shortLink.Url);
    }
}
