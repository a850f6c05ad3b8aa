/*
 * A clickable UI element with an icon, image and two labels. A click plays a tap sound and, if
 * OnSelectComp is set, passes this component to it.
 */
using System;
using PlayFab.ClientModels;
using PlayFab.Json;
using UnityEngine;
using UnityEngine.UI;

public class UICommonComp : MonoBehaviour {
    public Action<UICommonComp> OnSelectComp;

    public Image icon;
    public RawImage rawImage;
    public Text lbTitle;
    public Text lbValue;

    /// <summary>
    /// A value for callers to attach, hidden from the inspector and not read by this class.
    /// </summary>
    [HideInInspector] public object parameters;

    #region EVENT

    public void OnClickedComp() {
        SfxController.Sound.MenuBtnTap();
        if (this.OnSelectComp != null) this.OnSelectComp(this);
    }

    #endregion
}
