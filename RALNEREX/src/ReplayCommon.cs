/*
 * Keeps one instance alive across scene loads; any later copy destroys its whole GameObject on
 * Awake.
 */
using UnityEngine;

public class ReplayCommon : MonoBehaviour
{
    public static ReplayCommon common;

    void Awake()
    {
        if (common == null)
        {
            DontDestroyOnLoad(gameObject);
            common = this;
        }
        else if (common != this)
        {
            Destroy(gameObject);
        }
    }
}
