/*
 * Scene-bound MonoBehaviour singleton: the first component to wake becomes instance and runs Init,
 * and later ones destroy themselves.
 */
using UnityEngine;

//继承Mono类的单例模式
public abstract class SingletonMonoBehavior<T> : MonoBehaviour where T : SingletonMonoBehavior<T>
{
    private static T s_instance;
    protected SingletonMonoBehavior() { }

    private static int instance_count = 0;

    public static T instance
    {
        get { return s_instance; }
    }

    void Awake()
    {
        if (s_instance == null)
        {
            s_instance = this as T;
            s_instance.Init();
        }else
        {
            Destroy(this);
        }
        // Duplicates are counted too, since their OnDestroy also decrements, so instance clears
        // only after all have gone.
        instance_count++;
    }

    void OnDestroy()
    {
        instance_count--;

        if(instance_count == 0)
        s_instance = null;
    }

    protected virtual void Init() { }
}
