/*
 * Singleton base for MonoBehaviours placed in a scene: the first instance to Awake becomes
 * Instance, and later ones destroy their own component at once. OnDestroy clears Instance only
 * when the registered instance goes away. Instance is never created on demand; it logs a warning
 * and returns null until one has awoken.
 */
using UnityEngine;

public class ManualSingletonMono<T> : MonoBehaviour where T : MonoBehaviour
{
    public ManualSingletonMono()
    {

    }

    protected static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                Debug.LogWarning("Khong tim thay Object chua mono nay. Phai add san object nay vao scene " + typeof(T));
            }

            return instance;
        }
    }

    public static bool IsInstanceValid()
    {
        return (instance != null);
    }

    public virtual void Awake()
    {
        if (instance != null)
        {
            DestroyImmediate(this);
            return;
        }


        if (instance == null)
        {
            instance = this as T;
        }

        if (instance == null)
        {
            Debug.LogError("Awake xong van NULL " + typeof(T));
        }
    }

    protected virtual void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
        }
    }
}
