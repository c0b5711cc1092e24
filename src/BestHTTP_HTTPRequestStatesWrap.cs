/// <summary>
/// Exposes the HTTPRequestStates enum to Lua scripts through ToLua. Register opens an enum table,
/// binds each member name to a getter that pushes that value, adds IntToEnum for numeric
/// conversion, then closes the table. Each callback returns 1, the count of values it left on the
/// Lua stack.
/// </summary>
public class BestHTTP_HTTPRequestStatesWrap
{
	public static void Register(LuaInterface.LuaState L)
	{
		// BeginEnum must come before the RegVar calls and EndEnum after them, so the names are
		// placed in this enum's table. The null setters leave every member read-only from Lua.
		L.BeginEnum(typeof(BestHTTP.HTTPRequestStates));
		L.RegVar("Initial", get_Initial, null);
		L.RegVar("Queued", get_Queued, null);
		L.RegVar("Processing", get_Processing, null);
		L.RegVar("Finished", get_Finished, null);
		L.RegVar("Error", get_Error, null);
		L.RegVar("Aborted", get_Aborted, null);
		L.RegVar("ConnectionTimedOut", get_ConnectionTimedOut, null);
		L.RegVar("TimedOut", get_TimedOut, null);
		L.RegFunction("IntToEnum", IntToEnum);
		L.EndEnum();
	}

	/// <summary>
	/// The attribute lets native Lua call this static method back under ahead-of-time compilation.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_Initial(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, BestHTTP.HTTPRequestStates.Initial);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_Queued(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, BestHTTP.HTTPRequestStates.Queued);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_Processing(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, BestHTTP.HTTPRequestStates.Processing);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_Finished(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, BestHTTP.HTTPRequestStates.Finished);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_Error(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, BestHTTP.HTTPRequestStates.Error);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_Aborted(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, BestHTTP.HTTPRequestStates.Aborted);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_ConnectionTimedOut(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, BestHTTP.HTTPRequestStates.ConnectionTimedOut);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int get_TimedOut(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, BestHTTP.HTTPRequestStates.TimedOut);
		return 1;
	}

	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int IntToEnum(System.IntPtr L)
	{
		// The Lua number arrives as a double and the cast truncates toward zero, so 2.7 becomes 2.
		// The enum cast does not check that the integer matches a declared member.
		int arg0 = (int)LuaInterface.LuaDLL.lua_tonumber(L, 1);
		BestHTTP.HTTPRequestStates o = (BestHTTP.HTTPRequestStates)arg0;
		LuaInterface.ToLua.Push(L, o);
		return 1;
	}
}
