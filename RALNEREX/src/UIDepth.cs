/*
 * Exposes a UI object's sibling index as its Depth and moves it among its siblings. In Unity UI
 * later siblings draw on top, so raising the index brings the object forward.
 */
using UnityEngine;

public class UIDepth : MonoBehaviour
{
    public int Depth
    {
        get
        {
            return transform.GetSiblingIndex();
        }
        set
        {
            transform.SetSiblingIndex(value);
        }
    }

    public void BringForward()
    {
        transform.SetSiblingIndex(Depth + 1);
    }

    public void BringBackward()
    {
        transform.SetSiblingIndex(Depth - 1);
    }

    public void MoveFront()
    {
        transform.SetAsLastSibling();
    }

    public void MoveBack()
    {
        transform.SetAsFirstSibling();
    }
}
