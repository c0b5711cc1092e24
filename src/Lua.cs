using LuaInterface;

/// <summary>
/// Holds the one Lua state that the host and its scripts share.
/// </summary>
public static class Lua
{
    private static LuaState s_main;

    public static LuaState main
    {
        get
        {
            if (s_main == null)
            {
                s_main = new LuaState();
            }
            return s_main;
        }
    }

    public static void LuaGC(this LuaState state)
    {
        state.DoString("collectgarbage()");
    }
}
