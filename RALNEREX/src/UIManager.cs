using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UIManager : UISingleton<UIManager>
{
    /// <summary>
    /// Filled in Start from this object's own Canvas when not assigned beforehand.
    /// </summary>
    [HideInInspector]
    public Canvas canvas;
    /// <summary>
    /// Ratio of the screen height to the scaler's reference height; for example, a 1440-pixel-high
    /// screen with a reference height of 720 gives 2. Falls back to 1 while no instance or scaler
    /// is available.
    /// </summary>
    public static float ScaleRatio
    {
        get
        {
            if (UISingleton<UIManager>.Instance && UISingleton<UIManager>.Instance.canvasScaler)
            {
                return Screen.height / (UISingleton<UIManager>.Instance.canvasScaler.referenceResolution.y);
            }
            return 1f;
        }
    }

    public static Vector2 ReferenceResolution
    {
        get
        {
            // Returns Vector2.zero instead of throwing when the instance or its scaler is absent.
            if (UISingleton<UIManager>.Instance == null || UISingleton<UIManager>.Instance.canvasScaler == null)
                return Vector2.zero;
            return UISingleton<UIManager>.Instance.canvasScaler.referenceResolution;
        }
    }

    [HideInInspector]
    public CanvasScaler canvasScaler;
    public UIDialogManager uiDialogManager;
    public UINotification uiNotificationManager;
    [SerializeField]
    private UIFloatingText uiFloatingText;
    /// <summary>
    /// Invoked at most once while the static firstInteract flag stays false, with the object that
    /// is selected in the EventSystem.
    /// </summary>
    public static System.Action<GameObject> OnFirstObjectInteract;
    public RectTransform rtViewRect;
    public Text lbMode;
    /// <summary>
    /// Static, so it is shared by every UIManager and is not reset by the code shown here.
    /// </summary>
    static bool firstInteract = false;

    /// <summary>
    /// Any reference still unset after the Inspector is looked up here: the Canvas and CanvasScaler
    /// on this object, and the dialog, notification and floating-text managers anywhere among its
    /// children.
    /// </summary>
    private void Start()
    {
        if (!canvas)
        {
            canvas = GetComponent<Canvas>();
        }
        if (!canvasScaler)
        {
            canvasScaler = GetComponent<CanvasScaler>();
        }
        if (!uiDialogManager)
        {
            uiDialogManager = GetComponentInChildren<UIDialogManager>();
        }
        if (!uiNotificationManager)
        {
            uiNotificationManager = GetComponentInChildren<UINotification>();
        }
        if (!uiFloatingText)
        {
            uiFloatingText = GetComponentInChildren<UIFloatingText>();
        }
        // A lower sibling index draws earlier in Unity UI, so dialogs render beneath the view
        // rect, and both render beneath the later siblings.
        if (uiDialogManager)
        {
            uiDialogManager.transform.SetSiblingIndex(0);
        }
        if (rtViewRect)
        {
            rtViewRect.SetSiblingIndex(1);
        }
        // messageBox and loading are static, so the first UIManager to find them sets them for all
        // static callers. transform.Find with a plain name searches only direct children.
        if (messageBox == null)
        {
            Transform messageBoxTransform = transform.Find("UIMessageBox");
            if (messageBoxTransform != null)
            {
                messageBox = messageBoxTransform.GetComponent<UIMessageBox>();
            }
            else
            {
                Debug.LogError("Can't find UIMessageBox");
            }
        }

        if (loading == null)
        {
            Transform loadingTransform = transform.Find("Loading");
            if (loadingTransform != null)
            {
                loading = loadingTransform.gameObject;
            }
            else
            {
                Debug.LogError("Can't find Loading");
            }
        }

    }

    /// <summary>
    /// This is a single delegate field, so a subscriber that assigns with = replaces every earlier
    /// handler.
    /// </summary>
    public static System.Action OnEscapePressed = null;
    public static System.Action OnShowLoading;
    public static System.Action OnTouchUI;
    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape is swallowed while a tutorial is running, so OnEscapePressed does not fire
            // then.
            if (TutorialController.instance != null && TutorialController.instance.isTutorial)
                return;
            if (OnEscapePressed != null) OnEscapePressed();
        }

        // Ticks the loading timeout using frame time; once 60 accumulated seconds pass,
        // HideLoading closes the indicator even if nobody else hid it.
        if (onLoading)
        {
            curTimeOutLoading += Time.deltaTime;
            if (curTimeOutLoading >= TIME_OUT_LOADING)
            {
                HideLoading();
            }
        }
        if (Input.touchCount > 0)
        {
            // Only the first touch is examined, and only in the frame it begins.
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                if (OnTouchUI != null) OnTouchUI();
                // Fires only when a touch begins while something is already selected in the
                // EventSystem, then latches so it never fires again.
                if (!firstInteract && EventSystem.current != null && EventSystem.current.currentSelectedGameObject != null)
                {
                    if (OnFirstObjectInteract != null) OnFirstObjectInteract(EventSystem.current.currentSelectedGameObject);
                    firstInteract = true;
                }
            }

        }
    }

    #region Logic Dialog Functions
    /// <summary>
    /// Counts the static message box as well as the dialogs held by the dialog manager.
    /// </summary>
    public bool isAnyDialogShown()
    {
        return uiDialogManager.isAnyDialogShown() || UIMessageBox.isShown;
    }
    /// <summary>
    /// Like HideDialog and DestroyDialog, this silently does nothing when there is no instance or
    /// dialog manager, so callers get no signal that the dialog was not shown.
    /// </summary>
    public static void ShowDialog(UIDialogName dlgName, object ps = null)
    {
        if (!UISingleton<UIManager>.Instance || !UISingleton<UIManager>.Instance.uiDialogManager)
            return;

        UISingleton<UIManager>.Instance.uiDialogManager.ShowDialog(dlgName, ps);
    }
    public static void HideDialog(UIDialogName dlgName)
    {
        if (!UISingleton<UIManager>.Instance || !UISingleton<UIManager>.Instance.uiDialogManager)
            return;

        UISingleton<UIManager>.Instance.uiDialogManager.HideDialog(dlgName);
    }
    public static void DestroyDialog(UIDialogName dlgName)
    {
        if (!UISingleton<UIManager>.Instance || !UISingleton<UIManager>.Instance.uiDialogManager)
            return;

        UISingleton<UIManager>.Instance.uiDialogManager.DestroyDialog(dlgName);
    }
    #endregion

    #region Logic Alert Functions
    public void AddNotifyMessage(string msg, UINotification.NotificationType type)
    {
        if (uiNotificationManager)
        {
            uiNotificationManager.AddMessage(msg, type);
        }
    }
    public void HideNotifyMessage()
    {
        if (uiNotificationManager)
        {
            uiNotificationManager.HideAllAlert();
        }
    }
    #endregion

    #region Logic Floating Text Functions        
    /// <summary>
    /// Overloads that omit a position use Vector2.zero, and overloads that omit a type use
    /// FloatingType.ERROR.
    /// </summary>
    public void AddFloatingText(string msg)
    {
        AddFloatingText(msg, Vector2.zero);
    }
    public void AddFloatingText(string msg, Transform refTrans)
    {
        if (uiFloatingText)
        {
            // Takes the transform's local position, relative to its parent, rather than its world
            // position; z is dropped.
            Vector2 pos = new Vector2(refTrans.localPosition.x, refTrans.localPosition.y);
            uiFloatingText.AddText(msg, pos, FloatingType.ERROR);
        }
    }
    public void AddFloatingText(string msg, Transform refTrans, FloatingType type)
    {
        if (uiFloatingText)
        {
            Vector2 pos = new Vector2(refTrans.localPosition.x, refTrans.localPosition.y);
            uiFloatingText.AddText(msg, pos, type);
        }
    }
    public void AddFloatingText(string msg, FloatingType type)
    {
        if (uiFloatingText)
        {
            uiFloatingText.AddText(msg, Vector2.zero, type);
        }
    }
    public void AddFloatingText(string msg, Vector2 anchorPos)
    {
        if (uiFloatingText)
        {
            uiFloatingText.AddText(msg, anchorPos, FloatingType.ERROR);
        }
    }
    public void AddFloatingText(string msg, Vector2 anchorPos, FloatingType type)
    {
        if (uiFloatingText)
        {
            uiFloatingText.AddText(msg, anchorPos, type);
        }
    }
    public void AddFloatingText(string msg, Vector3 pos)
    {
        if (uiFloatingText)
        {
            // Only x and y are passed on, so a z value has no effect.
            uiFloatingText.AddText(msg, new Vector2(pos.x, pos.y), FloatingType.ERROR);
        }
    }
    public void AddFloatingText(string msg, Vector3 pos, FloatingType type)
    {
        if (uiFloatingText)
        {
            uiFloatingText.AddText(msg, new Vector2(pos.x, pos.y), type);
        }
    }
    #endregion

    #region Logic Message Box    
    /// <summary>
    /// Every ShowMessage overload uses the static messageBox that Start assigns, so these calls
    /// need a UIManager whose Start has already found its UIMessageBox child. An omitted caption
    /// becomes an empty string, an omitted button set becomes OK, and the default button is always
    /// Button1.
    /// </summary>
    public static void ShowMessage(string message)
    {
        messageBox.Show((MessageBox.Callback)null, message, string.Empty, MessageBox.Buttons.OK, MessageBox.DefaultButton.Button1);
    }
    public static void ShowMessage(string message, string caption)
    {
        messageBox.Show((MessageBox.Callback)null, message, caption, MessageBox.Buttons.OK, MessageBox.DefaultButton.Button1);
    }
    public static void ShowMessage(string message, MessageBox.Callback callback)
    {
        messageBox.Show(callback, message, string.Empty, MessageBox.Buttons.OK, MessageBox.DefaultButton.Button1);
    }
    public static void ShowMessage(string message, string caption, MessageBox.Callback callback)
    {
        messageBox.Show(callback, message, caption, MessageBox.Buttons.OK, MessageBox.DefaultButton.Button1);
    }
    public static void ShowMessage(string message, string caption, MessageBox.Buttons buttons, MessageBox.Callback callback)
    {
        messageBox.Show(callback, message, caption, buttons, MessageBox.DefaultButton.Button1);
    }
    /// <summary>
    /// Only this overload passes the supporting text, font size and icon on to the message box.
    /// </summary>
    public static void ShowMessage(string message, string caption, string message_support, int fontSize, Sprite icon_support, MessageBox.Buttons buttons, MessageBox.Callback callback)
    {
        messageBox.Show(callback, message, caption, message_support, fontSize, icon_support, buttons, MessageBox.DefaultButton.Button1);
    }
    #endregion

    #region Logic Loading
    /// <summary>
    /// Shared by ShowLoading, HideLoading and the Update timeout. curTimeOutLoading holds the
    /// seconds elapsed since the most recent ShowLoading.
    /// </summary>
    static bool onLoading = false;
    static float curTimeOutLoading = 0;
    const int TIME_OUT_LOADING = 60;
    public static GameObject loading;
    public static UIMessageBox messageBox;

    /// <summary>
    /// A repeated call restarts the 60-second timeout. OnShowLoading is raised even when no loading
    /// object was found.
    /// </summary>
    public static void ShowLoading()
    {
        if (loading != null)
        {
            loading.SetActive(true);
            onLoading = true;
            curTimeOutLoading = 0;
        }
        if (OnShowLoading != null)
        {
            OnShowLoading();
        }
    }

    /// <summary>
    /// When the loading object is missing, nothing changes, and the flag and timer stay as they
    /// were.
    /// </summary>
    public static void HideLoading()
    {
        if (loading != null)
        {
            loading.SetActive(false);
            onLoading = false;
            curTimeOutLoading = 0;
        }
    }
    #endregion

}
