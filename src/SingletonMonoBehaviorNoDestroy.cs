/*
 * MonoBehaviour singleton that survives scene loads. The first component to wake keeps its
 * GameObject across loads, becomes instance and runs Init. Later ones destroy only themselves, and
 * instance is never cleared.
 */
using UnityEngine;

//继承Mono类的单例模式
public abstract class SingletonMonoBehaviorNoDestroy<T> : MonoBehaviour where T : SingletonMonoBehaviorNoDestroy<T>
{
    private static T s_instance;
    protected SingletonMonoBehaviorNoDestroy() { }

    public static T instance
    {
        get { return s_instance; }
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

    protected virtual void Init() { }
}
