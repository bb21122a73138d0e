using UnityEngine;

/// <summary>
/// Base of the scene singletons: the last one to wake becomes Instance.
/// </summary>
public class YaSingleMono<T> : MonoBehaviour where T : YaSingleMono<T>
{
    public static T Instance;

    protected virtual void Awake()
    {
        Instance = (T)this;
    }
}
