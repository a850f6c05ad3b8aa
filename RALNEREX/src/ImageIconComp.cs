/*
 * Selectable icon cell that plays the tap sound and reports its id and code through OnSelectedIcon
 * when a listener is set.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class ImageIconComp : MonoBehaviour
{
    public Image icon;

    [HideInInspector] public int id;
    [HideInInspector] public string code;

    public Action<int, string> OnSelectedIcon;

    public void OnClickedIcon() {
        SfxController.Sound.MenuBtnTap();
        if (OnSelectedIcon != null) OnSelectedIcon(id, code);
    }
}
