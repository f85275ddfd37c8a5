using UnityEngine;

/// <summary>
/// The singleton.
/// </summary>
/// <remarks>
/// http://www.wikiwand.com/en/Singleton_pattern
/// </remarks>
/// <typeparam name="T">The class of singleton</typeparam>
public class Singleton<T> : MonoBehaviour where T : Singleton<T>
{
    /// <summary>
    /// Gets the instance.
    /// </summary>
    /// <value>The instance.</value>
    public static T Instance { get; private set; }

    /// <summary>
    /// Unity Awake method, which, for singleton, is flagged as virtual, so it can be 
    /// overridden by the derived classes as well
    /// </summary>
    /// <remarks>
    /// As you can see Awake() is now marked as virtual and it does indeed get called as expected. 
    /// If a programmer wants/needs Awake() in a derived class he MUST call <i>base.Awake()</i>, 
    /// otherwise the singleton will effectively be ignored, and Instance will be null.
    /// </remarks>
    protected virtual void Awake()
    {
        // A duplicate is only logged, not destroyed. Instance keeps pointing at the first object.
        if (Instance != null)
        {
            Debug.LogErrorFormat("Trying to instantiate a second instance of singleton class {0}", GetType().Name);
        }
        else
        {
            // The constraint T : Singleton<T> is what lets this cast succeed for a class that
            // derives from Singleton of itself.
            Instance = (T)this;
        }
    }

    /// <summary>
    /// We can use this special slot in the derived class to clean up after ourselves. 
    /// This is the close equivalent to C++ destructors in that it is called when this object is being destroyed 
    /// since the scene has been destroyed or the <i>Destroy()</i> method has been called on it.
    /// </summary>
    protected virtual void OnDestroy()
    {
        // The check means destroying a rejected duplicate leaves the registered instance in place.
        if (Instance == this)
        {
            Instance = null;
        }
    }
}
