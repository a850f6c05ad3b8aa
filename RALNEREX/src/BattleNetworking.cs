/*
 * Connects a running battle to the game server. Start registers four server message types with
 * SGUNet, and each maps to an MS_ class whose Process calls back into this singleton; OnDestroy
 * removes them. InitOnStartedBattle hooks the damage and heal events of both fighters and forwards
 * each one as a log message. SendUpdateHPInternval and its PVE twin start repeating HP reports.
 * Countdown messages update the UI and matchDuration, and an end-of-battle message shows the
 * result and sets isEndMatch, which stops the repeating reports.
 */
using UnityEngine;
using RALNEREX.UnityNetwork;

public class BattleNetworking : ManualSingletonMono<BattleNetworking>
{
    /// <summary>
    /// Set by HandleEndBattle. The repeating HP senders check it only after sending, so one last
    /// report still goes out after the match ends, and then CancelInvoke stops every pending Invoke
    /// on this component.
    /// </summary>
    private bool isEndMatch;

    public BattleNetworking() { }

    private void Start()
    {
        // Each registration pairs a message type with the class that decodes it; that class's
        // Process routes the value back to the Msg methods below.
        ManualSingletonMono<SGUNet>.Instance.AddMessageServerHandler(MessageFromServerType.GAME_COUNT_DOWN, typeof(MS_GameCountdown));
        ManualSingletonMono<SGUNet>.Instance.AddMessageServerHandler(MessageFromServerType.END_BATTLE, typeof(MS_EndBattle));
        ManualSingletonMono<SGUNet>.Instance.AddMessageServerHandler(MessageFromServerType.GAME_COUNT_DOWN_PVE, typeof(MS_GameCountdownPVE));
        ManualSingletonMono<SGUNet>.Instance.AddMessageServerHandler(MessageFromServerType.END_BATTLE_PVE, typeof(MS_EndBattlePVE));
    }

    /// <summary>
    /// Call this only after GameController has created both player and enemy. A second call
    /// subscribes again, so each event would then send two messages.
    /// </summary>
    public void InitOnStartedBattle()
    {
        GameController controller = ManualSingletonMono<GameController>.instance;
        controller.player.OnGetAbilityDamage += OnGetAbilityDamage;
        controller.player.OnGetDamage += OnGetDamage;
        controller.player.OnGetHeal += OnGetHeal;
        controller.enemy.OnGetAbilityDamage += OnGetAbilityDamage;
        controller.enemy.OnGetDamage += OnGetDamage;
        controller.enemy.OnGetHeal += OnGetHeal;
    }

    protected override void OnDestroy()
    {
        base.OnDestroy();
        // If SGUNet is already gone during teardown, the early return also skips the event
        // unsubscription below.
        if (ManualSingletonMono<SGUNet>.Instance == null) return;

        ManualSingletonMono<SGUNet>.Instance.RemoveMessageServerHandler(MessageFromServerType.GAME_COUNT_DOWN);
        ManualSingletonMono<SGUNet>.Instance.RemoveMessageServerHandler(MessageFromServerType.END_BATTLE);
        ManualSingletonMono<SGUNet>.Instance.RemoveMessageServerHandler(MessageFromServerType.GAME_COUNT_DOWN_PVE);
        ManualSingletonMono<SGUNet>.Instance.RemoveMessageServerHandler(MessageFromServerType.END_BATTLE_PVE);

        // Events are unhooked only in VS_1_1_AUTO mode and only for fighters that still exist.
        if (Singleton<GameModeManager>.IsInstanceValid()
            && Singleton<GameModeManager>.Instance.gameMode == GameMode.VS_1_1_AUTO
            && ManualSingletonMono<GameController>.Instance != null)
        {
            GameController controller = ManualSingletonMono<GameController>.Instance;
            if (controller.player != null)
            {
                controller.player.OnGetAbilityDamage -= OnGetAbilityDamage;
                controller.player.OnGetDamage -= OnGetDamage;
                controller.player.OnGetHeal -= OnGetHeal;
            }
            if (controller.enemy != null)
            {
                controller.enemy.OnGetAbilityDamage -= OnGetAbilityDamage;
                controller.enemy.OnGetDamage -= OnGetDamage;
                controller.enemy.OnGetHeal -= OnGetHeal;
            }
        }
    }

    /// <summary>
    /// The first report goes out after 1 second and then every interval seconds. The method is
    /// found by its string name, so renaming InvokeUpdateHP breaks this without a compile error.
    /// </summary>
    public void SendUpdateHPInternval(float interval)
    {
        InvokeRepeating("InvokeUpdateHP", 1f, interval);
    }

    private void InvokeUpdateHP()
    {
        GameController controller = ManualSingletonMono<GameController>.instance;
        // Sends player HP first, then enemy HP.
        ManualSingletonMono<SGUNet>.instance.SendMessageToServer(new MC2S_UpdateHP(controller.player.Character.currentHP, controller.enemy.Character.currentHP));
        if (isEndMatch) CancelInvoke();
    }

    private void OnGetAbilityDamage(int damage, bool isPlayer)
    {
        ManualSingletonMono<SGUNet>.instance.SendMessageToServer(new MC2S_LogAbilityDamage(damage, isPlayer));
    }

    private void OnGetDamage(int damage, bool isPlayer)
    {
        ManualSingletonMono<SGUNet>.instance.SendMessageToServer(new MC2S_LogDamage(damage, isPlayer));
    }

    private void OnGetHeal(int heal, bool isPlayer)
    {
        ManualSingletonMono<SGUNet>.instance.SendMessageToServer(new MC2S_LogHeal(heal, isPlayer));
    }

    public void MsgGameCountdown(int timeCountdown)
    {
        ApplyCountdown(timeCountdown);
    }

    public void MsgEndBattle(int resultBattle)
    {
        HandleEndBattle(resultBattle);
    }

    /// <summary>
    /// PVE twin of SendUpdateHPInternval, with the same 1 second delay and string-name lookup of
    /// InvokeUpdateHPPVE.
    /// </summary>
    public void SendUpdateHPInternvalPVE(float interval)
    {
        InvokeRepeating("InvokeUpdateHPPVE", 1f, interval);
    }

    private void InvokeUpdateHPPVE()
    {
        GameController controller = ManualSingletonMono<GameController>.instance;
        ManualSingletonMono<SGUNet>.instance.SendMessageToServer(new MC2S_UpdateHPPVE(controller.player.Character.currentHP, controller.enemy.Character.currentHP));
        if (isEndMatch) CancelInvoke();
    }

    public void MsgGameCountdownPVE(int timeCountdown)
    {
        ApplyCountdown(timeCountdown);
    }

    public void MsgEndBattlePVE(int resultBattle)
    {
        HandleEndBattle(resultBattle);
    }

    private void ApplyCountdown(int timeCountdown)
    {
        // Splits seconds into a zero-padded mm:ss label, for example 125 gives 2 and 5, shown as
        // 02:05. Minutes of 100 or more print in full.
        int minute = timeCountdown / 60;
        int second = timeCountdown % 60;
        string minutes = minute < 10 ? "0" + minute : minute.ToString();
        string seconds = second < 10 ? "0" + second : second.ToString();

        MainGameUI gameUI = ManualSingletonMono<MainGameUI>.instance;
        gameUI.lbCountdown.text = string.Format("{0}:{1}", minutes, seconds);
        if (timeCountdown <= 0) gameUI.lbCountdown.gameObject.SetActive(false);
        gameUI.intCountdown = timeCountdown;

        // Grows by one per countdown message received, whatever the time value is.
        ManualSingletonMono<GameController>.instance.matchDuration++;
        if (timeCountdown <= 0) ManualSingletonMono<GameController>.instance.CountdownContinuous();
    }

    private void HandleEndBattle(int resultBattle)
    {
        Debug.Log("End Battle ne. Result = " + resultBattle);
        // The result screen is shown only if the game has not already ended, while isEndMatch is
        // set either way. The int is cast straight to GameController.ResultMatch.
        if (!ManualSingletonMono<GameController>.Instance.isEndGame)
        {
            ManualSingletonMono<GameController>.Instance.ShowResultMatch((GameController.ResultMatch)resultBattle);
        }
        isEndMatch = true;
    }
}
