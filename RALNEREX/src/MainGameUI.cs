/*
 * Drives the in-battle HUD canvas, handling pause, skip, quit, speed and volume controls. Awake
 * fills in the win-streak label and the skip price in battle scenes. The Start coroutine restores
 * volumes from PlayerPrefs, subscribes to end of game, and waits until both controllers report
 * that they are initialized. It then binds the two HUDs and enables the canvas. One frame later it
 * hides the HUD descriptions, sets the CanvasGroup alpha to 1 and raises OnActivedCanvas. Several
 * handlers share Time.timeScale: pause, skip, quit and speed each write it, and in live matches
 * pause and speed also send that state to the server.
 */
using I2.Loc;
using RALNEREX.UnityNetwork;
using System;
using System.Collections;
using System.Collections.Generic;
using UltimateReplay;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MainGameUI : ManualSingletonMono<MainGameUI>
{
    /// <summary>
    /// Invoked once, at the end of Start, after the canvas has been made visible.
    /// </summary>
    public Action OnActivedCanvas;

    Canvas canvas;

    public GameObject panelPausedGame;
    public GameObject skipBattleObj;
    public GameObject btnSpeedReplay;
    public Text txtSpeedReplay;

    SpeedReplayType _speedReplay = SpeedReplayType.x1;
    /// <summary>
    /// In a replay the setter changes only ReplayTime.TimeScale. In a live match it sends the new
    /// speed to the server and sets Time.timeScale. An enum value other than x1 or x2 is stored but
    /// changes neither the time scale nor the label.
    /// </summary>
    SpeedReplayType SpeedReplay
    {
        get { return _speedReplay; }
        set
        {
            _speedReplay = value;
            switch (_speedReplay)
            {
                case SpeedReplayType.x1:
                    if(Singleton<MatchTypeManager>.Instance.IsReplayMatch)
                    {
                        ReplayTime.TimeScale = 1f;
                    }
                    else
                    {
                        // Send message to server
                        ManualSingletonMono<SGUNet>.instance.SendMessageToServer(new MC2S_SpeedBattle((int)SpeedReplayType.x1));

                        Time.timeScale = 1;
                    }
                    txtSpeedReplay.text = "x1";
                    break;
                case SpeedReplayType.x2:
                    if (Singleton<MatchTypeManager>.Instance.IsReplayMatch)
                    {
                        ReplayTime.TimeScale = 2f;
                    }
                    else
                    { 
                        // Send message to server
                        ManualSingletonMono<SGUNet>.instance.SendMessageToServer(new MC2S_SpeedBattle((int)SpeedReplayType.x2));

                        Time.timeScale = 2;
                    }
                    txtSpeedReplay.text = "x2";
                    break;
            }
        }
    }

    public Slider sliderMusic;
    public Toggle toggleMusic;
    public Slider sliderSound;
    public Toggle toggleSound;

    public HUDCharUI hudPlayer;
    public HUDCharUI hudEnemy;

    public BaseController playerCtrl;
    public BaseController enemyCtrl;

    /// <summary>
    /// These fields hold the arguments of the most recent AddHUDEffectIcon call. The flag is set to
    /// true there and is not reset anywhere in this class.
    /// </summary>
    [HideInInspector]
    public bool isAddStatusEffect = false;
    [HideInInspector]
    public int isAddStatusEffectId = 0;
    [HideInInspector]
    public string isAddStatusEffectNameTex;
    [HideInInspector]
    public string isAddStatusEffectDisplayName;
    [HideInInspector]
    public bool isAddStatusEffectPlayer = false;
    /// <summary>
    /// These fields hold the arguments of the most recent HideHUDEffectIcon call, on the same
    /// pattern as the add fields above.
    /// </summary>
    [HideInInspector]
    public bool isHideStatusEffect = false;
    [HideInInspector]
    public int isHideStatusEffectId = 0;
    [HideInInspector]
    public bool isHideStatusEffectPlayer = false;

    public Text lbCountdown;
    public Text lbWinStreak;

    [HideInInspector]
    public int intCountdown = -1;

    /// <summary>
    /// Cached once in Awake; OnQuitGame uses it to choose between the confirmation path and the
    /// reload path.
    /// </summary>
    bool isBattleScene = false;

    public Text lbPriceSkip;
    public Text lbReplay;

    public override void Awake()
    {
        base.Awake();

        canvas = GetComponent<Canvas>();

        isBattleScene = SceneName.IsBattleScene;

        // PVE matches skip this block. Auto matches show WinStreak, and other modes show
        // WinStreakManual.
        if (isBattleScene && Singleton<GameModeManager>.Instance.gameMode != GameMode.VS_PVE)
        {
            int winStreak = (Singleton<GameModeManager>.Instance.gameMode == GameMode.VS_1_1_AUTO ? SGPlayersManager.PlayerMe.Property.WinStreak : SGPlayersManager.PlayerMe.Property.WinStreakManual);
            lbWinStreak.text = string.Format("{0}: {1}", ScriptLocalization.UI_WINSTREAK, winStreak);
            // The label is hidden during the tutorial and again for replays.
            lbWinStreak.gameObject.SetActive((TutorialController.instance != null && TutorialController.instance.isTutorial) ? false : true);

            if (Singleton<MatchTypeManager>.Instance.IsReplayMatch)
            {
                lbWinStreak.gameObject.SetActive(false);
            }

            lbPriceSkip.text = SGConfigManager.configMatchmake.record.goldSkip.ToString();
        }
    }

    IEnumerator Start()
    {
        // "Music" and "Sound" act as on/off flags, while "MusicValue" and "SoundValue" hold the
        // levels, with defaults of 0.5 and 1. For example, if Music is 0, both the volume and the
        // slider become 0 whatever MusicValue holds.
        if (sliderMusic != null)
        {
            if (PlayerPrefs.GetFloat("Music", 1f) == 0)
            {
                MusicController.Music.audiosource.volume = 0f;
                sliderMusic.value = 0;
            }
            else
            {
                MusicController.Music.audiosource.volume = PlayerPrefs.GetFloat("MusicValue", 0.5f);
                sliderMusic.value = PlayerPrefs.GetFloat("MusicValue", 0.5f);
            }
        }

        if (sliderSound != null)
        {
            if (PlayerPrefs.GetFloat("Sound", 1f) == 0)
            {
                SfxController.Sound.audiosource.volume = 0f;
                sliderSound.value = 0;
            }
            else
            {
                SfxController.Sound.audiosource.volume = PlayerPrefs.GetFloat("SoundValue", 1f);
                sliderSound.value = PlayerPrefs.GetFloat("SoundValue", 1f);
            }
        }

        // OnDestroy removes this handler only while the GameController instance is still valid.
        GameController.instance.OnEndGame += OnEndGame;

        // Polls once per frame, because the HUDs need each controller's Character, which is read
        // only after inited is true.
        while (!playerCtrl.inited || !enemyCtrl.inited)
        {
            yield return null;
        }

        hudPlayer.SetCharUI(playerCtrl.Character);
        hudEnemy.SetCharUI(enemyCtrl.Character, false);

        canvas.enabled = true;

        // The descriptions are hidden and the alpha is set only after the frame in which the
        // canvas was enabled has finished.
        yield return new WaitForEndOfFrame();

        hudPlayer.HideAllDescription();
        hudEnemy.HideAllDescription();

        GetComponent<CanvasGroup>().alpha = 1f;

        if (OnActivedCanvas != null)
        {
            OnActivedCanvas();
        }

        yield return null;
    }

    protected override void OnDestroy()
    {
        if (GameController.IsInstanceValid())
            GameController.instance.OnEndGame -= OnEndGame;
    }

    /// <summary>
    /// Routes the percentage to the player's or the enemy's HUD.
    /// </summary>
    public void SetInnatePowerValue(float percent, bool isPlayer)
    {
        if (isPlayer)
        {
            hudPlayer.SetInnatePowerValue(percent);
        }
        else
        {
            hudEnemy.SetInnatePowerValue(percent);
        }
    }

    public void AddHUDEffectIcon(int id, Texture2D icon, string displayName, bool isPlayer)
    {
        isAddStatusEffect = true;
        isAddStatusEffectId = id;
        isAddStatusEffectNameTex = icon.name;
        isAddStatusEffectDisplayName = displayName;
        isAddStatusEffectPlayer = isPlayer;

        if (isPlayer)
        {
            hudPlayer.AddEffectIcon(id, icon, displayName);
        }
        else
        {
            hudEnemy.AddEffectIcon(id, icon, displayName);
        }
    }

    public void HideHUDEffectIcon(int id, bool isPlayer)
    {
        isHideStatusEffect = true;
        isHideStatusEffectId = id;
        isHideStatusEffectPlayer = isPlayer;

        if (isPlayer)
        {
            hudPlayer.HideEffectIcon(id);
        }
        else
        {
            hudEnemy.HideEffectIcon(id);
        }
    }

    /// <summary>
    /// Unpauses first, which sets the time scale to 1, hides the pause panel and tells the server,
    /// and then hides the skip button.
    /// </summary>
    void OnEndGame()
    {
        OnPauseGame(false);

        skipBattleObj.SetActive(false);
    }

    public void OnPauseGame(bool isPause)
    {
        // The tap sound plays even when the pause request is rejected.
        SfxController.Sound.MenuBtnTap();

        // After the game ends, pausing is refused but unpausing is still allowed.
        if (GameController.instance.isEndGame && isPause)
            return;

        // Unpausing always restores a scale of 1, even if x2 speed was active before.
        Time.timeScale = isPause ? 0f : 1f;
        panelPausedGame.SetActive(isPause);

        // The server is notified only while a network instance exists; offline, the call pauses
        // locally only.
        if (ManualSingletonMono<SGUNet>.IsInstanceValid())
        {
            MC2S_PauseGame pauseGame = new MC2S_PauseGame(isPause);
            ManualSingletonMono<SGUNet>.instance.SendMessageToServer(pauseGame);
        }
    }

    public void OnSkipBattle()
    {
        UIManager.ShowLoading();
        // Time is frozen while the skip request runs. On timeout the earlier scale is restored.
        float prevTimeScale = Time.timeScale;
        Time.timeScale = 0f;

        ManualSingletonMono<SGUNet>.Instance.Request<SkipBattleResponse>(
        new SkipBattleRequest(false),
        (res, state, unit) =>
        {
            if (state == SGURequestUnit.State.Completed)
            {
                UIManager.HideLoading();
                // A completed request resets the scale to 1, not to the saved value, whether or
                // not it succeeded.
                Time.timeScale = 1f;

                // On success the game leaves for the UI scene; any error code goes to the shared
                // error handler and the battle stays loaded.
                if (res.ErrorCode == ErrorCode.Success)
                {
                    SGSceneManager.LoadLevel("scene_ui");
                }
                else
                {
                    ServerErrorHandler.HandleError(res.ErrorCode);
                }
            }
            else if (state == SGURequestUnit.State.Timeout)
            {
                UIManager.HideLoading();
                Time.timeScale = prevTimeScale;
                UIManager.ShowMessage("Request Timeout!\nPlease check your network and try again");
            }
        }, 5f, 0f);
    }

    public void OnQuitGame()
    {
        SfxController.Sound.BtnConfirm();

        // There are three paths. A replay stops playback and leaves without asking. A battle scene
        // asks for confirmation first. Any other scene stops recording and playback and reloads
        // itself.
        if(Singleton<MatchTypeManager>.Instance.IsReplayMatch)
        {
            //Stop replay
            if (ReplayManager.IsReplaying)
            {
                ReplayManager.StopPlayback(true);
            }

            Time.timeScale = 1;

            MusicController.Music.BGMenu();

            // Change scene
            SGSceneManager.LoadLevel("scene_ui");
        }
        else if (isBattleScene)
        {
            UIManager.ShowMessage(ScriptLocalization.UI_QUIT_CONFIRM, ScriptLocalization.UI_WARNING, MessageBox.Buttons.YesNo, (cb) =>
            {
                // Only Yes acts; the callback returns true for both answers.
                if (cb == MessageBox.DialogResult.Yes)
                {
                    //Stop record
                    if (ReplayManager.IsRecording)
                    {
                        ReplayManager.StopRecording();
                    }

                    // The scale is reset before the scene load so that the next scene does not
                    // start paused or sped up.
                    Time.timeScale = 1f;

                    // Send message to server
                    ManualSingletonMono<SGUNet>.instance.SendMessageToServer(new MC2S_QuitGame());

                    MusicController.Music.BGMenu();

                    // Change scene
                    SGSceneManager.LoadLevel("scene_ui");
                }

                return true;
            });
        }
        else
        {
            //Stop record
            if (ReplayManager.IsRecording)
            {
                ReplayManager.StopRecording();
            }

            //Stop replay
            if (ReplayManager.IsReplaying)
            {
                ReplayManager.StopPlayback(true);
            }

            Time.timeScale = 1f;

            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }
    }

    /// <summary>
    /// Called as a slider changes; isSound chooses the sound slider or the music slider. A nonzero
    /// value stores a flag of 1 and the level, and applies the volume. Zero leaves the stored prefs
    /// and the volume unchanged but turns the mute toggle on. For example, a slider at 0.3 stores
    /// Sound=1 and SoundValue=0.3, sets the volume to 0.3 and turns the toggle off.
    /// </summary>
    public void OnToggleValueChange(bool isSound)
    {
        if (isSound)
        {
            if (sliderSound.value != 0)
            {
                PlayerPrefs.SetFloat("Sound", (sliderSound.value == 0) ? 0f : 1f);
                PlayerPrefs.SetFloat("SoundValue", sliderSound.value);
                SfxController.Sound.audiosource.volume = sliderSound.value;
            }

            if (sliderSound.value == 0)
            {
                toggleSound.isOn = true;
            }
            else
            {
                toggleSound.isOn = false;
            }
        }
        else
        {
            if (sliderMusic.value != 0)
            {
                PlayerPrefs.SetFloat("Music", (sliderMusic.value == 0) ? 0f : 1f);
                PlayerPrefs.SetFloat("MusicValue", sliderMusic.value);
                MusicController.Music.audiosource.volume = sliderMusic.value;
            }

            if (sliderMusic.value == 0)
            {
                toggleMusic.isOn = true;
            }
            else
            {
                toggleMusic.isOn = false;
            }
        }
    }

    /// <summary>
    /// The toggle being on means muted. Muting stores a flag of 0 and zeroes the volume and slider
    /// but keeps SoundValue, so unmuting restores the last stored level.
    /// </summary>
    public void OnChangeSound()
    {
        bool soundMuted = toggleSound.isOn;
        SfxController.Sound.MenuBtnTap();

        if (!soundMuted) //set volume true
        {
            SfxController.Sound.audiosource.volume = PlayerPrefs.GetFloat("SoundValue", 1f);
            sliderSound.value = PlayerPrefs.GetFloat("SoundValue", 1f);
        }
        else //set volume false
        {
            PlayerPrefs.SetFloat("Sound", 0);
            SfxController.Sound.audiosource.volume = 0;
            sliderSound.value = 0f;
        }
    }

    /// <summary>
    /// Same logic as OnChangeSound for music, with a default level of 0.5.
    /// </summary>
    public void OnChangeMusic()
    {
        bool musicMuted = toggleMusic.isOn;
        SfxController.Sound.MenuBtnTap();

        if (!musicMuted)
        {
            MusicController.Music.audiosource.volume = PlayerPrefs.GetFloat("MusicValue", 0.5f);
            sliderMusic.value = PlayerPrefs.GetFloat("MusicValue", 0.5f);
        }
        else
        {
            PlayerPrefs.SetFloat("Music", 0);
            MusicController.Music.audiosource.volume = 0;
            sliderMusic.value = 0f;
        }
    }

    /// <summary>
    /// Increments the enum's integer value and wraps it to 0 once it passes 1, so clicks alternate
    /// between values 0 and 1. Each assignment runs the setter's side effects.
    /// </summary>
    public void OnClickedSpeedReplay()
    {
        int indexReplay = (int)SpeedReplay;
        indexReplay++;

        if(indexReplay > 1)
        {
            indexReplay = 0;
        }

        SpeedReplay = (SpeedReplayType)indexReplay;
    }
}
