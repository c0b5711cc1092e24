// Stand-in for the Lua bridge's C API (LuaInterface names): the calls the tree makes, working on the
// managed stack of the LuaState that the IntPtr names.
using System;
using MoonSharp.Interpreter;

namespace LuaInterface
{
    /// <summary>
    /// Lua's type codes and a few C API calls, worked on the managed value stack of the LuaState
    /// that the handle names, not on native Lua; indices read as in Lua, and LUA_GLOBALSINDEX
    /// yields the globals table.
    /// </summary>
    public enum LuaTypes
    {
        LUA_TNONE = -1,
        LUA_TNIL = 0,
        LUA_TBOOLEAN = 1,
        LUA_TLIGHTUSERDATA = 2,
        LUA_TNUMBER = 3,
        LUA_TSTRING = 4,
        LUA_TTABLE = 5,
        LUA_TFUNCTION = 6,
        LUA_TUSERDATA = 7,
        LUA_TTHREAD = 8,
    }

    public class LuaIndexes
    {
        public const int LUA_GLOBALSINDEX = -10002;
    }

    public class LuaDLL
    {
        /// <summary>
        /// Light userdata is never reported: any type not listed, including MoonSharp userdata and
        /// tuples, gives LUA_TUSERDATA, where Lua tells light from full userdata.
        /// </summary>
        public static LuaTypes lua_type(IntPtr luaState, int index)
        {
            DynValue v = LuaState.FromHandle(luaState).At(index);
            if (v == null)
            {
                return LuaTypes.LUA_TNONE;
            }
            switch (v.Type)
            {
                case DataType.Nil:
                case DataType.Void:
                    return LuaTypes.LUA_TNIL;
                case DataType.Boolean:
                    return LuaTypes.LUA_TBOOLEAN;
                case DataType.Number:
                    return LuaTypes.LUA_TNUMBER;
                case DataType.String:
                    return LuaTypes.LUA_TSTRING;
                case DataType.Table:
                    return LuaTypes.LUA_TTABLE;
                case DataType.Function:
                case DataType.ClrFunction:
                    return LuaTypes.LUA_TFUNCTION;
                case DataType.Thread:
                    return LuaTypes.LUA_TTHREAD;
                default:
                    return LuaTypes.LUA_TUSERDATA;
            }
        }

        public static double lua_tonumber(IntPtr luaState, int index)
        {
            DynValue v = LuaState.FromHandle(luaState).At(index);
            return v == null ? 0 : v.CastToNumber() ?? 0;
        }

        public static void lua_rawgeti(IntPtr luaState, int tableIndex, int index)
        {
            LuaState state = LuaState.FromHandle(luaState);
            state.Push(state.At(tableIndex).Table.RawGet(index) ?? DynValue.Nil);
        }

        public static void lua_pushstring(IntPtr luaState, string str)
        {
            LuaState.FromHandle(luaState).Push(str == null ? DynValue.Nil : DynValue.NewString(str));
        }

        public static void lua_pushboolean(IntPtr luaState, bool value)
        {
            LuaState.FromHandle(luaState).Push(DynValue.NewBoolean(value));
        }

        public static void lua_pushvalue(IntPtr luaState, int index)
        {
            LuaState state = LuaState.FromHandle(luaState);
            state.Push(state.At(index) ?? DynValue.Nil);
        }

        public static int lua_rawequal(IntPtr luaState, int index1, int index2)
        {
            LuaState state = LuaState.FromHandle(luaState);
            DynValue a = state.At(index1);
            DynValue b = state.At(index2);
            return a != null && b != null && a.Equals(b) ? 1 : 0;
        }

        public static void lua_pop(IntPtr luaState, int amount)
        {
            LuaState state = LuaState.FromHandle(luaState);
            state.stack.RemoveRange(state.stack.Count - amount, amount);
        }

        public static void lua_insert(IntPtr luaState, int newTop)
        {
            LuaState state = LuaState.FromHandle(luaState);
            int i = newTop > 0 ? state.frameBase + newTop - 1 : state.stack.Count + newTop;
            DynValue top = state.stack[state.stack.Count - 1];
            state.stack.RemoveAt(state.stack.Count - 1);
            state.stack.Insert(i, top);
        }

        public static int luaL_error(IntPtr luaState, string message)
        {
            throw new ScriptRuntimeException(message);
        }
    }

    public static class ToLua
    {
        public static void Push(IntPtr L, Enum e)
        {
            LuaState state = LuaState.FromHandle(L);
            state.Push(state.ToDynValue(e));
        }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public sealed class MonoPInvokeCallbackAttribute : Attribute
    {
        public MonoPInvokeCallbackAttribute(Type t)
        {
        }
    }
}
