/*
 * Shows the player's shield state and lets them remove or extend it. Shown sets the two panels,
 * the two icons, three labels and the remove button from GlobalTimer.timeShieldLeft, and Hidden
 * undoes the character hiding and closes the confirm panel. Removal sends a RemoveShieldRequest
 * and, on an OK reply, switches this dialog and any open UserProfileUI to the unshielded look.
 * Extending opens the shield dialog instead.
 */
using RALNEREX.UnityNetwork;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows whether a shield is active, based on GlobalTimer.timeShieldLeft: anything above 0 counts
/// as active.
/// </summary>
public class PopupShieldInfo : UIDialog
{
	public GameObject shieldActiveGO;
	public GameObject shieldInActiveGO;
	public GameObject iconShieldOn;
	public GameObject iconShieldOff;
	public GameObject popupConfirm;
	public Text lbShieldExpired, lbShieldActive, lbDescription, lbRemoveShieldDescription;
	public ButtonInteractable btnRemoveShield;

	public override void Init()
	{
		base.Init();
	}

	public override void Shown()
	{
		base.Shown();
		// Shown hides the menu character and Hidden shows it again, so these two calls must stay
		// paired.
		ManualSingletonMono<ControllCharacterMenu>.Instance.ActiveCharacter(false);
		shieldActiveGO.SetActive(GlobalTimer.timeShieldLeft > 0);
		shieldInActiveGO.SetActive(GlobalTimer.timeShieldLeft <= 0);
		// For example, a timeShieldLeft of 0 or below shows UI_NONE and the unprotected texts,
		// while any positive value is formatted as a time.
		lbShieldExpired.text = GlobalTimer.timeShieldLeft > 0 ? Utils.GetStringTimeByTotalSeconds(GlobalTimer.timeShieldLeft) : I2.Loc.ScriptLocalization.UI_NONE;
		lbShieldActive.text = GlobalTimer.timeShieldLeft > 0 ? I2.Loc.ScriptLocalization.SHIELD_SHIELD : I2.Loc.ScriptLocalization.SHIELD_UNPROTECTED;
		lbDescription.text = GlobalTimer.timeShieldLeft > 0 ? I2.Loc.ScriptLocalization.SHIELD_DESC : I2.Loc.ScriptLocalization.SHIELD_OFF_DESC;
		btnRemoveShield.IsActive = GlobalTimer.timeShieldLeft > 0;
		iconShieldOn.SetActive(GlobalTimer.timeShieldLeft > 0);
		iconShieldOff.SetActive(GlobalTimer.timeShieldLeft <= 0);
	}

	public override void Hidden()
	{
		base.Hidden();
		ManualSingletonMono<ControllCharacterMenu>.Instance.ActiveCharacter(true);
		// The confirm panel is hidden so that the dialog opens without it the next time.
		popupConfirm.SetActive(false);
	}

	public void OnClickedRemoveShield()
	{
		SfxController.Sound.MenuBtnTap();
		ManualSingletonMono<SGUNet>.Instance.Request(new RemoveShieldRequest(), (RemoveShieldResponse res, SGURequestUnit.State state, SGURequestUnit unit) =>
		{
			// Any state other than Completed leaves the dialog unchanged.
			if (state == SGURequestUnit.State.Completed)
			{
				// On success, only the UI is updated. GlobalTimer.timeShieldLeft is not changed
				// here, and failures are ignored silently.
				if ((int)res.ErrorCode == (int)ErrorCode.OK)
				{
					btnRemoveShield.IsActive = false;
					iconShieldOn.SetActive(false);
					iconShieldOff.SetActive(true);
					shieldActiveGO.SetActive(false);
					shieldInActiveGO.SetActive(true);
					lbShieldExpired.text = I2.Loc.ScriptLocalization.UI_NONE;
					// The profile header is updated too, but only when it exists.
					if (UserProfileUI.instance != null)
					{
						UserProfileUI.instance.txt_ShieldExpired.text = I2.Loc.ScriptLocalization.UI_NONE;
						UserProfileUI.instance.iconShield.gameObject.SetActive(false);
						UserProfileUI.instance.iconShield_InActive.gameObject.SetActive(true);
					}
				}
			}
		});
	}

	public void OnClickedExtendShield()
	{
		SfxController.Sound.MenuBtnTap();
		UIManager.ShowDialog(UIDialogName.PopupShield);
		// The shop dialog is shown before this dialog closes.
		CloseDialog();
	}

	public void OnShowWarning()
	{
		SfxController.Sound.MenuBtnTap();
		// Only the warning text is set here. No request is sent.
		lbRemoveShieldDescription.text = I2.Loc.ScriptLocalization.SHIELD_REMOVE_SHIELD_WARNING;
	}
}
