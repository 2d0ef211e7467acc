using UnityEngine;

public class MonoSingleton<T> : MonoBehaviour where T : MonoSingleton<T>
{
    public static T Instance { get; private set; }

    protected virtual void Awake()
    {
        InitializeInstance();
    }

    private void InitializeInstance()
    {
        if (Instance == null)
        {
            Instance = (T)this;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    protected virtual void OnDestroy()
    {
    }
}


/// <summary>
/// Base class for singletons. Decorate your class declaration with this one, and you get all the Instance management free.
///     public class MyManager : Singleton<MyManager>
/// You can get an instance of this manager anywhere in the project you have asked for its namespace
/// and call: 
///     MyManager.Instance;
/// It will get you access to the class publics.
/// </summary>
/// <typeparam name="T"></typeparam>
public class Singleton<T> where T : Singleton<T>
{
    /// <summary>
    /// Public variable with static accessor
    /// </summary>
    public static T Instance { get; private set; }

    /// <summary>
    /// Get the main instance which has been set on Awake().
    /// </summary>
    protected virtual void Awake()
    {
        if (Instance == null)
        {
            Instance = (T)this;
        }
    }

    /// <summary>
    /// Reset the instance to null, just to keep safe on app quit.
    /// </summary>
    protected virtual void OnDestroy()
    {
        Instance = null;
    }
}
