/*
 * Lazy scene-wide singleton base. Instance returns the registered object, or finds one in the
 * scene, or creates a bare GameObject carrying T. Awake keeps the first instance across scene
 * loads and destroys any later duplicate object.
 */
using UnityEngine;

public class UnitySingleton<T> : MonoBehaviour where T : Component {

    private static T _instance;

    public static T Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType(typeof(T)) as T;
                if (_instance == null)
                {
                    GameObject singletonObj = new GameObject();
                    _instance = (T)singletonObj.AddComponent(typeof(T));
                }
            }
            return _instance;
        }
    }

    public virtual void Awake()
    {
        DontDestroyOnLoad(gameObject);
        if (_instance == null)
        {
            _instance = this as T;
        }
        else if (_instance != this)
        {
            Destroy(gameObject);
        }
    }
}
