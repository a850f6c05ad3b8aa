/*
 * Moves an ability icon with the pointer while it is dragged, then puts it back and hides it when
 * the drag ends. SetData fills the icon from an ability item. OnBeginDrag records where the object
 * sat, and OnDrag makes it follow the mouse. OnEndDrag or OffDrag clear the item, turn raycast
 * blocking back on, restore the position and deactivate both the object and its drag background.
 */
using I2.Loc;
using PlayFab;
using PlayFab.ClientModels;
using PlayFab.Json;
using RALNEREX.UnityNetwork;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class AbilityDragHandeler : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    /// <summary>
    /// Assigned in Start to this component, so each later-starting instance replaces the previous
    /// reference.
    /// </summary>
    public static AbilityDragHandeler Instance;
    private Vector3 startPosition;
    private Transform startParent;
    public GameObject Go_BgDragItem;
    public Image Img_Icon;
    public AbilityItemData ItemData;

    void Start()
    {
        Instance = gameObject.GetComponent<AbilityDragHandeler>();
    }
    public void SetData(AbilityItemData data)
    {
        ItemData = data;
        // ItemData and its ItemSkill must be non-null here; with no icon name the sprite from the
        // previous item stays.
        if (ItemData.ItemSkill.iconName != null)
            {
                Img_Icon.sprite = SGResourceManager.GetAbilityIcon(ItemData.ItemSkill.iconName);
            }
    }
    public void OnBeginDrag(PointerEventData eventData)
    {
        startPosition = transform.position;
        startParent = transform.parent;
        // With raycasts off, the pointer reaches objects beneath the dragged icon, so drop targets
        // under it can receive events during the drag.
        GetComponent<CanvasGroup>().blocksRaycasts = false;
    }
    public void OnDrag(PointerEventData eventData)
    {
        // Input.mousePosition is in screen pixels, so this puts the object under the cursor only
        // where its canvas maps world positions to screen pixels.
        transform.position = Input.mousePosition;
    }
    public void OnEndDrag(PointerEventData eventData)
    {
        // The item is dropped before hiding, so a handler reading ItemData after the drag finds
        // null.
        ItemData = null;
        GetComponent<CanvasGroup>().blocksRaycasts = true;
        //init to default
        transform.position = startPosition;
        Go_BgDragItem.SetActive(false);
        gameObject.SetActive(false);
    }
    public void OffDrag()
    {
        ItemData = null;
        GetComponent<CanvasGroup>().blocksRaycasts = true;
        //init to default
        if (transform.parent == startParent)
        {
            transform.position = startPosition;
        }
        Go_BgDragItem.SetActive(false);
        gameObject.SetActive(false);
    }
}
