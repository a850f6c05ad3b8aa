/*
 * Runs the battle scene while the tutorial is active. Start loads the step's tutorial profile and
 * turns off the normal BattleStartUI and pause button. Intro steps start at once from positions
 * pulled closer together and render the main camera into a TV texture. Other steps run a
 * one-second countdown first. Start subscribes to result-dialog, HUD and GameController events,
 * and OnDestroy removes them under the same tutorial check. Starting the battle places both
 * fighters and, unless the step delays the battle, begins a per-second battle timer.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class TutorialHelperBattle : MonoBehaviour
{
	public static TutorialHelperBattle instance;
	public GameObject battleStartUIObj;
	public Transform playerInitPos;
	public Transform enemyInitPos;
	public Text lbCountDown;
	public MainGameUI maingameCanvas;
	public GameObject animDefeatEnemy;
	public GameObject tvFrame;
	public GameObject btnPause;
	public HUDCharUI HUDCharUIPlayer;
	public Text textLevel;
	public Text textRankPoint;
	public Text textTimeBattle;
	public RenderTexture tutTvRenderTexture;
	/// <summary>
	/// Trace: InvokeCountDown shows 5, 4, 3, 2, 1 on ticks at 0–4 s, then starts the battle on the
	/// sixth tick at 5 s.
	/// </summary>
	[SerializeField]private int curTimeCountdown = 5;
	/// <summary>
	/// Battle length in seconds, shown as mm:ss by CountDownDropMapTutorial and lowered by one each
	/// second.
	/// </summary>
	public int timeBattleTutorial = 15;

	void Start ()
	{
		// The first instance is kept; later ones do not replace it.
		if (instance == null)
		{
			instance = this;
		}
		if (TutorialController.instance != null && TutorialController.instance.isSkipTutorial)
		{
			// A skipped tutorial returns before any event subscription, so this object then
			// changes nothing in the battle.
			return;
		}
		if (TutorialController.instance != null && TutorialController.instance.isTutorial)
		{
			LoadUserProfileDataTutorial();
			DisableBattleStartUIScript();
			DisableButtonPause();
			if (TutorialController.instance.tutorialStepManager.tutorialStepDataCurrent.isIntro)
            {
				CustomStartPosIntro();
				StartTutorialBattle();
				if (maingameCanvas != null)
				{
					maingameCanvas.OnActivedCanvas += HideALLBattleUI;
				}
                TutorialController.instance.HidePanelLoading();
				ShowTV();
            }
			else
			{
				TutorialController.instance.ShowNextTutorialIndex();
				lbCountDown.text = "" + curTimeCountdown;
				// The first tick runs immediately, then once per second until InvokeCountDown
				// cancels itself.
				InvokeRepeating("InvokeCountDown", 0, 1);
				if (TutorialController.instance.tutorialStepManager.tutorialStepDataCurrent.tutorialId_Analytics.Equals("battle_intro"))
				{
					ADAnalytic.TutorialStep(TutorialController.instance.tutorialStepManager.tutorialStepDataCurrent.tutorialId_Analytics, 2);
				}
			}
			ResultDialogUI.OnShowBattleResult += HandlerBattleResult;
			HUDCharUIPlayer.OnInitUserDataComplete += CustomUserProfileDataTutorial;
			if (GameController.Instance != null)
			{
				GameController.Instance.OnShowResult += CustomBattleReward;
			}
		}
	}

	void OnDestroy()
	{
		if (TutorialController.instance != null && TutorialController.instance.isTutorial)
		{
			if (maingameCanvas != null)
			{
				maingameCanvas.OnActivedCanvas -= HideALLBattleUI;
			}
			if (ManualSingletonMono<GameController>.Instance != null)
			{
				ManualSingletonMono<GameController>.Instance.OnShowResult -= CustomBattleReward;
			}
			ResultDialogUI.OnShowBattleResult -= HandlerBattleResult;
			if (HUDCharUIPlayer != null)
			{
				HUDCharUIPlayer.OnInitUserDataComplete -= CustomUserProfileDataTutorial;
			}
		}
	}

	private void InvokeCountDown()
	{
		if (curTimeCountdown > 0)
		{
			lbCountDown.text = "" + curTimeCountdown;
			curTimeCountdown -= 1;
		}
		else
		{
			StartTutorialBattle();
			CancelInvoke("InvokeCountDown");
		}
	}

	private void StartTutorialBattle()
	{
		if (TutorialController.instance != null && TutorialController.instance.isTutorial)
		{
			if (TutorialController.instance.tutorialStepManager.tutorialStepDataCurrent.tutorialId_Analytics.Equals("battle_intro"))
			{
				ADAnalytic.TutorialStep(TutorialController.instance.tutorialStepManager.tutorialStepDataCurrent.tutorialId_Analytics, 3);
			}
			//set player po
			ManualSingletonMono<GameController>.Instance.player.transform.position = playerInitPos.localPosition;
			ManualSingletonMono<GameController>.Instance.player.transform.rotation = playerInitPos.localRotation;
			//set enemy po
			ManualSingletonMono<GameController>.Instance.enemy.transform.position = enemyInitPos.localPosition;
			ManualSingletonMono<GameController>.Instance.enemy.transform.rotation = enemyInitPos.localRotation;
			
			GameController.MainCam.enabled = true;
			battleStartUIObj.gameObject.SetActive(false);
			// With isDelayBattle, startedGame, the camera controller and the battle timer are all
			// left off here.
			if (!TutorialController.instance.tutorialStepManager.tutorialStepDataCurrent.isDelayBattle)
			{
				ManualSingletonMono<GameController>.Instance.startedGame = true;
				GameController.MainCamCtrl.enabled = true;
				InvokeRepeating("CountDownDropMapTutorial", 1, 1);
			}
			TutorialController.instance.LoadPlayerMeDataReal();
		}
	}

	private void DisableBattleStartUIScript()
	{
		if (battleStartUIObj.GetComponent<BattleStartUI>() != null)
		{
			// Pending invokes on BattleStartUI are cancelled before it is disabled, so it cannot
			// act later on a timer.
			battleStartUIObj.GetComponent<BattleStartUI>().CancelInvoke();
			battleStartUIObj.GetComponent<BattleStartUI>().enabled = false;
		}
	}

	private void HideALLBattleUI()
	{
		if (TutorialController.instance != null && TutorialController.instance.isTutorial)
		{
			maingameCanvas.GetComponent<Canvas>().enabled = false;
		}
	}


	private void CustomBattleReward()
	{
		if (TutorialController.instance != null && TutorialController.instance.isTutorial)
		{
			// The step-extension record is looked up by StepTutorialIndex - 1. If either record is
			// missing, the default battleResultData is left in place.
			ConfigTutorialStepDataExtensionRecord configTutorialStepDataExtensionRecord = SGConfigManager.configTutorialStepDataExtension.GetConfigById(TutorialController.instance.StepTutorialIndex - 1);
			if (configTutorialStepDataExtensionRecord != null)
			{
				int tutorialBattleIndex = configTutorialStepDataExtensionRecord.tutorialBattleIndex;
				ConfigTutorialBattleRewardRecord configTutorialBattleReward = SGConfigManager.configTutorialBattleReward.GetConfigByTutorialBattleIndex(tutorialBattleIndex);
				if (configTutorialBattleReward != null)
				{
					// Replaces the static result data that ResultDialogUI reads.
					ResultDialogUI.battleResultData = new BattleResultData()
					{
						goldReward = configTutorialBattleReward.goldReward,
						expReward = configTutorialBattleReward.expReward,
						rankPointChanged = configTutorialBattleReward.rankPointChanged,
						notiChest = (NotiChestReward)configTutorialBattleReward.notiChest
					};
				}
			}
			if (TutorialController.instance.tutorialStepManager.tutorialStepDataCurrent.isStartOnEndBattle)
			{
				// Steps flagged isStartOnEndBattle move the tutorial on here, when the result is
				// shown.
				TutorialController.instance.ShowNextTutorialIndex();
			}
		}
	}
	private void HandlerBattleResult(GameObject[] btnsWillHide)
	{
		if (TutorialController.instance != null && TutorialController.instance.isTutorial)
		{
			if (TutorialController.instance.tutorialStepManager.tutorialStepDataCurrent.isIntro)
			{
				// Intro steps get no result dialog at all. Other steps keep it but hide the
				// buttons it passes in.
				UIManager.DestroyDialog(UIDialogName.ResultDialog);
			}
			else
			{
				if (btnsWillHide != null)
				{
					for (int i = 0; i < btnsWillHide.Length; i++)
					{
						btnsWillHide[i].SetActive(false);
					}
				}
			}
			if (TutorialController.instance.tutorialStepManager.tutorialStepDataCurrent.tutorialId_Analytics.Equals("battle_intro") || TutorialController.instance.tutorialStepManager.tutorialStepDataCurrent.tutorialId_Analytics.Equals("equipment_equip"))
			{
				ADAnalytic.TutorialStep(TutorialController.instance.tutorialStepManager.tutorialStepDataCurrent.tutorialId_Analytics, 7);
			}
		}
	}

	public void LoadUserProfileDataTutorial()
	{
		int userProfileIndex = TutorialController.instance.tutorialStepManager.tutorialStepDataCurrent.tutorialUserProfileIndex;
		TutorialPlayerDataManager.Instance.LoadUserProfileByIndex(userProfileIndex);
	}

	public void CustomUserProfileDataTutorial()
	{
		if (TutorialController.instance != null && TutorialController.instance.isTutorial && TutorialPlayerDataManager.Instance != null)
		{
			textLevel.text = "" + TutorialPlayerDataManager.Instance.PlayerModelClone.Level;
			textRankPoint.text = "" + TutorialPlayerDataManager.Instance.PlayerModelClone.RankPoint;
		}
	}

	public void ShowAnimDefeatEnemy()
	{
		animDefeatEnemy.SetActive(true);
		// The defeat animation hides itself after 4 seconds.
		Invoke("DisableAnimDefeatEnemy", 4);
	}

	private void DisableAnimDefeatEnemy()
	{
		animDefeatEnemy.SetActive(false);
    }

	private void ShowTV()
	{
		// The main camera now draws into the render texture instead of the screen, so the battle
		// appears inside the TV frame.
		Camera.main.targetTexture = tutTvRenderTexture;
		tvFrame.gameObject.SetActive(true);
	}

	private void CountDownDropMapTutorial()
	{
		if (timeBattleTutorial > 0)
		{
			// Minutes and seconds are zero-padded to two digits. For example, 75 gives "01" and
			// "15", shown as "01:15"; the default 15 shows "00:15".
			string minute = timeBattleTutorial / 60 < 10 ? "0" + timeBattleTutorial / 60 : timeBattleTutorial / 60 + "";
			string second = timeBattleTutorial % 60 < 10 ? "0" + timeBattleTutorial % 60 : timeBattleTutorial % 60 + "";
			textTimeBattle.text = string.Format("{0}:{1}", minute, second);
			if (!textTimeBattle.gameObject.activeInHierarchy)
			{
				textTimeBattle.gameObject.SetActive(true);
			}
			timeBattleTutorial -= 1;
		}
		else
		{
			// At zero the label reads "0:0" without padding, and MainGameUI's intCountdown is
			// forced to 0.
			textTimeBattle.text = "0:0";
			if (ManualSingletonMono<MainGameUI>.Instance != null)
			{
				ManualSingletonMono<MainGameUI>.Instance.intCountdown = 0;
			}
			// CancelInvoke with no name stops every pending invoke on this component, including a
			// pending DisableAnimDefeatEnemy.
			CancelInvoke();
		}
	}

	/// <summary>
	/// custom vị trí start vào trận
	/// </summary>
	private void CustomStartPosIntro()
	{
		// Halves each marker's local x, for example 8 to 4. This changes the transforms in place,
		// and StartTutorialBattle reads them afterwards.
		var playerLocalPos = playerInitPos.localPosition;
		playerLocalPos.x = playerLocalPos.x / 2;
		playerInitPos.localPosition = playerLocalPos;
		var enemyLocalPos = enemyInitPos.localPosition;
		enemyLocalPos.x = enemyLocalPos.x/ 2;
		enemyInitPos.localPosition = enemyLocalPos;
	}

	private void DisableButtonPause()
	{
		btnPause.SetActive(false);
	}
}
