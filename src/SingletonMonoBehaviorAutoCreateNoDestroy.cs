/*
 * The getter makes a GameObject named after T when no instance is recorded; Awake keeps it across
 * scene loads, records it and calls Init. A later copy removes only its own component, and
 * destroying the recorded one calls onRelease and clears it.
 */
using UnityEngine;

//继承Mono类的单例模式，首次使用时自动创建
public abstract class SingletonMonoBehaviorAutoCreateNoDestroy<T> : MonoBehaviour where T : SingletonMonoBehaviorAutoCreateNoDestroy<T>
{
    private static T s_instance;
    protected SingletonMonoBehaviorAutoCreateNoDestroy() { }

    public static T instance
    {
        get
        {
            // No scene holds these managers, so the first use makes an object for one.
            if (s_instance == null)
            {
                // AddComponent runs Awake at once, which sets s_instance before it is returned.
                new GameObject(typeof(T).Name).AddComponent<T>();
            }
            return s_instance;
        }
    }

    void Awake()
    {
        if (s_instance == null)
        {
            GameObject.DontDestroyOnLoad(this.gameObject);
            s_instance = this as T;
            Init();
        }
        else
        {
            GameObject.Destroy(this);
        }
    }

    void OnDestroy()
    {
        if (s_instance == this)
        {
            onRelease();
            s_instance = null;
        }
    }

    protected virtual void Init() { }

    protected virtual void onRelease() { }
}
