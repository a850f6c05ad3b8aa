using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Turns the shown character model around its up axis while the player drags over this area.
/// </summary>
public class UserProfileRotateModel : MonoBehaviour, IDragHandler
{
    public GameObject character;
    public float rotateSpeed = 0.5f;

    public void OnDrag(PointerEventData eventData)
    {
        if (character == null)
            return;
        character.transform.Rotate(0f, -eventData.delta.x * rotateSpeed, 0f, Space.World);
    }
}
