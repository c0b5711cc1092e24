/// <summary>
/// Exposes the TweenAction enum to Lua through the LuaInterface binding layer. Register opens an
/// enum table on the given LuaState and adds one named field per listed member, each backed by a
/// static getter that pushes that member onto the Lua stack. It then adds an IntToEnum function and
/// closes the table. Every getter and IntToEnum follow the Lua C function convention: they take a
/// raw state pointer, push their result and return how many values they pushed. The class keeps no
/// state of its own, so the only ordering need is that Register runs before Lua code reads these
/// names.
/// </summary>
public class TweenActionWrap
{
	/// <summary>
	/// Builds the Lua-side view of TweenAction on the state passed in. A member missing from this
	/// list cannot be reached by name from Lua, though IntToEnum can still produce it from its
	/// number. Adding a member therefore takes both a RegVar line here and a matching getter below.
	/// </summary>
	public static void Register(LuaInterface.LuaState L)
	{
		// BeginEnum opens the table that every following RegVar and RegFunction writes into. It
		// must stay paired with the EndEnum call at the end of this method, and all registrations
		// must sit between the two.
		L.BeginEnum(typeof(TweenAction));
		// Each RegVar binds a Lua field name to a getter and passes null as the setter, so no
		// setter is registered for any member. The string is the key Lua code uses, and it matches
		// the enum member name pushed by the getter.
		L.RegVar("MOVE_X", get_MOVE_X, null);
		L.RegVar("MOVE_Y", get_MOVE_Y, null);
		L.RegVar("MOVE_Z", get_MOVE_Z, null);
		L.RegVar("MOVE_LOCAL_X", get_MOVE_LOCAL_X, null);
		L.RegVar("MOVE_LOCAL_Y", get_MOVE_LOCAL_Y, null);
		L.RegVar("MOVE_LOCAL_Z", get_MOVE_LOCAL_Z, null);
		L.RegVar("MOVE_CURVED", get_MOVE_CURVED, null);
		L.RegVar("MOVE_CURVED_LOCAL", get_MOVE_CURVED_LOCAL, null);
		L.RegVar("MOVE_SPLINE", get_MOVE_SPLINE, null);
		L.RegVar("MOVE_SPLINE_LOCAL", get_MOVE_SPLINE_LOCAL, null);
		L.RegVar("SCALE_X", get_SCALE_X, null);
		L.RegVar("SCALE_Y", get_SCALE_Y, null);
		L.RegVar("SCALE_Z", get_SCALE_Z, null);
		L.RegVar("ROTATE_X", get_ROTATE_X, null);
		L.RegVar("ROTATE_Y", get_ROTATE_Y, null);
		L.RegVar("ROTATE_Z", get_ROTATE_Z, null);
		L.RegVar("ROTATE_AROUND", get_ROTATE_AROUND, null);
		L.RegVar("ROTATE_AROUND_LOCAL", get_ROTATE_AROUND_LOCAL, null);
		L.RegVar("CANVAS_ROTATEAROUND", get_CANVAS_ROTATEAROUND, null);
		L.RegVar("CANVAS_ROTATEAROUND_LOCAL", get_CANVAS_ROTATEAROUND_LOCAL, null);
		L.RegVar("CANVAS_PLAYSPRITE", get_CANVAS_PLAYSPRITE, null);
		L.RegVar("ALPHA", get_ALPHA, null);
		L.RegVar("TEXT_ALPHA", get_TEXT_ALPHA, null);
		L.RegVar("CANVAS_ALPHA", get_CANVAS_ALPHA, null);
		L.RegVar("CANVASGROUP_ALPHA", get_CANVASGROUP_ALPHA, null);
		L.RegVar("ALPHA_VERTEX", get_ALPHA_VERTEX, null);
		L.RegVar("COLOR", get_COLOR, null);
		L.RegVar("CALLBACK_COLOR", get_CALLBACK_COLOR, null);
		L.RegVar("TEXT_COLOR", get_TEXT_COLOR, null);
		L.RegVar("CANVAS_COLOR", get_CANVAS_COLOR, null);
		L.RegVar("CANVAS_MOVE_X", get_CANVAS_MOVE_X, null);
		L.RegVar("CANVAS_MOVE_Y", get_CANVAS_MOVE_Y, null);
		L.RegVar("CANVAS_MOVE_Z", get_CANVAS_MOVE_Z, null);
		L.RegVar("CALLBACK", get_CALLBACK, null);
		L.RegVar("MOVE", get_MOVE, null);
		L.RegVar("MOVE_LOCAL", get_MOVE_LOCAL, null);
		L.RegVar("MOVE_TO_TRANSFORM", get_MOVE_TO_TRANSFORM, null);
		L.RegVar("ROTATE", get_ROTATE, null);
		L.RegVar("ROTATE_LOCAL", get_ROTATE_LOCAL, null);
		L.RegVar("SCALE", get_SCALE, null);
		L.RegVar("VALUE3", get_VALUE3, null);
		L.RegVar("GUI_MOVE", get_GUI_MOVE, null);
		L.RegVar("GUI_MOVE_MARGIN", get_GUI_MOVE_MARGIN, null);
		L.RegVar("GUI_SCALE", get_GUI_SCALE, null);
		L.RegVar("GUI_ALPHA", get_GUI_ALPHA, null);
		L.RegVar("GUI_ROTATE", get_GUI_ROTATE, null);
		L.RegVar("DELAYED_SOUND", get_DELAYED_SOUND, null);
		L.RegVar("CANVAS_MOVE", get_CANVAS_MOVE, null);
		L.RegVar("CANVAS_SCALE", get_CANVAS_SCALE, null);
		// Registered in the same enum table as the fields, so Lua reaches it through the enum's
		// table alongside the named members.
		L.RegFunction("IntToEnum", IntToEnum);
		// Closes the table opened by BeginEnum. Any registration placed after this call would no
		// longer target the enum table.
		L.EndEnum();
	}

	/// <summary>
	/// The attribute marks the method as a native callback of delegate type LuaCSFunction. That
	/// lets Lua call it directly through the state pointer, including on ahead-of-time compiled
	/// platforms where reverse P/Invoke needs this marking. Each getter below carries the same
	/// attribute for the same reason.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_MOVE_X(System.IntPtr L)
	{
		// The getter reads nothing from the Lua stack, so any arguments Lua passes are ignored; it
		// only pushes the enum value through ToLua's enum overload.
		LuaInterface.ToLua.Push(L, TweenAction.MOVE_X);
		// Returning 1 tells Lua that exactly one value, the pushed enum, is the result. Every
		// getter in this class uses the same two-step push-then-return-1 shape.
		return 1;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_MOVE_Y(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, TweenAction.MOVE_Y);
		return 1;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_MOVE_Z(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, TweenAction.MOVE_Z);
		return 1;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_MOVE_LOCAL_X(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, TweenAction.MOVE_LOCAL_X);
		return 1;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_MOVE_LOCAL_Y(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, TweenAction.MOVE_LOCAL_Y);
		return 1;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_MOVE_LOCAL_Z(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, TweenAction.MOVE_LOCAL_Z);
		return 1;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_MOVE_CURVED(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, TweenAction.MOVE_CURVED);
		return 1;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_MOVE_CURVED_LOCAL(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, TweenAction.MOVE_CURVED_LOCAL);
		return 1;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_MOVE_SPLINE(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, TweenAction.MOVE_SPLINE);
		return 1;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_MOVE_SPLINE_LOCAL(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, TweenAction.MOVE_SPLINE_LOCAL);
		return 1;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_SCALE_X(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, TweenAction.SCALE_X);
		return 1;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_SCALE_Y(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, TweenAction.SCALE_Y);
		return 1;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_SCALE_Z(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, TweenAction.SCALE_Z);
		return 1;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_ROTATE_X(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, TweenAction.ROTATE_X);
		return 1;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_ROTATE_Y(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, TweenAction.ROTATE_Y);
		return 1;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_ROTATE_Z(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, TweenAction.ROTATE_Z);
		return 1;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_ROTATE_AROUND(System.IntPtr L)
	{
		// Same pattern as the other getters: the member pushed must match the name registered for
		// this getter in Register, or Lua would see a wrong value under that name.
		LuaInterface.ToLua.Push(L, TweenAction.ROTATE_AROUND);
		return 1;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_ROTATE_AROUND_LOCAL(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, TweenAction.ROTATE_AROUND_LOCAL);
		return 1;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_CANVAS_ROTATEAROUND(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, TweenAction.CANVAS_ROTATEAROUND);
		return 1;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_CANVAS_ROTATEAROUND_LOCAL(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, TweenAction.CANVAS_ROTATEAROUND_LOCAL);
		return 1;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_CANVAS_PLAYSPRITE(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, TweenAction.CANVAS_PLAYSPRITE);
		return 1;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_ALPHA(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, TweenAction.ALPHA);
		return 1;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_TEXT_ALPHA(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, TweenAction.TEXT_ALPHA);
		return 1;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_CANVAS_ALPHA(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, TweenAction.CANVAS_ALPHA);
		return 1;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_CANVASGROUP_ALPHA(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, TweenAction.CANVASGROUP_ALPHA);
		return 1;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_ALPHA_VERTEX(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, TweenAction.ALPHA_VERTEX);
		return 1;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_COLOR(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, TweenAction.COLOR);
		return 1;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_CALLBACK_COLOR(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, TweenAction.CALLBACK_COLOR);
		return 1;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_TEXT_COLOR(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, TweenAction.TEXT_COLOR);
		return 1;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_CANVAS_COLOR(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, TweenAction.CANVAS_COLOR);
		return 1;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_CANVAS_MOVE_X(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, TweenAction.CANVAS_MOVE_X);
		return 1;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_CANVAS_MOVE_Y(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, TweenAction.CANVAS_MOVE_Y);
		return 1;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_CANVAS_MOVE_Z(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, TweenAction.CANVAS_MOVE_Z);
		return 1;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_CALLBACK(System.IntPtr L)
	{
		// The value pushed here is whatever the enum defines for CALLBACK. The wrapper adds no
		// conversion of its own.
		LuaInterface.ToLua.Push(L, TweenAction.CALLBACK);
		return 1;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_MOVE(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, TweenAction.MOVE);
		return 1;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_MOVE_LOCAL(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, TweenAction.MOVE_LOCAL);
		return 1;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_MOVE_TO_TRANSFORM(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, TweenAction.MOVE_TO_TRANSFORM);
		return 1;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_ROTATE(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, TweenAction.ROTATE);
		return 1;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_ROTATE_LOCAL(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, TweenAction.ROTATE_LOCAL);
		return 1;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_SCALE(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, TweenAction.SCALE);
		return 1;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_VALUE3(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, TweenAction.VALUE3);
		return 1;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_GUI_MOVE(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, TweenAction.GUI_MOVE);
		return 1;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_GUI_MOVE_MARGIN(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, TweenAction.GUI_MOVE_MARGIN);
		return 1;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_GUI_SCALE(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, TweenAction.GUI_SCALE);
		return 1;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_GUI_ALPHA(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, TweenAction.GUI_ALPHA);
		return 1;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_GUI_ROTATE(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, TweenAction.GUI_ROTATE);
		return 1;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_DELAYED_SOUND(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, TweenAction.DELAYED_SOUND);
		return 1;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_CANVAS_MOVE(System.IntPtr L)
	{
		LuaInterface.ToLua.Push(L, TweenAction.CANVAS_MOVE);
		return 1;
	}
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	private static int get_CANVAS_SCALE(System.IntPtr L)
	{
		// Last of the per-member getters; it pairs with the CANVAS_SCALE registration, which is
		// the final RegVar before IntToEnum.
		LuaInterface.ToLua.Push(L, TweenAction.CANVAS_SCALE);
		return 1;
	}

	/// <summary>
	/// Same native callback marking as the getters, needed because IntToEnum is handed to Lua as a
	/// function rather than a field.
	/// </summary>
	[LuaInterface.MonoPInvokeCallback(typeof(LuaInterface.LuaCSFunction))]
	static int IntToEnum(System.IntPtr L)
	{
		// Reads the first Lua argument as a double. The standard Lua C API returns 0 when that
		// argument is missing or not convertible, and a numeric string such as "3" converts to 3.
		// The cast to int truncates toward zero, so 2.9 becomes 2 and -1.5 becomes -1. Under C#'s
		// default unchecked context, a double outside the int range gives an unspecified int.
		int arg0 = (int)LuaInterface.LuaDLL.lua_tonumber(L, 1);
		// An int-to-enum cast in C# performs no range check. A number with no defined member still
		// yields a TweenAction whose underlying value is arg0, and that value is passed on
		// unchanged.
		TweenAction o = (TweenAction)arg0;
		// The converted value goes back through the same enum Push overload the getters use. A Lua
		// caller therefore gets the same kind of value as reading a named field, not a plain
		// number.
		LuaInterface.ToLua.Push(L, o);
		// One result is returned, namely the converted enum. Any extra arguments beyond the first
		// are left unread.
		return 1;
	}
}
