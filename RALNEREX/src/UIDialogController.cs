/*
 * Manages one dialog slot: it keeps the dialog instance in its UIDialogManager's dictionaries,
 * creates it on demand from the manager's cache or Resources, and plays the show and hide
 * transitions. Transitions come from DOTweenAnimation components on this object tagged tweenShow
 * or tweenHide, falling back to an Animator or a CanvasGroup fade. DoShow sets depth, activates
 * the dialog and calls UIDialog.OnShow. DoHide calls UIDialog.OnHide first, and each hide path
 * ends in OnTweenHideCompleted, which marks the dialog Hidden, deactivates it and, for
 * HideAction.Destroy, destroys it. Init must run first, since without a manager the Dialog setter
 * stores nothing and DoShow shows nothing.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System;
using UnityEngine.EventSystems;
using DG.Tweening;
using UnityEngine.Events;

public class UIDialogController : MonoBehaviour
{
    public enum HideAction
    {
        Disable,
        Destroy
    }

    UIDialogManager _DialogManager;

    /// <summary>
    /// Reads and writes the manager's _DialogState under dialogName, so the instance is held by the
    /// manager rather than here; returns null when no manager is set or no entry exists.
    /// </summary>
    public UIDialog Dialog {
        get {
            if (_DialogManager && _DialogManager._DialogState.ContainsKey(dialogName))
            {
                return _DialogManager._DialogState[dialogName];
            }

            return null;
        }
        private set {
            if (_DialogManager)
            {
                if (_DialogManager._DialogState.ContainsKey(dialogName))
                {
                    _DialogManager._DialogState[dialogName] = value;
                }
                else
                {
                    _DialogManager._DialogState.Add(dialogName, value);
                }
            }
        }
    }

    /// <summary>
    /// Same scheme, keyed by messageDialogName in the manager's MessageDialogState.
    /// </summary>
    public UIDialog MessageDialog
    {
        get
        {
            if (_DialogManager && _DialogManager.MessageDialogState.ContainsKey(messageDialogName))
            {
                return _DialogManager.MessageDialogState[messageDialogName];
            }

            return null;
        }
        private set
        {
            if (_DialogManager)
            {
                if (_DialogManager.MessageDialogState.ContainsKey(messageDialogName))
                {
                    _DialogManager.MessageDialogState[messageDialogName] = value;
                }
                else
                {
                    _DialogManager.MessageDialogState.Add(messageDialogName, value);
                }
            }
        }
    }

    public UIDialogName dialogName;

    public UIMessageDialogName messageDialogName;

    public HideAction hideAction = HideAction.Disable;

    public bool alwaysOnTop;

    public bool isModelDialog;

    public void Init(UIDialogManager uIDialogManage, UIDialogName dlgName)
    {
        this._DialogManager = uIDialogManage;
        
        dialogName  = dlgName;

        // Only components on this controller's own object are scanned; if several share a tweenID,
        // the last one found wins.
        DOTweenAnimation[] tweenAnims = GetComponents<DOTweenAnimation>();
        if (tweenAnims != null)
            for (int i = 0; i < tweenAnims.Length; i++)
            {
                if (tweenAnims[i].tweenID == DG.Tweening.TweenID.tweenShow)
                    tweenShow   = tweenAnims[i];
                else if (tweenAnims[i].tweenID == DG.Tweening.TweenID.tweenHide)
                    tweenHide   = tweenAnims[i];
            }
        if (tweenShow)
        {
            tweenShow.autoKill = true;
            easeShow = tweenShow.easeType;
        }
        if (tweenHide)
        {
            easeHide = tweenHide.easeType;

            // Completion of the hide tween is what ends hiding, so its onComplete must exist and
            // call OnTweenHideCompleted.
            tweenHide.hasOnComplete = true;
            if (tweenHide.onComplete == null)
            {
                //Exception Event is Null
                tweenHide.onComplete = new UnityEvent();
            }
            tweenHide.onComplete.AddListener(OnTweenHideCompleted);
            tweenHide.autoKill = true;
        }
    }

    DOTweenAnimation tweenShow;
    DOTweenAnimation tweenHide;

    public Vector3 beginShowPosition;
    public Vector3 beginShowScale   = Vector3.one;
    public float time               = 0.5f;
    public float hideTime           = 0.1f;
    Ease easeShow                   = Ease.Linear;
    Ease easeHide                   = Ease.Linear;

    public void DoShow(UIDialogName dlgName, object ps = null)
    {
        dialogName = dlgName;

        // Dialogs in Showing, Shown or Hiding are left alone; only a missing dialog, a new one in
        // None, or a Hidden one is shown.
        if (Dialog != null && Dialog.state != DialogState.None && Dialog.state != DialogState.Hidden)
        {
            return;
        }
        StartCoroutine(DoShowDialog(ps));
    }

    /// <summary>
    /// The body never yields a value, so it runs to the end inside the StartCoroutine call.
    /// </summary>
    IEnumerator     DoShowDialog(object ps)
    {
        if (!Dialog)
        {
            // A newly created dialog is initialized and left inactive, so it is activated only
            // after its depth is set below.
            Dialog = UIDialogManager.GetDialogFromCacheOrCreateDefault(dialogName);
            if (Dialog)
            {
                if (tweenShow)
                {
                    Dialog.transform.localPosition  = beginShowPosition;
                    Dialog.transform.localScale     = beginShowScale;
                }
                else
                {
                    var animator = Dialog.GetComponent<Animator>();
                    var canvas = Dialog.GetComponent <CanvasGroup>();
                    //Using animator we need alpha 1.
                    if (!canvas)
                        canvas = Dialog.gameObject.AddComponent<CanvasGroup>();
                    // With an Animator the group starts opaque; otherwise alpha starts at 0 and
                    // the fade below brings it to 1.
                    canvas.alpha = animator ? 1 : 0;
                }
                Dialog.OnInit(this);
                Dialog.gameObject.SetActive(false);
            }
        }

        if (!Dialog)
            yield break;
        
        if (Dialog.state != DialogState.Shown && Dialog.state != DialogState.Showing)
        {
            
            if (alwaysOnTop)
                Dialog.MoveFront();
            else
            {
                // While always-on-top dialogs are active, this dialog goes one below the back-most
                // of them: with those at depths 5 and 8 it gets 4. Otherwise it goes one above the
                // front-most other active child.
                if (_DialogManager.AlwaysOnTopDialogFrontDepth > 0)
                {
                    Dialog.Depth = _DialogManager.AlwaysOnTopDialogBackDepth - 1;
                }
                else
                {
                    // always on top dialog BackDepth Doesn't work if always on top dialog not found.
                    Dialog.Depth = _DialogManager.ActiveFrontDepth + 1;
                }
            }

            Dialog.gameObject.SetActive(true);
            
            if (tweenShow)
            {
                Dialog.transform.localPosition  = beginShowPosition;
                Dialog.transform.localScale     = beginShowScale;
                //Fixed because of asbundle problem
                tweenShow.target = Dialog.transform.AsRectTransform();
                tweenShow.CreateTween();
                tweenShow.DOPlay();
            }
            else
            {
                var animator = Dialog.GetComponent<Animator>();
                if (animator)
                {
                }
            }

            // Fades to full opacity over time seconds, using the ease copied from the show tween,
            // or Linear when there is none.
            var canvasGroup = Dialog.GetComponent<CanvasGroup>();
            if (canvasGroup != null)
                canvasGroup.DOFade(1, time).SetEase(easeShow);
            Dialog.OnShow(ps);
        }
    }

    

    public void     DoHide()
    {
        UIDialog dialog = Dialog;
        // A dialog still in Showing is not hidden.
        if (dialog == null 
            || dialog.state == DialogState.Hiding
            || dialog.state == DialogState.Hidden 
            || dialog.state == DialogState.Showing
            )
            return;

        // OnHide runs before the animation starts, so the dialog is already Hiding while it plays.
        dialog.OnHide();

        if (tweenHide)
        {
            tweenHide.target = dialog.transform.AsRectTransform();
            tweenHide.CreateTween();
            tweenHide.DOPlay();
        }
        else
        {
            var animator = dialog.GetComponent<Animator>();
            if (animator)
            {
                // Close plays only when layer 0 is in the Open state; either way completion comes
                // from a hideTime timer that is invoked by method name, so renaming
                // OnTweenHideCompleted breaks this path.
                if (animator.GetCurrentAnimatorStateInfo(0).IsName("Open"))
                    animator.Play("Close");

                Invoke("OnTweenHideCompleted", hideTime);
            }
            else
            {
                var canvasGroup = dialog.GetComponent<CanvasGroup>();
                if (!canvasGroup)
                    canvasGroup = dialog.gameObject.AddComponent<CanvasGroup>();
                canvasGroup.DOFade(0, hideTime).SetEase(easeHide).OnComplete(OnTweenHideCompleted);
            }
        }
    }

    void    OnTweenHideCompleted()
    {
        // Looks the dialog up again at completion, so it acts on whichever instance the manager
        // holds for dialogName at that moment.
        UIDialog dialog = Dialog;

        dialog.state = DialogState.Hidden;

        dialog.gameObject.SetActive(false);

        // The destroyed dialog keeps its dictionary entry, but Unity's null check reads it as
        // null, so the next show creates a fresh instance.
        if (hideAction == HideAction.Destroy)
        {
            dialog.StopAllCoroutines();
            Destroy(dialog.gameObject);
        }
    }
}
