using UnityEngine;

/// <summary>
/// Base of the game's singletons: a component on a scene object that registers itself on Awake.
/// Get() and Instance return the same object; when a subclass hides Awake with its own, the
/// instance is found among the live objects instead.
/// </summary>
public class Manager<T> : MonoBehaviour where T : Manager<T>
{
    private static T instance;

    public static T Instance
    {
        get { return Get(); }
    }

    public static T Get()
    {
        if (instance == null)
        {
            instance = Object.FindObjectOfType<T>();
        }
        return instance;
    }

    protected void Awake()
    {
        instance = (T)this;
    }
}
