/*
 * Central registry for dialogs, built on a UI singleton. On Start it registers each active child
 * UIDialogController by dialogName. ShowDialog, HideDialog and DestroyDialog look the controller
 * up and delegate to it, then keep a shared modal overlay visible one sibling index below the
 * front-most modal dialog. Dialog instances are loaded from Resources under
 * DIALOG_PREFAB_LOCATION, parented to rectView and kept in a static cache, while the live instance
 * for each name sits in _DialogState, which controllers write through their Dialog property. Depth
 * queries scan rectView's active children to place new dialogs relative to always-on-top ones.
 */
using DG.Tweening;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class UIDialogDefaultParameter
{
}

public class UIDialogManager : UISingleton<UIDialogManager>
{
    /// <summary>
    /// Resources path prefix; a dialog is loaded from this prefix followed by its UIDialogName
    /// member name.
    /// </summary>
    public const string                 DIALOG_PREFAB_LOCATION = "DialogPrefabs/";

    static  Dictionary<UIDialogName, UIDialog>  _cacheDialogPrefabs;
	/// <summary>
	/// Being static, it outlives a manager instance. It stores the instantiated, parented dialogs
	/// returned by CreateDefault, and an entry whose object was destroyed reads as null under
	/// Unity's equality and gets recreated.
	/// </summary>
	public  static  Dictionary<UIDialogName, UIDialog>  CacheDialogPrefabs
    {
        get
        {
            if (_cacheDialogPrefabs == null)
            {
                _cacheDialogPrefabs = new Dictionary<UIDialogName, UIDialog>();
            }
            return _cacheDialogPrefabs;
        }
    }


    Dictionary<UIDialogName, UIDialogController>    _indicesDialogControllers;
    /// <summary>
    /// Filled once in Start; a second controller with the same dialogName makes Add throw.
    /// </summary>
    public  Dictionary<UIDialogName, UIDialogController> IndicesDialogControllers
    {
        get
        {
            if (_indicesDialogControllers == null)
            {
                _indicesDialogControllers = new Dictionary<UIDialogName, UIDialogController>();
            }
            return _indicesDialogControllers;
        }
    }


    Dictionary<UIDialogName, UIDialog> _dialogState;
    /// <summary>
    /// Holds the live dialog for each name, filled through UIDialogController.Dialog; entries
    /// remain after their dialog is destroyed and are only removed by DestroyAllDialogsLoaded.
    /// </summary>
    public Dictionary<UIDialogName, UIDialog> _DialogState
    {
        get
        {
            if (_dialogState == null)
            {
                _dialogState = new Dictionary<UIDialogName, UIDialog>();
            }
            return _dialogState;
        }
    }

    Dictionary<UIMessageDialogName, UIDialog> _messageDialogState;
    public Dictionary<UIMessageDialogName, UIDialog> MessageDialogState
    {
        get
        {
            if (_messageDialogState == null)
            {
                _messageDialogState = new Dictionary<UIMessageDialogName, UIDialog>();
            }
            return _messageDialogState;
        }
    }

    public bool isAnyDialogShown()
    {
        // Only Shown counts; dialogs in Showing or Hiding do not.
        foreach (var item in _DialogState)
        {
            if (item.Value.state == DialogState.Shown)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Find depth of latest front AlwaysOnTop dialog
    /// Will return 0 if not found
    /// </summary>
    public int AlwaysOnTopDialogFrontDepth
    {
        get
        {
            // Keeps the highest Depth among active always-on-top children of rectView: dialogs at
            // depths 3 and 6 give 6, and a single one at depth 0 gives the same 0 as none.
            int res = 0;
            foreach (Transform child in rectView)
            {
                if (!child.gameObject.activeSelf)
                    continue;
                UIDialog dlg = child.GetComponent<UIDialog>();
                if (dlg && dlg.AlwaysOnTop)
                {
                    if (res > dlg.Depth)
                        continue;
                    res = dlg.Depth;
                }
            }
            return res;
        }
    }

    /// <summary>
    /// Find depth of latest back AlwaysOnTop dialog
    /// Will return 0 if not found
    /// </summary>
    public int AlwaysOnTopDialogBackDepth
    {
        get
        {
            // Starts from the front depth and keeps the lowest value, so dialogs at depths 3 and 6
            // give 3.
            int res = AlwaysOnTopDialogFrontDepth;
            foreach (Transform child in rectView)
            {
                if (!child.gameObject.activeSelf)
                    continue;
                UIDialog dlg = child.GetComponent<UIDialog>();
                if (dlg && dlg.AlwaysOnTop)
                {
                    if (res < dlg.Depth)
                        continue;
                    res = dlg.Depth;
                }
            }
            return res;
        }
    }

    /// <summary>
    /// Find Front depth for dialog which is active previously
    /// </summary>
    public int ActiveFrontDepth
    {
        get
        {
            int res = 0;
            // Uses sibling index rather than Depth, and active children without a UIDialog count
            // as well; every child must be a RectTransform for the foreach cast to succeed.
            foreach (RectTransform child in rectView)
            {
                if (!child.gameObject.activeSelf)
                    continue;
                UIDialog dlg = child.GetComponent<UIDialog>();
                if (dlg && dlg.AlwaysOnTop)
                    continue;
                if (res > child.GetSiblingIndex())
                    continue;
                res = child.GetSiblingIndex();
            }
            return res;
        }
    }

    /// <summary>
    /// Parent of every created dialog; all depth and overlay scans walk its direct children.
    /// </summary>
    public RectTransform rectView;

    /// <summary>
    /// Shared backdrop for modal dialogs, placed one sibling index below the front-most modal
    /// dialog.
    /// </summary>
    public RectTransform modelOverlay;
    public bool IsModelOverlayVisible
    {
        get
        {
            if (modelOverlay)
                return modelOverlay.gameObject.activeSelf;
            return false;
        }
        private set
        {
            if (modelOverlay)
                modelOverlay.gameObject.SetActive(value);
        }
    }
    public int ModelOverlayDepth
    {
        get
        {
            if (modelOverlay)
                return modelOverlay.GetSiblingIndex();
            return 0;
        }
        private set
        {
            // Negative targets clamp to 0, so a backDepth of 0 minus 1 puts the overlay at the
            // first index.
            if (modelOverlay)
                modelOverlay.SetSiblingIndex(value < 0 ? 0 : value);
        }
    }
    
    // Use this for initialization
    void Start()
    {
        // The overlay starts hidden, and controllers are registered only here, so ShowDialog
        // called before Start finds no controller and just logs a warning.
        IsModelOverlayVisible = false;

        InitDialogController();
    }

    void InitDialogController()
    {
        // Called without includeInactive, so controllers on inactive children are neither found
        // nor registered.
        var dialogControllers = this.transform.GetComponentsInChildren<UIDialogController>();
        foreach (var dc in dialogControllers)
        {
            dc.Init(this, dc.dialogName);
            this.IndicesDialogControllers.Add(dc.dialogName, dc);
        }
    }

    public void     ShowDialog(UIDialogName dlgName, object ps = null, UIMessageDialogName msgDialogName = UIMessageDialogName.None)
    {
        // Looks up through Instance rather than this; a destroyed controller fails the check and
        // falls through to the warning.
        if (UIDialogManager.Instance.IndicesDialogControllers.ContainsKey(dlgName) && UIDialogManager.Instance.IndicesDialogControllers[dlgName])
        {
            UIDialogController dlgController = UIDialogManager.Instance.IndicesDialogControllers[dlgName];
            // The overlay is turned on before DoShow so it is up when the dialog appears;
            // afterwards it is placed one below the dialog, at index 3 for a dialog at Depth 4.
            if (!IsModelOverlayVisible && dlgController.isModelDialog)
                IsModelOverlayVisible = true;
            dlgController.messageDialogName = msgDialogName;
            dlgController.DoShow(dlgName, ps);

            if (IsModelOverlayVisible && dlgController.isModelDialog)
                ModelOverlayDepth = dlgController.Dialog.Depth - 1;
        }
        else
        {
            Debug.LogWarning(string.Format("Can't show dialog {0}", dlgName));
        }

        // Recorded on every call, including names that have no controller.
        ADAnalytic.ScreenVisit(dlgName.ToString());
    }

    public void HideDialog(UIDialogName dlgName, UIMessageDialogName msgName = UIMessageDialogName.None)
    {
        UIDialogController dlgController = null;
        if (UIDialogManager.Instance.IndicesDialogControllers.ContainsKey(dlgName) && UIDialogManager.Instance.IndicesDialogControllers[dlgName])
        {
            dlgController = UIDialogManager.Instance.IndicesDialogControllers[dlgName];
            dlgController.messageDialogName = msgName;
            dlgController.DoHide();
            bool isModelDialogVisible = false;
            int backDepth = 0;
            // Scans rectView from the top, skipping the dialog being hidden, inactive children and
            // modal dialogs already Hiding, to find the highest Depth of any modal dialog still
            // up. With modal dialogs left at depths 2 and 5, the overlay moves to 4 and stays
            // visible; with none, it goes to index 0 and is hidden.
            for (int i = rectView.childCount - 1; i >= 0; i--)
            {
                var ch = rectView.GetChild(i);
                if (dlgController.Dialog
                    && dlgController.Dialog.transform == ch)
                    continue;
                if (!ch.gameObject.activeSelf)
                    continue;
                var dlg = ch.GetComponent(typeof(UIDialog)) as UIDialog;
                if (dlg && dlg.IsModelBox)
                {
                    if (dlg.state == DialogState.Hiding)
                        continue;
                    isModelDialogVisible = true;
                    if (backDepth <= dlg.Depth)
                        backDepth = dlg.Depth;
                }
            }
            ModelOverlayDepth = backDepth - 1;
            IsModelOverlayVisible = isModelDialogVisible;
        }
    }

    /// <summary>
    /// calls HideDialog on each dialog
    /// </summary>
    public void HideAllActiveDialogs()
    {
        // Nothing to hide before any dialog has been stored.
        if (_dialogState == null)
            return;

        foreach (var item in _dialogState)
        {
            if (item.Value != null)
            {
                if (item.Value.gameObject != null)
                {
                    if (item.Value.gameObject.activeSelf)
                    {
                        HideDialog(item.Key);
                    }
                }
            }
        }
        // Forces the overlay off after the loop, whatever each HideDialog call computed.
        IsModelOverlayVisible = false;
    }

    public void DestroyDialog(UIDialogName dlgName, UIMessageDialogName msgName = UIMessageDialogName.None)
    {
        UIDialogController dlgController = null;
        if (UIDialogManager.Instance.IndicesDialogControllers.ContainsKey(dlgName) && UIDialogManager.Instance.IndicesDialogControllers[dlgName])
        {
            dlgController = UIDialogManager.Instance.IndicesDialogControllers[dlgName];
            dlgController.messageDialogName = msgName;

            // Kills tweens whose target is this controller, without completing them.
            dlgController.DOKill(false);

            bool isModelDialogVisible = false;
            int backDepth = 0;
            // Same overlay recomputation as in HideDialog; the dialog itself must be skipped
            // because it stays active until it is destroyed below.
            for (int i = rectView.childCount - 1; i >= 0; i--)
            {
                var ch = rectView.GetChild(i);
                if (dlgController.Dialog
                    && dlgController.Dialog.transform == ch)
                    continue;
                if (!ch.gameObject.activeSelf)
                    continue;
                var dlg = ch.GetComponent(typeof(UIDialog)) as UIDialog;
                if (dlg && dlg.IsModelBox)
                {
                    if (dlg.state == DialogState.Hiding)
                        continue;
                    isModelDialogVisible = true;
                    if (backDepth <= dlg.Depth)
                        backDepth = dlg.Depth;
                }
            }
            ModelOverlayDepth = backDepth - 1;
            IsModelOverlayVisible = isModelDialogVisible;
            
            // Destroyed at once rather than at frame end; its entries in _DialogState and the
            // cache then read as null, so a later show recreates it.
            DestroyImmediate(dlgController.Dialog.gameObject);
        }
    }
    
    public void     DestroyAllDialogsLoaded()
    {
        // Destroy takes effect at frame end while the dictionary is cleared at once; the static
        // cache keeps entries that then read as null and are recreated on demand.
        for (int i = 0; i < _DialogState.Count; i++)
        {
            if (_DialogState.ElementAt(i).Value != null)
                Destroy(_DialogState.ElementAt(i).Value.gameObject);
        }
        IsModelOverlayVisible = false;
        _DialogState.Clear();
    }

    /// <summary>
    /// Load Dialog From Cache or Create(also save to Cache)
    /// Load from Resources Folder
    /// </summary>
    /// <param name="dialogName">Dialog Type</param>
    /// <returns></returns>
    public static UIDialog GetDialogFromCacheOrCreateDefault(UIDialogName dialogName)
    {
        // A cached entry is reused only while its object is alive; a destroyed one compares equal
        // to null, falls through to creation and has its key overwritten.
        if (CacheDialogPrefabs.ContainsKey(dialogName) && CacheDialogPrefabs[dialogName] != null)
        {
            return CacheDialogPrefabs[dialogName];
        }
        else
        {
            UIDialog dlg = CreateDefault(dialogName);
            if (dlg)
            {
                var map = CacheDialogPrefabs;

                if (map.ContainsKey(dialogName))
                    map[dialogName] = dlg;
                else
                    map.Add(dialogName, dlg);
            }
            return dlg;
        }
    }

    /// <summary>
    /// Load Dialog From Resources Folder
    /// </summary>
    /// <param name="dialogName">Dialog Type</param>
    /// <returns></returns>
    public static UIDialog CreateDefault(UIDialogName dialogName)
    {
        // Instead of returning null, this throws when the prefab is missing or has no UIDialog on
        // its root, destroying the clone in the second case.
        GameObject _clone = Resources.Load<GameObject>(DIALOG_PREFAB_LOCATION + dialogName.ToString());
        if (!_clone)
        {
            throw new System.Exception(DIALOG_PREFAB_LOCATION + dialogName.ToString() + " not found!");
        }

        _clone = Instantiate(_clone);
        UIDialog component = _clone.GetComponent<UIDialog>();

        if (component == null)
        {
            Destroy(_clone);
            throw new System.Exception(DIALOG_PREFAB_LOCATION + dialogName.ToString() + " doesn't have component UIDialog!");
        }

        // Passing false for worldPositionStays keeps the prefab's local position, rotation and
        // scale under rectView; this needs the singleton Instance to exist.
        component.transform.SetParent(Instance.rectView, false);
        return component;
    }

    public bool IsDialogActivating(UIDialogName dialog)
    {
        // True only for Shown; a dialog still Showing or Hiding returns false.
        return (_DialogState.ContainsKey(dialog) && _DialogState[dialog].state == DialogState.Shown);
    }

}
