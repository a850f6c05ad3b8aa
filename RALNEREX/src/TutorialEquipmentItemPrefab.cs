/*
 * Runs one selectable equipment slot in the tutorial item-pick popup. Pointer enter and exit start
 * and reset a hold timer. LateUpdate advances that timer and opens the item's info popup once it
 * passes GameConst.TIME_DELAY_SHOW_INFO. A click makes this the only chosen entry in
 * PopupTutorialPickItem's list and sets whether the OK button can be pressed.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;

public class TutorialEquipmentItemPrefab : InventoryItemPrefab, IPointerEnterHandler, IPointerExitHandler
{
    /// <summary>
    /// Set by pointer enter. Cleared on pointer exit or once the popup has opened, so the popup
    /// opens at most once per hover.
    /// </summary>
    private bool tapHold;
    private float tapHoldTime;

    private bool isChoose;
    /// <summary>
    /// The setter always forwards the new value to CheckEquiped, even when the value does not
    /// change.
    /// </summary>
    public bool IsChoose { get { return isChoose; } set { isChoose = value; CheckEquiped(value); } }

    private void LateUpdate()
    {
        if (tapHold)
        {
            tapHoldTime += Time.deltaTime;
            // The timer is reset after showing, so staying over the item does not reopen the popup
            // every frame.
            if (tapHoldTime > GameConst.TIME_DELAY_SHOW_INFO)
            {
                tapHold = false;
                ShowPopupInfo(true);
                tapHoldTime = 0;
            }
        }
    }

    public void ShowPopupInfo(bool isOn)
    {
        if (isOn)
        {
            popupInfoItem.SetDataInfo(Data);
            popupInfoItem.gameObject.SetActive(true);
        }
        else
        {
            popupInfoItem.gameObject.SetActive(false);
        }
    }

    public void OnClickItemTutorial()
    {
        SfxController.Sound.MenuBtnTap();
        //disable isEquip in other item
        for (int i = 0; i < PopupTutorialPickItem.Instance.ListEquipmentItem.Count; i++)
        {
            if (PopupTutorialPickItem.Instance.ListEquipmentItem[i].IsChoose)
            {
                // This loop can also clear this item if it is in the list; it is set again just
                // below.
                PopupTutorialPickItem.Instance.ListEquipmentItem[i].IsChoose = false;
            }
        }
        //enable isEquip in this item
        IsChoose = true;
        //neu nhat vat pham dc 1 vat pham thi cho an done, nguoc lai an di
        if (PopupTutorialPickItem.Instance.ListEquipmentItem.FindAll(r => r.IsChoose).Count == 1)
        {
            // The button is enabled only when exactly one list entry reports IsChoose; if this
            // item is missing from the list, the count is 0 and the button stays disabled.
            PopupTutorialPickItem.Instance.BtnEquipmentOk.interactable = true;
        }
        else
        {
            PopupTutorialPickItem.Instance.BtnEquipmentOk.interactable = false;
        }

    }

    #region Implementation of IPointerEnterHandler

    public void OnPointerEnter(PointerEventData eventData)
    {
        tapHold = true;
    }

    #endregion

    #region Implementation of IPointerExitHandler

    public void OnPointerExit(PointerEventData eventData)
    {
        tapHold = false;
        ShowPopupInfo(false);
        tapHoldTime = 0;
    }

    #endregion
}
