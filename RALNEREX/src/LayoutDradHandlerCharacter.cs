/*
 * Turns horizontal pointer drags over this UI element into rotation calls on a character menu,
 * measuring each drag step from the x position where the drag began.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class LayoutDradHandlerCharacter : MonoBehaviour, IDragHandler, IEndDragHandler, IBeginDragHandler
{
    private float PositionBegin;
    private float dragDelta;
    public ControllCharacterMenu character;
    public float xSpeed = 50f;

    public void OnBeginDrag(PointerEventData eventData)
    {
        PositionBegin = Input.mousePosition.x;
    }

    public void OnDrag(PointerEventData eventData)
    {
        // Offset is measured from the drag start and not from the previous frame, and it is
        // positive when dragging left. For example, starting at 300 and now at 250 gives 50.
        dragDelta = PositionBegin - Input.mousePosition.x;
        if (character != null)
        {
            character.RotationCharacter(dragDelta);
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (character != null)
        {
            character.EndRetationCharacter();
        }
        PositionBegin = 0;
        dragDelta = 0;
    }

    void Start()
    {
       
    }

    void Update()
    {
      
    }
}
