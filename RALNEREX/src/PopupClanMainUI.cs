/*
 * Hosts the clan screen's tabbed panels and switches which child UI is active based on the toggles
 * and the local player's clan state. Init publishes the dialog through the static instance, which
 * other popups use to refresh it or to pass back a badge or country pick. Shown hides the menu top
 * bar, syncs the panels, and sets the extra tabs and their labels from joinedClan and the member
 * type. SetUIOnLeaveClan and ActiveMyClanUI repeat that tab setup after leaving or joining.
 */
using I2.Loc;
using UnityEngine;
using UnityEngine.UI;

public class PopupClanMainUI : UIDialog {
    /// <summary>
    /// Assigned in Init, so it stays null until the dialog has been initialised once.
    /// </summary>
    public static PopupClanMainUI instance;
    [Header("Child UIs")]
    public CreateSettingClanUI createSettingClanUI;

    public MyClanUI myClanUI;
    public JoinViewClanUI joinViewClanUI;
    public SocialClanUI socialClanUI;
    public ApplicationClanUI applicationClanUI;

    public GameObject PanelMail;

    public GameObject topLoading;

    [Header("Tab Unlocked by Joined Clan")]
    public GameObject[] tabUnlocked;

    // Tabs
    [Header("Toggles")]
    public Toggle toggleCreateSetting;

    public Toggle toggleJoinView;
    public Toggle toggleSocial;
    public Toggle toggleApplication;

    [Header("Text Tabs")]
    public Text[] lbTabCreateOrMyClan;

    public Text[] lbTabJoinOrViewClan;
    public Text[] lbTabApplications;

    public Toggle toggleLeftClan;
    public Toggle toggleLeftSocial;

    private void Awake () {
        // Each handler plays the switch sound only for a toggle turning on; a toggle turning off
        // stays silent.
        toggleLeftClan.onValueChanged.AddListener (delegate (bool arg0) {
            OnTabSwitch (toggleLeftClan.isOn);
        });
        toggleLeftSocial.onValueChanged.AddListener (delegate (bool arg0) {
            OnTabSwitch (toggleLeftSocial.isOn);
        });
    }

    public override void Init () {
        base.Init ();
        instance = this;

    }

    public override void Shown () {
        base.Shown ();

        if (MainMenuUI.instance != null) MainMenuUI.instance.ActiveTopRenders (false);
        if (UserProfileUI.instance != null) UserProfileUI.instance.gameObject.SetActive (false);

        // Panels are synced without sound because this call does not come from a user tap.
        OnToggleChangedNoSound ();

        // Init Tabs
        ActiveTabUnlocked (SGPlayersManager.PlayerMe.joinedClan && !(SGPlayersManager.PlayerMe.memberMeInfo.mt < 2));
        SetTabTextByJoinedClan ();
    }

    public override void Hidden () {
        base.Hidden ();
        if (MainMenuUI.instance != null) MainMenuUI.instance.ActiveTopRenders (true);
        if (UserProfileUI.instance != null) UserProfileUI.instance.gameObject.SetActive (true);

        PanelMail.SetActive (false);
        ShowLoading (false);
    }

    private void OnTabSwitch (bool isOn) {
        if (isOn)
            SfxController.Sound.TapSwitch ();
    }

    public void OnToggleChanged () {
        SfxController.Sound.TapSwitch ();
        OnToggleChangedNoSound ();
    }

    public void OnToggleChangedNoSound () {
        // The first tab serves two panels, create when the player is not in a clan and my clan
        // when they are; each of the other toggles maps to exactly one panel.
        createSettingClanUI.gameObject.SetActive (toggleCreateSetting.isOn && !SGPlayersManager.PlayerMe.joinedClan);
        myClanUI.gameObject.SetActive (toggleCreateSetting.isOn && SGPlayersManager.PlayerMe.joinedClan);
        joinViewClanUI.gameObject.SetActive (toggleJoinView.isOn);
        socialClanUI.gameObject.SetActive (toggleSocial.isOn);
        applicationClanUI.gameObject.SetActive (toggleApplication.isOn);
    }

    public void ShowLoading (bool isActive) {
        topLoading.SetActive (isActive);
    }

    /// <summary>
    /// The tab text is read from joinedClan, so that flag must already be false here for the labels
    /// to switch back to create.
    /// </summary>
    public void SetUIOnLeaveClan () {
        createSettingClanUI.ShowCreateUI ();
        ActiveTabUnlocked (false);
        SetTabTextByJoinedClan ();
    }

    /// <summary>
    /// Likewise expects joinedClan to be true already so the labels read my clan.
    /// </summary>
    public void ActiveMyClanUI () {
        myClanUI.gameObject.SetActive (true);
        ActiveTabUnlocked (true);
        SetTabTextByJoinedClan ();
    }

    public void ActiveTabUnlocked (bool isActive) {
        for (var i = 0; i < tabUnlocked.Length; i++) {
            tabUnlocked[i].SetActive (isActive);
        }
    }

    public void SetTabTextByJoinedClan () {
        for (var i = 0; i < lbTabCreateOrMyClan.Length; i++) {
            lbTabCreateOrMyClan[i].text = SGPlayersManager.PlayerMe.joinedClan ? ScriptLocalization.CLAN_MY_CLAN : ScriptLocalization.CLAN_CREATE_CLAN;
        }

        for (var i = 0; i < lbTabJoinOrViewClan.Length; i++) {
            lbTabJoinOrViewClan[i].text = SGPlayersManager.PlayerMe.joinedClan ? ScriptLocalization.PROFILE_VIEW_CLAN : ScriptLocalization.CLAN_JOIN;
        }
    }

    public void UpdateCountApplications (int count) {
        for (var i = 0; i < lbTabApplications.Length; i++) {
            // For example, a count of 3 gives the localized request label followed by "(3)".
            lbTabApplications[i].text = string.Format ("{0}({1})", ScriptLocalization.UI_REQUEST, count);
        }
    }
    public void OnSelectedBadgeIcon (int badgeId) {
        // The id is stored even when no config matches; only the preview sprite depends on the
        // lookup.
        createSettingClanUI.badgeIcon = badgeId;
        ConfigBadgeIconRecord configBadgeIcon = SGConfigManager.configBadge.GetConfigById (badgeId);
        if (configBadgeIcon != null) {
            createSettingClanUI.imgBadge.sprite = SGResourceManager.GetBadgeIcon (configBadgeIcon.icon);
        }
    }
    public void OnSelectedCountryIcon (string countryCode) {
        // The code is kept regardless of the lookup; the flag sprite is set only when the code is
        // found in the country config.
        createSettingClanUI.location = countryCode;

        ConfigCountryRecord configCountry = SGConfigManager.configCountry.GetConfigByCode (countryCode);
        if (configCountry != null) {
            createSettingClanUI.imgLocation.sprite = SGResourceManager.GetCountryIcon (configCountry.iconName);
        }
    }
}
