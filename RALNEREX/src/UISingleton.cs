using UnityEngine;

public class UISingleton<T> : MonoBehaviour where T : MonoBehaviour
{
    private static T instance;
    
    public static T Instance
    {
        get
        {
            if (!IsInstanceValid())
            {
                // Null when no active T exists.
                instance = FindObjectOfType<T>();
            }

            return instance;
        }
    }

    /// <summary>
    /// Checks to see if there's a valid instance.
    /// </summary>
    /// <returns><c>true</c>, if the instance is valid, <c>false</c> otherwise.</returns>
    public static bool IsInstanceValid()
    {
        return instance != null;
    }

    void Awake()
    {
        if (instance != null)
        {
            // Removes only the duplicate component; its GameObject stays.
            DestroyImmediate(this);
            return;
        }

        if (instance == null)
        {
            instance = this as T;
        }

        // Root object, since DontDestroyOnLoad only keeps whole root hierarchies.
        DontDestroyOnLoad(transform.root.gameObject);
    }
}
