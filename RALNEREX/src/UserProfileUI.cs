using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The menu's top bar: the player's name, level and experience, currencies, tower keys and shield
/// time, and the home button shown on the inner screens.
/// </summary>
public class UserProfileUI : MonoBehaviour
{
    public static UserProfileUI instance;

    public event Action OnInitUserProfileComplete;

    public Text txt_Nickname;
    public Text txt_Level;
    public Image img_Exp;
    public Text txt_Gold;
    public Text txt_Gem;
    public Text txt_TowerKey;
    public GameObject btnHome;
    public GameObject btnTowerKey;

    [Header("Shield")]
    public Text txt_ShieldExpired;
    public Image iconShield;
    public Image iconShield_InActive;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        if (SGPlayersManager.PlayerMe == null)
            return;
        // Listeners may change the player's values first (the tutorial shows its own).
        if (OnInitUserProfileComplete != null)
            OnInitUserProfileComplete();
        UpdateUserInfo();
        UpdateShield();
        InvokeRepeating("UpdateUserInfo", 1f, 1f);
        InvokeRepeating("UpdateShieldCountdown", 1f, 1f);
    }

    void OnDestroy()
    {
        if (instance == this)
            instance = null;
    }

    public void ActiveHomeButton(bool isActive)
    {
        if (btnHome != null)
            btnHome.SetActive(isActive);
    }

    public void OnClickHome()
    {
        SfxController.Sound.BtnCancel();
        if (MainMenuUI.instance != null)
            MainMenuUI.instance.ChangeUI(MainMenuUI.DefinationUI.TopUI);
    }

    public void UpdateUserInfo()
    {
        PlayerMeModel me = SGPlayersManager.PlayerMe;
        if (me == null)
            return;
        if (txt_Nickname != null) txt_Nickname.text = me.Nickname;
        if (txt_Level != null) txt_Level.text = me.Level.ToString();
        if (img_Exp != null) img_Exp.fillAmount = me.GetCurrentExpPercent;
        if (txt_Gold != null) txt_Gold.text = me.Property.Gold.ToString();
        if (txt_Gem != null) txt_Gem.text = me.Property.Gem.ToString();
        if (txt_TowerKey != null) txt_TowerKey.text = me.Property.TowerKey.ToString();
    }

    /// <summary>
    /// The tower key counter shows on the tower screen.
    /// </summary>
    public void ShowBtnTowerKey()
    {
        UpdateUserInfo();
        if (btnTowerKey != null)
            btnTowerKey.SetActive(true);
    }

    void UpdateShield()
    {
        bool isOn = GlobalTimer.timeShieldLeft > 0;
        iconShield.gameObject.SetActive(isOn);
        iconShield_InActive.gameObject.SetActive(!isOn);
        txt_ShieldExpired.text = isOn ? Utils.GetStringTimeByTotalSeconds(GlobalTimer.timeShieldLeft) : I2.Loc.ScriptLocalization.UI_NONE;
    }

    /// <summary>
    /// Counts down only while the shield shows, so a shield removed elsewhere stays off.
    /// </summary>
    void UpdateShieldCountdown()
    {
        if (iconShield.gameObject.activeSelf)
            UpdateShield();
    }
}
