using UnityEngine;

/// <summary>
/// Clones prefabs and handles a container's children. isDisable: the prefab is kept inactive as a
/// template, so its clone is switched on.
/// </summary>
public static class SGGameObjectUtils
{
    public static GameObject LoadGameObject(Transform parent, GameObject prefab, bool isDisable = false)
    {
        GameObject go = Object.Instantiate(prefab, parent);
        if (isDisable)
            go.SetActive(true);
        return go;
    }

    public static GameObject LoadGameObject(GameObject parent, GameObject prefab, bool isDisable = false)
    {
        return LoadGameObject(parent.transform, prefab, isDisable);
    }

    public static GameObject LoadGameObject(GameObject prefab, bool isDisable = false)
    {
        GameObject go = Object.Instantiate(prefab);
        if (isDisable)
            go.SetActive(true);
        return go;
    }

    /// <summary>
    /// Loads the prefab from Resources; null when there is none.
    /// </summary>
    public static GameObject LoadGameObject(string path, bool isDisable = false)
    {
        GameObject prefab = Resources.Load<GameObject>(path);
        return prefab != null ? LoadGameObject(prefab, isDisable) : null;
    }

    public static void SetActiveAllChild(Transform parent, bool active)
    {
        for (int i = 0; i < parent.childCount; i++)
            parent.GetChild(i).gameObject.SetActive(active);
    }

    public static void SetActiveAllChild(GameObject parent, bool active)
    {
        SetActiveAllChild(parent.transform, active);
    }

    /// <summary>
    /// Destroys every child, at once (immediate) or at the frame's end.
    /// </summary>
    public static void ClearAllChild(Transform parent, bool immediate = true)
    {
        for (int i = parent.childCount - 1; i >= 0; i--)
        {
            GameObject child = parent.GetChild(i).gameObject;
            if (immediate)
                Object.DestroyImmediate(child);
            else
                Object.Destroy(child);
        }
    }

    public static void ClearAllChild(GameObject parent, bool immediate = true)
    {
        ClearAllChild(parent.transform, immediate);
    }
}
