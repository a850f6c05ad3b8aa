/*
 * Runs one battle scene as a singleton. Awake resets the per-match flags, and Start picks the map
 * detail level from the saved quality setting. Once the server confirms readiness through
 * ReadyBattle, or a replay starts, Update drives the map-drop sequence after the UI countdown
 * reaches zero. When a match ends, ShowResultMatch takes the outcome from the server or by
 * checking deaths, freezes both sides and their clones, slows time and opens the result dialog.
 * Static helpers roll hit damage and run actions as coroutines hosted on this instance, and static
 * life-absorb counters link action execution to LifeSteal.
 */
using System.Collections;
using System.Collections.Generic;
using RALNEREX.UnityNetwork;
using UltimateReplay;
using UnityEngine;

public class GameController : ManualSingletonMono<GameController>
{
    /// <summary>
    /// Set to true by ShowResultMatch and never cleared in this class.
    /// </summary>
    public bool isEndGame;
    #region DELEGATE EVENT
    public System.Action OnEndGame;
    #endregion
    /// <summary>
    /// Guard so the result coroutine and OnShowResult run only once, even though OnEndGame fires on
    /// every ShowResultMatch call.
    /// </summary>
    private bool onShowResult = false;
    public System.Action OnShowResult;
    #region Variable Battle
    [Header("----------Battle----------")]
    public PlayerController player;
    public PlayerController player1;
    public AIController enemy;
    public bool startedGame = false;
    public bool botWithAI;
    [HideInInspector]
    public bool isMapImpact;
    [HideInInspector]
    public bool isShowResultCaption;
    [HideInInspector]
    public ResultMatch resultMatch;
    [HideInInspector]
    public ResultCaptionType resultCaptionType;
    /// <summary>
    /// Pending life-steal amounts per side. ExecuteActionCoroutine checks them after each normal
    /// hit, and LifeSteal applies them and resets them to zero. Being static, they are not reset by
    /// Awake.
    /// </summary>
    public static int lifeAbsorbPlayer;
    public static int lifeAbsorbEnemy;
    [HideInInspector]
    public int totalDamagePlayer;
    [HideInInspector]
    public int totalDamageAbilityPlayer;
    [HideInInspector]
    public int totalDamageEnemy;
    [HideInInspector]
    public int totalDamageAbilityEnemy;
    [HideInInspector]
    public int matchDuration;
    public Transform resultCaption;
    /// <summary>
    /// Kept so DropMapAnimation(false) can stop the camera shake loop.
    /// </summary>
    private Coroutine coroutineDropShakeCamera;
    private Coroutine coroutineCheckDrop;
    [HideInInspector]
    public bool receiveResultFromServer;
    #endregion

    #region Variable Map Impact
    [Header("----------Map impact----------")]
    public MapController mapController;
    /// <summary>
    /// Seconds StartDrop waits in the test scene before dropping the map. With 20, the drop begins
    /// 20 scaled seconds after the match starts.
    /// </summary>
    public int mapImpactAfter = 20;
    #endregion
    #region Variables Battle Results
    /// <summary>
    /// Update runs the drop sequence only when this is set.
    /// </summary>
    public bool rankMatch;
    /// <summary>
    /// One-shot latch so DropMapAnimation(true) fires once, whether from Update, StartDrop or
    /// DropShakeCamera. DropMapAnimation(false) also clears it, so a stopped drop is not restarted.
    /// </summary>
    private bool triggerDropMapAnimation = true;
    #endregion
    #region Variables Replay

    #endregion


    #region Process Battle
    [Header("----------Demo ability----------")]
    public PlayerDemoController playerDemo;
    public bool isDemoAbility;
    [HideInInspector]
    public Vector3 oldPosPlayer;
    [HideInInspector]
    public Vector3 oldPosEnemy;
    [HideInInspector]
    public Quaternion oldRotationEnemy;

    public bool isSceneTestGamePlay;
    /// <summary>
    /// Index into dictSwitchFighter. SwitchFighter assumes the keys run from 0 to Count-1 with no
    /// gaps.
    /// </summary>
    private int currentFighterId;
    [HideInInspector]
    public int currentFighterRemain;

    [Header("----------TEST----------")]
    public float testTimeScale = 2f;

    /// <summary>
    /// Finds the camera lazily by the MainCamera tag and caches it in a static. Unity's overloaded
    /// null check makes a destroyed camera from an earlier scene count as null, so it is looked up
    /// again. While no camera is found, every access logs an error and returns null.
    /// </summary>
    public static UnityEngine.Camera MainCam
    {
        get
        {
            if (m_mainCam == null)
            {
                GameObject mainCamera = GameObject.FindGameObjectWithTag("MainCamera");
                if (mainCamera != null)
                    m_mainCam = mainCamera.GetComponent<Camera>();
            }

            if (!m_mainCam)
            {
                Debug.LogError("Missing MainCamera in scene!!!");
            }

            return m_mainCam;
        }
    }
    private static Camera m_mainCam = null;

    /// <summary>
    /// Cached the same way; it needs MainCam to be non-null on first lookup.
    /// </summary>
    public static MainGameCameraCtrl MainCamCtrl
    {
        get
        {
            if (mainCamCtrl == null)
            {
                mainCamCtrl = MainCam.GetComponent<MainGameCameraCtrl>();
            }

            return mainCamCtrl;
        }
    }
    private static MainGameCameraCtrl mainCamCtrl;
    #endregion

    #region Variables Main Game UI

    public MainGameUI mainGameUI;
    [HideInInspector]
    public Dictionary<int, GameObject> dictSwitchFighter = new Dictionary<int, GameObject>();
    #endregion
    #region MonoBehaviour
    /// <summary>
    /// Resets per-match state. In demo mode, it records the starting poses of the demo player and
    /// the enemy and marks the game started; Update's drop path still skips demo mode.
    /// </summary>
    public override void Awake()
    {
        base.Awake();

        isShowResultCaption = false;
        isMapImpact = false;
        startedGame = false;
        receiveResultFromServer = false;
        onShowResult = false;
        resultMatch = ResultMatch.None;
        resultCaptionType = ResultCaptionType.None;

        #region Demo
        if (isDemoAbility)
        {
            //Save Default position and rotate
            oldPosPlayer = playerDemo.gameObject.transform.position;
            oldPosEnemy = enemy.gameObject.transform.position;
            oldRotationEnemy = enemy.gameObject.transform.rotation;
            startedGame = true;
        }
        #endregion
    }
    #endregion
    /// <summary>
    /// Returns true once a result is set or either main character has died. The null checks let it
    /// be called before the controllers are assigned.
    /// </summary>
    public bool HaveResultMatch()
    {
        return resultMatch != ResultMatch.None
                   || (player != null && player.Character != null && player.Character.IsDied)
                   || (enemy != null && enemy.Character != null && enemy.Character.IsDied);
    }


    /// <summary>
    /// Values 0–2 of the saved quality setting (default 0) show mapLod1, and higher values show
    /// mapLod0. DropMapAnimationOnly uses the same threshold, so the animated set matches the
    /// visible one.
    /// </summary>
    private void Start()
    {
        if (!isDemoAbility)
        {
            if (PlayerPrefs.GetInt("QualitySetting", 0) <= 2)
            {
                //if Low Graphic 
                mapController.mapLod0.SetActive(false);
                mapController.mapLod1.SetActive(true);
            }
            else
            {
                //if High Graphic 
                mapController.mapLod1.SetActive(false);
                mapController.mapLod0.SetActive(true);
            }
        }
    }
    #region Update battle
    /// <summary>
    /// Ensures the drop sequence is started at most once per scene.
    /// </summary>
    bool triggerDrop = false;
    private void Update()
    {
        // Only ranked, started, non-demo matches reach the drop logic. The test scene starts the
        // timed StartDrop. Otherwise the code waits for the UI countdown to reach 0: a floating
        // island gets the shake and drop-check loops, while ground-on-fire plays the drop
        // animation directly.
        if (startedGame && !isDemoAbility && rankMatch)
        {
            if (isSceneTestGamePlay)
            {
                if (!triggerDrop)
                {
                    StartCoroutine(StartDrop());
                    triggerDrop = true;
                }
            }
            else if (ManualSingletonMono<MainGameUI>.instance.intCountdown == 0 && !triggerDrop)
            {
                //Change map
                if (SceneName.IsBattleFloatingIsland)
                {
                    coroutineDropShakeCamera = StartCoroutine(DropShakeCamera());
                    coroutineCheckDrop = StartCoroutine(CheckDrop());
                }
                else if (SceneName.IsBattleGroundOnFire && triggerDropMapAnimation)
                {
                    triggerDropMapAnimation = false;
                    DropMapAnimation(true);
                }
                // Set even when neither scene kind matches, so this branch is not re-evaluated
                // every frame.
                triggerDrop = true;
            }
        }

        // Test-scene shortcut that cycles fighters when the player allows switching.
        if (Input.GetKeyDown(KeyCode.S) && isSceneTestGamePlay && player.switchFighter)
        {
            SwitchFighter();
        }
    }

    /// <summary>
    /// Hides the current fighter and advances the id with wrap-around (three entries: 0→1→2→0). It
    /// places the next fighter at the old fighter's pose, activates it and retargets the camera's
    /// first target. It then refreshes the HUD once the fighter is initialised and makes the enemy
    /// pick a new target. The old transform stays readable after SetActive(false) because
    /// deactivation does not destroy it.
    /// </summary>
    public void SwitchFighter()
    {
        dictSwitchFighter[currentFighterId].SetActive(false);
        Transform temp = dictSwitchFighter[currentFighterId].transform;
        currentFighterId += 1;
        if (currentFighterId >= dictSwitchFighter.Count)
        {
            currentFighterId = 0;
        }
        dictSwitchFighter[currentFighterId].transform.position = temp.position;
        dictSwitchFighter[currentFighterId].transform.rotation = temp.rotation;
        dictSwitchFighter[currentFighterId].SetActive(true);
        MainCamCtrl.targets[0] = dictSwitchFighter[currentFighterId].transform;
        StartCoroutine(SetCharUI(dictSwitchFighter[currentFighterId].GetComponent<BaseController>()));
        enemy.targetObjOnNormalAttack = false;
        enemy.FindNewTarget();
    }

    /// <summary>
    /// Polls each frame until the newly activated controller reports inited, so the HUD never reads
    /// an unready Character.
    /// </summary>
    private IEnumerator SetCharUI(BaseController baseController)
    {
        while (!baseController.inited)
        {
            yield return null;
        }
        mainGameUI.hudPlayer.SetCharUI(baseController.Character, true);
    }

    /// <summary>
    /// Sends the ready request for the current mode and retries on timeout with a higher count.
    /// Trace: call(0) sends; a timeout calls (1), which sends; another timeout calls (2), where
    /// curTryReady reaches 3. At that point the error message is shown instead, so two requests go
    /// out before the player is asked.
    /// </summary>
    public void ReadyBattle(int attemptTryReady = 0)
    {
        int curTryReady = attemptTryReady + 1;
        if (curTryReady >= 3)
        {
            // If disconnected, the network is resumed and the UI scene loaded. Otherwise the retry
            // count restarts from zero.
            UIManager.ShowMessage("Oops Sorry! Network Error >.<", new MessageBox.Callback((MessageBox.DialogResult dialogResult) =>
            {
                if (!ManualSingletonMono<SGUNet>.instance.IsConnected)
                {
                    ManualSingletonMono<SGUNet>.instance.TryResumeNetwork(0.2f);
                    SGSceneManager.LoadLevel("scene_ui");
                }
                else
                {
                    ReadyBattle(0);
                }
                return true;
            }));
            return;
        }

        switch (Singleton<GameModeManager>.Instance.gameMode)
        {
            case GameMode.VS_1_1_AUTO:
            case GameMode.VS_1_1_MANUAL:
                ManualSingletonMono<SGUNet>.instance.Request<ReadyBattleResponse>(
                    new ReadyBattleRequest(SGPlayersManager.Challenger.PlayFabId, Singleton<GameModeManager>.Instance.gameMode, Singleton<GameModeManager>.Instance.map),
                    (ReadyBattleResponse res, SGURequestUnit.State state, SGURequestUnit unit) =>
                    {
                        // Completion starts the game, begins replay recording, marks the result as
                        // server-driven and starts HP sync every 0.1 seconds. States other than
                        // Completed and Timeout are ignored.
                        if (state == SGURequestUnit.State.Completed)
                        {
                            startedGame = true;
                            ReplayManager.BeginRecording(true);
                            receiveResultFromServer = true;
                            ManualSingletonMono<BattleNetworking>.instance.InitOnStartedBattle();
                            ManualSingletonMono<BattleNetworking>.instance.SendUpdateHPInternval(0.1f);
                        }
                        else if (state == SGURequestUnit.State.Timeout)
                        {
                            ReadyBattle(curTryReady);
                        }
                    }, 4f, 0f);
                break;
            // Same flow as the 1v1 modes, but without InitOnStartedBattle and with the PVE HP
            // sync.
            case GameMode.VS_PVE:
                ManualSingletonMono<SGUNet>.instance.Request<ReadyBattlePVEResponse>(
                    new ReadyBattlePVERequest(),
                    (ReadyBattlePVEResponse res, SGURequestUnit.State state, SGURequestUnit unit) =>
                    {
                        if (state == SGURequestUnit.State.Completed)
                        {
                            startedGame = true;
                            ReplayManager.BeginRecording(true);
                            receiveResultFromServer = true;
                            ManualSingletonMono<BattleNetworking>.instance.SendUpdateHPInternvalPVE(0.1f);
                        }
                        else if (state == SGURequestUnit.State.Timeout)
                        {
                            ReadyBattle(curTryReady);
                        }
                    }, 4f, 0f);
                break;
            // Other modes send nothing, so startedGame stays false.
            default:
                break;
        }
    }

    /// <summary>
    /// Plays back a recording instead of recording. receiveResultFromServer is left false, so the
    /// end result is computed locally from deaths.
    /// </summary>
    public void ReadyReplay()
    {
        startedGame = true;
        ReplayManager.BeginPlayback(true);
        ManualSingletonMono<MainGameUI>.Instance.lbReplay.gameObject.SetActive(true);
    }

    /// <summary>
    /// Test-scene counterpart of the drop branch in Update, delayed by mapImpactAfter seconds of
    /// scaled time.
    /// </summary>
    IEnumerator StartDrop()
    {
        yield return new WaitForSeconds(mapImpactAfter);
        if (SceneName.IsTestFloatingIsland)
        {
            coroutineDropShakeCamera = StartCoroutine(DropShakeCamera());
            coroutineCheckDrop = StartCoroutine(CheckDrop());
        }
        else if (SceneName.IsTestGroundOnFire && triggerDropMapAnimation)
        {
            triggerDropMapAnimation = false;
            DropMapAnimation(true);
        }
    }

    /// <summary>
    /// isMapImpact mirrors the requested state. Stopping also clears the latch and ends the shake
    /// loop, so the drop cannot be triggered again.
    /// </summary>
    public void DropMapAnimation(bool isDrop)
    {
        isMapImpact = isDrop;
        DropMapAnimationOnly(isDrop);
        if (!isDrop)
        {
            triggerDropMapAnimation = false;
            if (coroutineDropShakeCamera != null)
            {
                StopCoroutine(coroutineDropShakeCamera);
            }
        }
    }

    /// <summary>
    /// On drop, the ground animator gets the "drop" trigger. On stop, it is frozen with speed 0
    /// rather than reset. The impact animators of the LOD set chosen by the same quality threshold
    /// as Start are enabled or disabled to match.
    /// </summary>
    public void DropMapAnimationOnly(bool isDrop)
    {
        if (mapController.animatorGround != null)
        {
            if (isDrop)
            {
                mapController.animatorGround.SetTrigger("drop");
            }
            else
            {
                mapController.animatorGround.speed = 0;
            }
        }

        if (PlayerPrefs.GetInt("QualitySetting", 0) <= 2)
        {
            for (int i = 0; i < mapController.animMapImpactLod1.Count; i++)
            {
                if (mapController.animMapImpactLod1[i] != null)
                {
                    mapController.animMapImpactLod1[i].enabled = isDrop;
                }
            }
        }
        else
        {
            for (int i = 0; i < mapController.animMapImpactLod0.Count; i++)
            {
                if (mapController.animMapImpactLod0[i] != null)
                {
                    mapController.animMapImpactLod0[i].enabled = isDrop;
                }
            }
        }
    }

    /// <summary>
    /// Loops while no result is set: it waits 1.5 seconds, shakes the camera and waits 0.5 seconds,
    /// so it repeats about every 2 seconds. The first pass also starts the drop animation through
    /// the latch.
    /// </summary>
    IEnumerator DropShakeCamera()
    {
        while (resultMatch == ResultMatch.None)
        {
            yield return new WaitForSeconds(1.5f);
            MainCamCtrl.Shakecamera(0.5f, 2);
            yield return new WaitForSeconds(0.5f);
            if (triggerDropMapAnimation)
            {
                triggerDropMapAnimation = false;
                DropMapAnimation(true);
            }
        }
    }

    /// <summary>
    /// Every 0.1 seconds it flags the main fighters, their clones and every Skeleton-tagged object
    /// as map-dropped, so objects spawned later are flagged too. The loop itself has no exit
    /// condition.
    /// </summary>
    IEnumerator CheckDrop()
    {
        while (true)
        {
            yield return new WaitForSeconds(0.1f);
            player.isMapDrop = enemy.isMapDrop = true;

            for (int i = 0; i < player.listCloneObjs.Count; i++)
            {
                player.listCloneObjs[i].GetComponent<BaseController>().isMapDrop = true;
            }

            for (int i = 0; i < enemy.listCloneObjs.Count; i++)
            {
                enemy.listCloneObjs[i].GetComponent<BaseController>().isMapDrop = true;
            }

            var objs = GameObject.FindGameObjectsWithTag("Skeleton");
            foreach (var go in objs)
            {
                var skeleton = go.GetComponent<BaseController>();
                skeleton.isMapDrop = true;
            }
        }
    }
    #endregion

    /// <summary>
    /// Casts a sphere from 1000 units above pos straight down for 2000 units, covering ±1000
    /// vertically (pos.y 5 sweeps from 1005 to -995). It returns each Floor-tagged object once. It
    /// returns null when nothing is hit, but an empty list when hits exist and none is Floor.
    /// </summary>
    public List<GameObject> FindTargetsAround(Vector3 pos, float radius)
    {
        pos.y += 1000;
        var colliders = Physics.SphereCastAll(pos, radius, Vector3.down, 2000);
        if (colliders.Length > 0)
        {
            List<GameObject> result = new List<GameObject>();
            for (int i = 0; i < colliders.Length; i++)
            {
                if (colliders[i].collider.tag == "Floor" && !result.Contains(colliders[i].collider.gameObject))
                {
                    result.Add(colliders[i].collider.gameObject);
                }
            }
            return result;
        }

        return null;
    }

    #region ShowResultMatch
    /// <summary>
    /// OnEndGame fires on every call, while the result coroutine and OnShowResult run only on the
    /// first.
    /// </summary>
    public void ShowResultMatch(ResultMatch resultMatchBattle = ResultMatch.None)
    {
        isEndGame = true;
        if (OnEndGame != null)
        {
            OnEndGame.Invoke();
        }
        if (!onShowResult)
        {
            onShowResult = true;
            StartCoroutine(ShowResultMatch_Coroutine(resultMatchBattle));
            if(OnShowResult != null)
            {
                OnShowResult.Invoke();
            }
        }
    }
    /// <summary>
    /// Waits one frame, then decides the result. Without a server result, it reads IsDied from
    /// controllers tagged Player or Enemy. A later controller with the same tag overwrites the
    /// earlier value. With a server result, the passed value is used as is.
    /// </summary>
    private IEnumerator ShowResultMatch_Coroutine(ResultMatch resultMatchBattle = ResultMatch.None)
    {
        yield return null;
        ResultMatch result = ResultMatch.None;
        if (!receiveResultFromServer)
        {
            BaseController[] baseControllers = FindObjectsOfType<BaseController>();
            int playerIsDied = 0;
            int enemyIsDied = 0;
            for (int i = 0; i < baseControllers.Length; i++)
            {
                if (baseControllers[i].CompareTag("Player"))
                {
                    playerIsDied = baseControllers[i].Character.IsDied ? 1 : 0;
                }
                else if (baseControllers[i].CompareTag("Enemy"))
                {
                    enemyIsDied = baseControllers[i].Character.IsDied ? 1 : 0;
                }
            }
            // Both dead gives Draw, player dead gives Lose, and anything else gives Win, including
            // neither dead.
            result = (playerIsDied == 1 && enemyIsDied == 1) ? ResultMatch.Draw : (playerIsDied == 1 ? ResultMatch.Lose : ResultMatch.Win);
        }
        else
        {
            result = resultMatchBattle;
        }
        // A draw skips the freeze and shows results after 1.5 seconds. Other results freeze both
        // sides at once, mark the winner after 1.5 seconds, and stop the match 3 seconds later,
        // 4.5 seconds in total.
        if (result == ResultMatch.Draw)
        {
            resultMatch = result;
            StartCoroutine(StopMatch(1.5f, result));
        }
        else
        {

            resultMatch = result;
            //Have stop atk
            if (result == ResultMatch.Win)
            {
                ForceStopAtk("Player");
            }
            else
            {
                ForceStopAtk("Enemy");
            }

            yield return new WaitForSeconds(1.5f);

            if (result == ResultMatch.Win)
            {
                // Any non-Win result, including None passed from the server, marks the enemy as
                // winner.
                player.Character.IsWin = true;
            }
            else
            {
                enemy.Character.IsWin = true;
            }
            StartCoroutine(StopMatch(3f, result));
        }
    }


    #region Force Stop Attack
    /// <summary>
    /// Stops both main fighters and their clones. Navigation stops, the agent is re-enabled only
    /// when on the floor, burning stops, every status is removed and skill previews end. Only the
    /// side whose tag matches is forced to idle, and that side's skeletons become winners.
    /// </summary>
    void ForceStopAtk(string tag)
    {
        if (tag.Equals("Player"))
        {
            player.AniCtrl.ForceIdle();
        }
        player.Navigation.Stop();
        if (player.IsOnFloor())
        {
            player.Navigation.agent.enabled = true;
        }
        player.StopBurn();
        // Iterates backwards so indexes stay valid if RemoveState removes entries from listStatus.
        for (int i = player.Character.listStatus.Count - 1; i >= 0; --i)
        {
            player.RemoveState(player.Character.listStatus[i]);
        }
        for (int i = 0; i < player.Character.skills.Count; i++)
        {
            player.Character.skills[i].StopPreview();
        }
        ForceCloneStopAtk(player, tag);

        if (tag.Equals("Enemy"))
        {
            enemy.AniCtrl.ForceIdle();
        }
        enemy.Navigation.Stop();
        if (enemy.IsOnFloor())
        {
            enemy.Navigation.agent.enabled = true;
        }
        enemy.StopBurn();
        ForceCloneStopAtk(enemy, tag);
        for (int i = enemy.Character.listStatus.Count - 1; i >= 0; --i)
        {
            enemy.RemoveState(enemy.Character.listStatus[i]);
        }
        for (int i = 0; i < enemy.Character.skills.Count; i++)
        {
            enemy.Character.skills[i].StopPreview();
        }
        SkeletonOnWin(tag);
    }

    /// <summary>
    /// Applies the same stop steps to each clone. Clones are forced to idle only when their owner's
    /// tag matches.
    /// </summary>
    private void ForceCloneStopAtk(BaseController _controller, string tag)
    {
        if (_controller.listCloneObjs.Count > 0)
        {
            for (int i = 0; i < _controller.listCloneObjs.Count; i++)
            {
                var clone = _controller.listCloneObjs[i].GetComponent<BaseController>();
                if (_controller.gameObject.tag.Equals(tag))
                {
                    clone.AniCtrl.ForceIdle();
                }
                clone.Navigation.Stop();
                if (clone.IsOnFloor())
                {
                    clone.Navigation.agent.enabled = true;
                }
                clone.StopBurn();
                for (int j = clone.Character.listStatus.Count - 1; j >= 0; --j)
                {
                    clone.RemoveState(clone.Character.listStatus[j]);
                }
                for (int j = 0; j < clone.Character.skills.Count; j++)
                {
                    clone.Character.skills[j].StopPreview();
                }
            }
        }
    }

    /// <summary>
    /// Skeletons whose tagOwner equals the given tag are marked winners and stop moving.
    /// </summary>
    void SkeletonOnWin(string tag)
    {
        var objs = GameObject.FindGameObjectsWithTag("Skeleton");
        foreach (var go in objs)
        {
            var skeleton = go.GetComponent<BaseController>();
            if (skeleton.tagOwner.Equals(tag))
            {
                skeleton.Character.IsWin = true;
                skeleton.Navigation.Stop();
            }
        }
    }
    #endregion
    /// <summary>
    /// After the delay, slows time and shows the result dialog. It opens immediately for a draw or
    /// when result data has already arrived. Otherwise it waits up to 3 seconds for the data and
    /// opens the dialog regardless. Recording is stopped last.
    /// </summary>
    IEnumerator StopMatch(float time, ResultMatch result)
    {
        yield return new WaitForSeconds(time);
        //Pause time
        Time.timeScale = 0.1f; // 0: could not call coroutine

        if (result == ResultMatch.Draw || ResultDialogUI.battleResultData != null)
        {
            UISingleton<UIDialogManager>.Instance.ShowDialog(UIDialogName.ResultDialog, result);
        }
        else
        {
            // Real time is used because scaled time now runs at a tenth, so this is 3 real
            // seconds.
            float timeout = Time.realtimeSinceStartup + 3;
            while (Time.realtimeSinceStartup < timeout && ResultDialogUI.battleResultData == null)
            {
                yield return null;
            }
            UISingleton<UIDialogManager>.Instance.ShowDialog(UIDialogName.ResultDialog, result);
        }

        if (ReplayManager.IsRecording)
        {
            ReplayManager.StopRecording();
        }
    }
    #endregion

    #region Variables Result Battle

    /// <summary>
    /// None (-1) means undecided; DropShakeCamera keeps looping while the value is None.
    /// </summary>
    public enum ResultMatch
    {
        None = -1,
        Win = 0,
        Lose = 1,
        Draw = 2
    }
    public enum ResultCaptionType
    {
        None = -1,
        RingOut = 0,
        Perfect = 1,
        KO = 2
    }
    #endregion
    #region Count Skill Usage
    /// <summary>
    /// Adds one to matchDuration each scaled second, starting after 1 second. Each call registers
    /// another repeating invoke, and after StopMatch sets the scale to 0.1 it ticks only every 10
    /// real seconds.
    /// </summary>
    public void CountdownContinuous()
    {
        InvokeRepeating("InvokeCountdown", 1, 1);
    }

    private void InvokeCountdown()
    {
        matchDuration++;
    }
    #endregion
    #region Current Game Variables
    #endregion


    #region Common Function

    /// <summary>
    /// Evasion is a percent roll: with evasion 25, a quarter of hits return 0 damage and no flags.
    /// Damage is ceil(atkDamage) plus the feast bonus, then multiplied by critDamage percent on a
    /// crit. Example: 50.2 becomes 51, plus 10 makes 61, and a crit at 150 gives ceil(91.5) = 92.
    /// </summary>
    public static HitInfo GetDamageCharacters(BaseCharacter attacker, BaseCharacter defender)
    {
        //1. Calculate for chance evasion
        float rate = UnityEngine.Random.Range(0f, 1f);
        if (rate < defender.totalAttr.evasion / 100f)
        {
            return new HitInfo() { damage = 0 };
        }
        //2. Owner Calculate
        int finalDamage = Mathf.CeilToInt(attacker.totalAttr.atkDamage);
        //Calc damage feast increase
        if (attacker.Controller.IsFeast)
        {
            finalDamage += attacker.Controller.damageFeastIncrease;
        }
        bool isCritDmg = false;
        rate = UnityEngine.Random.Range(0f, 1f);
        // The normal path rolls against critChance. Coup de grace uses critChanceCurrent, which
        // grows on each miss and resets on a crit.
        if (!attacker.Controller.IsCoupDeGrace)
        {
            if (rate < attacker.totalAttr.critChance / 100f)
            {
                finalDamage = Mathf.CeilToInt(finalDamage * (attacker.totalAttr.critDamage / 100f));
                isCritDmg = true;
            }
        }
        else
        {
            if (rate < attacker.totalAttr.critChanceCurrent / 100f)
            {
                finalDamage = Mathf.CeilToInt(finalDamage * (attacker.totalAttr.critDamage / 100f));
                isCritDmg = true;
                // Example with 10 per attack: 10%, then 20% after a miss, then 30%; a crit returns
                // it to 10%.
                attacker.totalAttr.critChanceCurrent = attacker.totalAttr.critChanceEachAttack;
            }
            else
            {
                attacker.totalAttr.critChanceCurrent += attacker.totalAttr.critChanceEachAttack;
            }
        }

        return new HitInfo() { damage = finalDamage, isCritDmg = isCritDmg, isWeaponDmg = true };
    }

    /// <summary>
    /// A null action is ignored. The coroutine runs on the singleton instance, so it stops if that
    /// GameController is disabled or destroyed.
    /// </summary>
    public static void ExecuteActions(BaseAction action, ActionTargetInfo actTargetInfo, object pars = null, float delay = 0f, HitInfo normalHitInfo = null)
    {
        if (action != null)
        {
            ManualSingletonMono<GameController>.instance.StartCoroutine(ExecuteActionCoroutine(action, actTargetInfo, pars, delay, normalHitInfo));
        }
    }

    /// <summary>
    /// Optionally delays, then calls Init once and Execute each frame while it returns CallAgain.
    /// After each Execute, pending life absorb triggers LifeSteal for the controller named by
    /// selfTargetedBy, but only for the action named "NormalHitAction".
    /// </summary>
    private static System.Collections.IEnumerator ExecuteActionCoroutine(BaseAction action, ActionTargetInfo actTargetInfo, object pars = null, float delay = 0f, HitInfo normalHitInfo = null)
    {
        if (delay != 0f)
        {
            yield return new WaitForSeconds(delay);
        }
        BaseAction.ReturnType ret = BaseAction.ReturnType.Done;

        action.Init(pars);
        do
        {
            ret = action.Execute(actTargetInfo, normalHitInfo);
            if (lifeAbsorbPlayer != 0 || lifeAbsorbEnemy != 0)
            {
                if (action.name == "NormalHitAction")
                {
                    ManualSingletonMono<GameController>.instance.StartCoroutine(LifeSteal(actTargetInfo.selfTargetedBy.GetComponent<BaseController>()));
                }
            }
            if (ret == BaseAction.ReturnType.CallAgain)
            {
                yield return null;
            }
        } while (ret == BaseAction.ReturnType.CallAgain);
    }
    /// <summary>
    /// Waits 0.05 seconds, then applies and clears the pending amount for the attacker's side. Any
    /// tag other than Player uses the enemy counter.
    /// </summary>
    public static System.Collections.IEnumerator LifeSteal(BaseController attacker)
    {
        yield return new WaitForSeconds(0.05f);
        if (attacker.tag == "Player")
        {
            attacker.OnLifeSteal(lifeAbsorbPlayer);
            lifeAbsorbPlayer = 0;
        }
        else
        {
            attacker.OnLifeSteal(lifeAbsorbEnemy);
            lifeAbsorbEnemy = 0;
        }
    }
    /// <summary>
    /// A null or empty list is ignored.
    /// </summary>
    public static void ExecuteActions(System.Collections.Generic.List<BaseAction> actions, ActionTargetInfo actTargetInfo, object pars = null, float delay = 0f)
    {
        if (actions != null && actions.Count > 0)
        {
            ManualSingletonMono<GameController>.instance.StartCoroutine(ExecuteActionsCoroutine(actions, actTargetInfo, pars, delay));
        }
    }
    /// <summary>
    /// Runs the actions in order, calling Init on each just before it runs. CallAgain repeats that
    /// action next frame, and Exit stops the rest. This path passes no hit info and triggers no
    /// life steal.
    /// </summary>
    private static System.Collections.IEnumerator ExecuteActionsCoroutine(System.Collections.Generic.List<BaseAction> actions, ActionTargetInfo actTargetInfo, object pars = null, float delay = 0f)
    {
        if (delay != 0f)
        {
            yield return new WaitForSeconds(delay);
        }
        BaseAction.ReturnType ret = BaseAction.ReturnType.Done;
        for (int i = 0; i < actions.Count; i++)
        {
            actions[i].Init(pars);
            do
            {
                ret = actions[i].Execute(actTargetInfo);
                if (ret == BaseAction.ReturnType.CallAgain)
                {
                    yield return null;
                }
            } while (ret == BaseAction.ReturnType.CallAgain);

            // SkipNext skips one following action. With three actions, action 0 returning SkipNext
            // moves i to 1, and the loop increment makes it 2. If the last action returns
            // SkipNext, i reaches Count and the run ends as Exit.
            if (ret == BaseAction.ReturnType.SkipNext)
            {
                ret = BaseAction.ReturnType.Done;
                i++;
                if (i >= actions.Count)
                {
                    ret = BaseAction.ReturnType.Exit;
                }
            }
            if (ret == BaseAction.ReturnType.Exit)
            {
                break;
            }
        }
    }
    #endregion
}
