/*
 * Lets the user drag a dialog, moving the UIDepth given as dialogHandler, or the one found in the
 * parents, by the pointer's screen movement converted to canvas units. Drag start selects the
 * handler's object in the EventSystem, and drag end clears that selection only if it is still
 * selected.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// behavior for dialogs which can be dragged
/// should be used on dialog container
/// </summary>
public class UIDraggableDialog : MonoBehaviour, IDragHandler, IBeginDragHandler, IEndDragHandler
{
    public UIDepth dialogHandler;
    public RectTransform dialogContent;
    private  RectTransform  _rectTransform;

    private Vector3 _beginDragPosition;
    private Vector3 _dragPosition;
    private Vector3 _lastTouchOrMousePosition;

    void Start()
    {
        if (!dialogHandler)
        {
            dialogHandler = GetComponentInParent<UIDepth>();
        }

        if (!_rectTransform)
        {
            _rectTransform = this.transform as RectTransform;
        }


    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        // Records the start positions and resets the last pointer position, so the first OnDrag
        // measures movement from here.
        _dragPosition = _beginDragPosition = dialogHandler.transform.localPosition;
        _lastTouchOrMousePosition = Input.mousePosition;
        if (dialogHandler)
        {
            EventSystem.current.SetSelectedGameObject(dialogHandler.gameObject);
        }
    }

    public void OnDrag(PointerEventData eventData)
    {
        // The delta is measured in screen pixels and divided by the canvas scale factor before
        // it is added to local position.
        Vector3 delta = Input.mousePosition - _lastTouchOrMousePosition;
        _lastTouchOrMousePosition = Input.mousePosition;
        // Both references must be set, but only the handler's transform moves. With a root scale
        // factor of 2, a 10-pixel mouse move shifts the dialog by 5 units.
        if (dialogHandler && dialogContent)
        {
            Canvas canvas = dialogHandler.GetComponentInParent<Canvas>();
            if (canvas && canvas.rootCanvas.scaleFactor > 0f)
                delta /= canvas.rootCanvas.scaleFactor;
            dialogHandler.transform.localPosition += delta;
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (dialogHandler)
        {
            // Leaves the selection alone if something else was selected during the drag.
            if (EventSystem.current.currentSelectedGameObject == dialogHandler.gameObject)
                EventSystem.current.SetSelectedGameObject(null);
        }
    }
}
