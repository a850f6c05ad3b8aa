using UnityEngine;

/// <summary>
/// One pooled slot of a UIWrapScrollRect: its place in the pool (localIndex), the entry it shows
/// (realIndex, which runs past the ends in infinite mode) and that entry's index in the data.
/// </summary>
public class UIWrapScrollRectItem : MonoBehaviour
{
    /// <summary>
    /// Set in the inspector; the pool is ordered by it.
    /// </summary>
    public int Depth;
    [HideInInspector]
    public int localIndex;
    [HideInInspector]
    public int realIndex;

    private UIWrapScrollRect wrap;

    /// <summary>
    /// realIndex wrapped into 0..totalItem-1; with totalItem 100, -1 gives 99 and 100 gives 0.
    /// </summary>
    public int DataIndex
    {
        get
        {
            if (wrap == null)
                wrap = GetComponentInParent<UIWrapScrollRect>();
            int total = wrap != null ? wrap.totalItem : 0;
            if (total <= 0)
                return realIndex;
            return (realIndex % total + total) % total;
        }
    }
}
