/*
 * Lazy singleton for plain classes: the first read of Instance creates T with its parameterless
 * constructor, and IsInstanceValid reports whether that has happened yet.
 */
using UnityEngine;

public abstract class Singleton<T> where T : new()
{

    protected static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new T();
            }

            return instance;
        }
    }

    public static bool IsInstanceValid()
    {
        return (instance != null);
    }

    protected Singleton()
    {
    }
}
