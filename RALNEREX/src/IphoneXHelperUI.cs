/*
 * On Awake, when PlatformUtils.IsIphoneX holds, replaces this RectTransform's anchored position
 * with newAnchorPos.
 */
using UnityEngine;
using RALNEREX;

public class IphoneXHelperUI : MonoBehaviour
{
    public Vector2 newAnchorPos;
    
    private void Awake()
    {
        if (PlatformUtils.IsIphoneX)
        {
            var rect = transform.AsRectTransform();
            rect.anchoredPosition = newAnchorPos;
        }
    }
}
