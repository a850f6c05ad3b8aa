/*
 * Singleton root of the shop screen. togglesUI and childsShopUI are paired by index, and
 * OnToggleUIChanged shows each panel whose toggle is on. Escape returns the main menu to its top
 * UI unless an info popup, the tutorial or a message box is up.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ShopUIContainer : ManualSingletonMono<ShopUIContainer>
{
    /// <summary>
    /// Feature is 0 and each following tab is one higher, up to Gem at 4.
    /// </summary>
    public enum TabUI
    {
        Feature = 0,
        SpecialOffer,
        Chest,
        FreeGifts,
        Gem
    }

    public GameObject mainUIContent;
    public List<GameObject> childsShopUI;

    [Header("Toogles")]
    public List<Toggle> togglesUI;

    public GameObject toggleSpecialOffer;

    void Start()
    {
        // The two lists must have equal length. A mismatch is only logged, while OnToggleUIChanged
        // indexes childsShopUI with the toggle count.
        if (childsShopUI.Count != togglesUI.Count)
            Debug.LogError("childsShopUI.Count != togglesUI.Count. Please Check ShopUIContainer Component");
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // && binds tighter than ||, so the tutorial only blocks closing when an instance
            // exists and isTutorial is true.
            if (UISingleton<UIDialogManager>.Instance.IsDialogActivating(UIDialogName.PopupBoosterInfo) ||
                UISingleton<UIDialogManager>.Instance.IsDialogActivating(UIDialogName.PopupFeatureItemInfo) ||
                UISingleton<UIDialogManager>.Instance.IsDialogActivating(UIDialogName.PopupChestInfo) ||
                TutorialController.instance != null && TutorialController.instance.isTutorial ||
                UIMessageBox.isShown)
                return;
            Instance.OnClose();
        }
    }

    public void OnToggleUIChanged()
    {
        for (int i = 0; i < togglesUI.Count; i++)
        {
            childsShopUI[i].SetActive(togglesUI[i].isOn);
        }
    }

    public void SetActiveOnToggle(bool isActive)
    {
        // Sets every toggle to the same state in one pass.
        for (int i = 0; i < togglesUI.Count; i++)
        {
            togglesUI[i].isOn = isActive;
        }
    }

    public void OnCheckShowTabSpecialOffer()
    {
    }

    public void OnClose()
    {
        MainMenuUI.instance.ChangeUI(MainMenuUI.DefinationUI.TopUI);
    }

    public void OnTapSwitch()
    {
        SfxController.Sound.TapSwitch();
    }
}
