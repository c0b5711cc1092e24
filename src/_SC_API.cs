/// <summary>
/// Runs the coroutines of the static SC_API.
/// </summary>
public class _SC_API : SingletonMonoBehaviorAutoCreateNoDestroy<_SC_API>
{
    public static _SC_API GetInstance()
    {
        return instance;
    }
}
