/*
 * Keeps one persistent GameObject per object name across scene loads: the first one registered
 * under a name survives, and later duplicates are destroyed at once.
 */
using System.Collections.Generic;
using UnityEngine;

public class GlobalData : MonoBehaviour
{
    void Awake()
    {
        DontDestroyOnLoad(this.gameObject);
        if (cache.ContainsKey(this.name))
        {
            DestroyImmediate(this.gameObject);
        }
        else
        {
            cache[this.name] = this.gameObject;
        }
    }

    private static Dictionary<string, GameObject> cache = new Dictionary<string, GameObject>();
}
