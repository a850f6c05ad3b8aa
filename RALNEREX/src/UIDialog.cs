/*
 * Base class for dialog screens that a UIDialogController drives through a fixed lifecycle. OnInit
 * runs once after the instance is created, then OnShow and OnHide follow, moving state through
 * None, Showing, Shown and Hiding. The controller sets Hidden when its hide animation ends.
 * Subclasses override Init, Shown and Hidden as hooks. While shown, a dialog listens to
 * UIManager.OnEscapePressed, which by default closes it through UIManager.HideDialog.
 */
using UnityEngine;

public abstract class UIDialog : UIDepth
{
    [HideInInspector] public UIDialogName   dialogName;
    [HideInInspector] public UIMessageDialogName  messageDialogName;

    [HideInInspector] public DialogState     state;
    [HideInInspector] public CanvasGroup     canvasGroup;

    public UIDialogController Controller { get; private set; }

    public object   Parameter { get; protected set; }

    public bool     AlwaysOnTop
    {
        get
        {
            if (Controller)
                return Controller.alwaysOnTop;
            return false;
        }
    }

    public bool     IsModelBox
    {
        get
        {
            if (Controller)
                return Controller.isModelDialog;

            return false;
        }
    }

    /// <summary>
    /// Gets or adds the CanvasGroup that the controller fades, resets state to None, and copies the
    /// names from the controller if one is given, all before calling the Init hook.
    /// </summary>
    public void     OnInit(UIDialogController _controller)
    {
        if (!canvasGroup)
            canvasGroup = GetComponent<CanvasGroup>();
        if (!canvasGroup)
            canvasGroup = gameObject.AddComponent<CanvasGroup>();

        state  = DialogState.None;

        Controller = _controller;

        if (Controller)
        {
            dialogName = Controller.dialogName;
            messageDialogName = Controller.messageDialogName;
        }

        Init();
    }

    /// <summary>
    /// Init
    /// Will be called when UIDialogManager loaded this Dialog
    /// </summary>
    public virtual void Init()
    {
        if (state != DialogState.None)
            return;
    }

    public void     OnShow(object ps)
    {

        if (Controller)
        {
            dialogName = Controller.dialogName;
            messageDialogName = Controller.messageDialogName;
        }

        // A repeat call while Shown replaces Parameter and reruns Shown; a call while Showing is
        // ignored.
        if (state == DialogState.Showing || state == DialogState.Shown)
        {
            if (state == DialogState.Shown)
            {
                Parameter = ps;
                Shown();
            }
            return;
        }

        Parameter = ps;
        // Shown runs while state is still Showing, so overrides see Showing rather than Shown.
        state = DialogState.Showing;
        Shown();
        state = DialogState.Shown;
    }

    /// <summary>
    /// Shown
    /// Will be called when Dialog state is Shown
    /// </summary>
    public virtual void Shown()
    {
        // Removing before adding keeps a single subscription when Shown reruns for an already
        // shown dialog.
        UIManager.OnEscapePressed -= OnEscapePress;
        UIManager.OnEscapePressed += OnEscapePress;
    }

    private void CanvasAlpha(float value)
    {
        this.canvasGroup.alpha = value;
    }

    public void     OnHide()
    {
        // Only Hiding is set here; the controller sets Hidden once the hide animation completes.
        state = DialogState.Hiding;
        StopAllCoroutines();
        Hidden();
    }

    /// <summary>
    /// Hidden
    /// Will be called when Dialog state finished Hiding and state is Hidden
    /// </summary>
    public virtual void Hidden()
    {
        UIManager.OnEscapePressed -= OnEscapePress;
    }

    public void CloseDialog()
    {
        SfxController.Sound.BtnCancel();
        UIManager.HideDialog(dialogName);
    }

    public void CloseDialog_NoSound()
    {
        UIManager.HideDialog(dialogName);
    }

    public virtual void OnEscapePress()
    {
        CloseDialog();
    }

    void OnDestroy()
    {
        // Drops the static event subscription so the event keeps no handler of a destroyed dialog.
        UIManager.OnEscapePressed -= OnEscapePress;
    }
}
