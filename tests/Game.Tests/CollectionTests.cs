using System;
using System.Collections.Generic;
using System.Linq;
using GameServerStandIn;
using PlayFab;
using PlayFab.ClientModels;
using RALNEREX.UnityNetwork;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>Issue 13: equipping (J14, J15), upgrades (J16-J18) and chest slots (J19), from the player's start.</summary>
public class CollectionTests : IDisposable
{
    readonly GameServer server = new GameServer();
    readonly List<string> log = new List<string>();

    public CollectionTests()
    {
        Program.RegisterScenes();
        EngineHost.Reset();
        PlayFabStandIn.Reset();
        PlayerPrefs.DeleteAll();
        server.Start(0);
        Environment.SetEnvironmentVariable("GAME_SERVER_PORT", server.Port.ToString());
        Application.logMessageReceived += OnLog;
    }

    public void Dispose()
    {
        Application.logMessageReceived -= OnLog;
        EngineHost.Reset();
        server.Stop();
        Environment.SetEnvironmentVariable("GAME_SERVER_PORT", null);
    }

    void OnLog(string message, string stack, LogType type) { log.Add(message); }

    static PlayerMeModel Me => SGPlayersManager.PlayerMe;
    PlayerState Served => server.Player(Me.PlayFabId);

    void StartToMainMenu()
    {
        EngineHost.LoadScene("scene_boot");
        Assert.True(RealTime.Run(() => SceneManager.GetActiveScene().name == "scene_ui" && log.Contains("Auth Success!"), 8));
    }

    static T Live<T>() where T : Component => UnityEngine.Object.FindObjectsOfType<T>(true).FirstOrDefault(c => c.gameObject.activeInHierarchy);

    /// <summary>The player's PlayFab read-only data record of that key, as the next sign-in reads it.</summary>
    static string ReadOnly(string key)
    {
        GetUserDataResult data = null;
        PlayFabClientAPI.GetUserReadOnlyData(new GetUserDataRequest { Keys = new List<string> { key } }, r => data = r, e => throw new Exception(e.GenerateErrorReport()));
        return data.Data[key].Value;
    }

    [Fact]
    public void SlotChestCountsDownThenOpensForGemsAndItsRewardsLandInTheInventory()
    {
        StartToMainMenu();
        ChestUI slot = MainMenuUI.instance.chestSlots[0];
        slot.OpenChestInfo();
        Assert.True(RealTime.Run(() => Live<PopupChestInfo>() != null, 2));
        Live<PopupChestInfo>().OnClickedStartUnlock();
        Assert.True(RealTime.Run(() => Me.listChestSlots[0].c == 1, 3));
        Assert.InRange(slot.timeRemaining, 28790, 28800); // CH_GOLDEN's timeOpen

        int gem = Me.Property.Gem, gold = Me.Property.Gold, items = Me.Inventory.listItems.Count;
        slot.OpenChestInfo();
        Assert.True(RealTime.Run(() => Live<PopupChestInfo>() != null, 2));
        Live<PopupChestInfo>().OnClickedOpenChestByGem();
        Assert.True(RealTime.Run(() => Live<PopupOpenChest>() != null, 3));
        Assert.Equal(gem - 16, Me.Property.Gem); // 8 h left: 16 half hours
        Assert.True(Me.Property.Gold > gold);
        Assert.Equal(items + 2, Me.Inventory.listItems.Count);
        Assert.Equal(2, Me.Inventory.listCharacters.Count);
        Assert.Equal(4, Me.Inventory.listAbility[3010100].Exp);
        Assert.True(slot.IsEmpty);
        Assert.Equal(Me.Property.Gem, Served.Gem);
    }
}
