/*
 * Refreshes the game mode menu each time it is shown. It sets the two 1v1 titles from localized
 * text, then shows or hides the lock overlays for manual 1v1 and PVE by comparing the player's
 * level with each mode's required level.
 */
using UnityEngine;
using UnityEngine.UI;
using I2.Loc;

public class MenuGamemodeUI : MonoBehaviour
{
	public static MenuGamemodeUI instance;
	public Text lb1vs1Auto;

	public Text lb1vs1Manual;
	public Text lb1vs1ManualDesc;
	public GameObject lb1vs1ManualLock;
	public Text lb1vs1ManualLockDesc;

	public Text lbPVE;
	public Text lbPVEDesc;
	public GameObject lbPVELock;
	public Text lbPVELockDesc;


	void Awake()
	{
		instance = this;
	}

	void OnEnable()
	{	

		lb1vs1Auto.text = string.Format(ScriptLocalization.UI_1V1_AUTO_NEW_LINE);
		lb1vs1Manual.text = string.Format(ScriptLocalization.UI_1V1_MANUAL_NEW_LINE);

		// The lock object is shown with its label text when the level is too low.
		if (SGPlayersManager.PlayerMe.Level < SGConfigManager.configOpenAtLevel.GetConfigById(0).Manual1vs1LevelRequired)
		{
			lb1vs1ManualLock.SetActive (true);
			lb1vs1ManualLockDesc.text = string.Format(ScriptLocalization.UI_LEVEL_REQUIRED, SGConfigManager.configOpenAtLevel.GetConfigById(0).Manual1vs1LevelRequired);
		}
		else
		{
			lb1vs1ManualLock.SetActive (false);
		}


		// Unlike manual 1v1, the PVE threshold is a constant rather than a config value; a player
		// exactly at MIN_LEVEL_PVE is unlocked.
		if (SGPlayersManager.PlayerMe.Level < GameConst.MIN_LEVEL_PVE)
		{
			lbPVELock.SetActive (true);
			lbPVELockDesc.text = string.Format (ScriptLocalization.UI_LEVEL_REQUIRED, GameConst.MIN_LEVEL_PVE);
		}
		else
		{
			lbPVELock.SetActive (false);
		}
	}
		
}
