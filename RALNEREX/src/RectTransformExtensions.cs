/*
 * Extension methods let UI code view a Transform or GameObject as a RectTransform and read or set
 * its width, height and local position.
 */
using UnityEngine;

/// <summary>RectTransform helpers for UI code: casts and size/position by pivot.</summary>
public static class RectTransformExtensions
{
    public static RectTransform AsRectTransform(this Transform transform)
    {
        // The as cast gives null for a plain Transform, so callers must check before using the
        // result.
        return transform as RectTransform;
    }

    public static RectTransform AsRectTransform(this GameObject gameObject)
    {
        return gameObject.transform as RectTransform;
    }

    public static float GetWidth(this RectTransform trans)
    {
        return trans.rect.width;
    }

    public static float GetHeight(this RectTransform trans)
    {
        return trans.rect.height;
    }

    public static void SetWidth(this RectTransform trans, float width)
    {
        // Size is set against the current anchors, so after SetWidth(200) GetWidth returns 200.
        trans.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, width);
    }

    public static void SetHeight(this RectTransform trans, float height)
    {
        trans.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, height);
    }

    /// <summary>Moves the rect so that its pivot lands on newPos (local position).</summary>
    public static void SetPositionOfPivot(this RectTransform trans, Vector2 newPos)
    {
        // Only x and y change; z is kept from the current local position.
        trans.localPosition = new Vector3(newPos.x, newPos.y, trans.localPosition.z);
    }
}
