/*
 * Runs a new player's tutorial end to end on real-time engine frames: it waits for each NPC chat
 * line and taps next, checks the tutorial step saved in PlayFab user data, restarts the engine to
 * show the tutorial resuming at that step, and plays the scripted first battle at x4 time. It then
 * names the player and picks abilities and a weapon, checking the server's read-only records. The
 * constructor sets tutorial play for each test of this class, and Dispose clears it after the base
 * cleanup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GameServerStandIn;
using PlayFab;
using PlayFab.ClientModels;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>The tutorial of a new player, from the player's start.</summary>
public class TutorialTests : PlayerRunTests
{
    public TutorialTests() { Program.PlayTutorial = true; }

    public override void Dispose()
    {
        base.Dispose();
        Program.PlayTutorial = false;
    }

    /// <summary>
    /// Inactive objects are searched as well, but only a component whose object is active in the
    /// hierarchy is returned, or null if none is.
    /// </summary>
    static T Live<T>() where T : Component => UnityEngine.Object.FindObjectsOfType<T>(true).FirstOrDefault(c => c.gameObject.activeInHierarchy);

    /// <summary>Waits for the NPC's chat box to show the line, then taps its next-text button.</summary>
    static void NpcSaysThenNext(string line)
    {
        // The null-conditional keeps the wait going while no chat box is live, and on a timeout
        // the message shows the line the box holds instead.
        Assert.True(RealTime.Run(() => Live<NPCChatBoxController>()?.textChatBox.text == line, 3), "NPC says: " + Live<NPCChatBoxController>()?.textChatBox.text);
        Live<NPCChatBoxController>().OnClickNextText();
    }

    static string UserData(string key, bool readOnly = false)
    {
        // The result is read right after the request, so this relies on the callback having run
        // during the call. An error callback throws, and a key that is absent from the data gives
        // null.
        GetUserDataResult data = null;
        var request = new GetUserDataRequest { Keys = new List<string> { key } };
        if (readOnly) PlayFabClientAPI.GetUserReadOnlyData(request, r => data = r, e => throw new Exception(e.GenerateErrorReport()));
        else PlayFabClientAPI.GetUserData(request, r => data = r, e => throw new Exception(e.GenerateErrorReport()));
        return data.Data.TryGetValue(key, out UserDataRecord record) ? record.Value : null;
    }

    [Fact]
    public void NewPlayerIsLedThroughTheStepsAndTheFirstBattleResumesAtTheSavedStepAndThePickEquipsThroughTheServer()
    {
        StartToMainMenu();
        Assert.True(TutorialController.instance.isTutorial);
        Assert.Null(UserData("Tutorial_Step"));
        NpcSaysThenNext("Welcome to the arena, fighter!");
        NpcSaysThenNext("I will show you around.");
        // The step is saved only after both opening lines, so it is still unset at the first
        // check.
        Assert.True(RealTime.Run(() => UserData("Tutorial_Step") == "1", 3));

        // After the reset, the start reads the saved step "1" and goes on from the menu lines
        // rather than from the welcome.
        EngineHost.Reset(); // the player starts again: it resumes at the saved main step
        StartToMainMenu();
        string accountExp = Live<TutorialHelperUI>().Txt_Exp.text;
        UIManager.ShowDialog(UIDialogName.PopupFighterList); // the fighter list shows the tutorial's fighter on its own row
        CharacterItemPrefab row = null;
        Assert.True(RealTime.Run(() => (row = Live<CharacterItemPrefab>()) != null, 3));
        // The row shows the fighter's exp over the exp its level requires, while the helper's exp
        // text stays the one read before the list opened.
        Assert.Equal(row.CharacterData.exp + "/" + SGConfigManager.configCharacterLevel.GetExpRequireByLevel(row.CharacterData.level), row.Txt_Exp.text);
        Assert.Equal(accountExp, Live<TutorialHelperUI>().Txt_Exp.text);
        Live<PopupFighterList>().CloseDialog();
        NpcSaysThenNext("This is your menu: your fighter, your gear and your chests.");
        NpcSaysThenNext("Now, let's get you ready for your first battle.");

        // The first battle: the tutorial's opponent, a countdown, the fighters fight on their own (at x4 here).
        Assert.True(RealTime.Run(() => SceneManager.GetActiveScene().name == "scene_battle_floatingisland" && Live<TutorialHelperBattle>() != null, 5));
        Assert.Equal("Training Dummy", SGPlayersManager.Challenger.Nickname);
        Assert.Equal(500, GameController.Instance.enemy.Character.totalAttr.maxHP); // ConfigTutorialBattle's hpEnemy
        Time.timeScale = 4f;
        const string line = "Here is your first opponent. Your fighter fights on its own: watch!";
        Assert.True(RealTime.Run(() => Live<NPCChatBoxController>()?.textChatBox.text == line, 3));
        RealTime.Run(() => false, 3); // a slow close, after the countdown: the fight waits for it
        Assert.False(GameController.Instance.startedGame);
        NpcSaysThenNext(line);
        // The wait is long because the fighters fight without input until one falls.
        Assert.True(RealTime.Run(() => Live<ResultDialogUI>() != null, 30), "no result");
        Assert.Equal(100, ResultDialogUI.battleResultData.goldReward);
        Assert.False(Live<ResultDialogUI>().transform.Find("btn_Detail").gameObject.activeSelf);
        Time.timeScale = 4f; // the result slows time to 0.1; the chat box's exit runs on it
        NpcSaysThenNext("Well fought! That was your first battle.");
        Assert.True(RealTime.Run(() => UserData("Tutorial_Step") == "3", 3));
        Live<ResultDialogUI>().OnClickedOK();
        Assert.True(RealTime.Run(() => SceneManager.GetActiveScene().name == "scene_ui", 5));
        NpcSaysThenNext("Now choose your name, then your abilities and your weapon.");
        Assert.True(RealTime.Run(() => Live<ChangeNameController>() != null, 3));
        // Once the name screen shows, the saved step is "10" and the tutorial flag is off.
        Assert.Equal("10", UserData("Tutorial_Step"));
        Assert.False(TutorialController.instance.isTutorial);
        Assert.Equal((1000, 100), (Me.Property.Gold, Me.Property.Gem)); // the player's own, not the tutorial's 500 and 50

        ChangeNameController name = Live<ChangeNameController>();
        name.inputNickname.text = "Tutee";
        name.OnClickedChange();
        Assert.True(RealTime.Run(() => Live<PopupTutorialPickItem>() != null, 3));
        PopupTutorialPickItem pick = Live<PopupTutorialPickItem>();
        pick.NPCChatCompled();
        // Every listed ability is tapped, and only after that is the OK button expected to be
        // interactable.
        foreach (TutorialAbilityItemPrefab item in pick.ListAbilityItem) item.OnClickItem();
        Assert.True(pick.BtnAbilityOk.interactable);
        pick.OnClickAbility_Ok();
        Assert.True(RealTime.Run(() => Me.AbilityEquipped.Count == 4, 3));
        // The four picked abilities are stored on the server as JSON in read-only data, each tied
        // to the same fighter id.
        Assert.Equal("{\"Abilities\":[{\"id\":3010100,\"idChar\":1010301},{\"id\":3010200,\"idChar\":1010301},{\"id\":3010300,\"idChar\":1010301},{\"id\":3010400,\"idChar\":1010301}]}", UserData("AbilityEquipped", true));
        pick.NPCChatCompled();
        // The list is expected to hold exactly one item; Single throws otherwise.
        pick.ListEquipmentItem.Single().OnClickItemTutorial();
        pick.OnClickEquipment_Ok();
        Assert.True(RealTime.Run(() => Me.ItemsEquipped.Count == 1, 3));
        Assert.Equal("{\"Items\":[{\"instanceId\":\"SEEDWEAP00000001\",\"idChar\":1010301}]}", UserData("ItemEquipped", true));
    }
}
