/*
 * Generic lazy singleton for MonoBehaviours. Instance finds an existing T in the scene, or creates
 * a GameObject named after T to hold one. Subclasses call PersistentMode from Awake to claim the
 * slot and survive scene loads. A duplicate destroys its own GameObject and gets false, so its
 * Awake should stop.
 */
using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
    /// <summary>
    /// This field is static per closed generic type, so each T has its own slot.
    /// </summary>
    private static T instance;

    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                instance = FindObjectOfType<T>();
            }

            if (instance == null)
            {
                // Create Singleton Object
                GameObject singleton = new GameObject();
                instance = singleton.AddComponent<T>();
                singleton.name = typeof(T).ToString();
            }
    
            return instance;
        }
    }
    
    protected bool PersistentMode(){
        if (instance == null || instance == this)
        {
            if (instance == null)
            {
                instance = GetComponent<T>();
            }
            DontDestroyOnLoad(gameObject);
            return true;
        }
        else
        {
            Destroy(gameObject);
            return false;
        }
    }
}
