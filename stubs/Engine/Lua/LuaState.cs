// Stand-in for the Lua bridge's state (LuaInterface/SLua names): one MoonSharp script, plus a small
// value stack so that the IntPtr-based registration and LuaDLL calls work on managed values.
using System;
using System.Collections.Generic;
using System.Reflection;
using MoonSharp.Interpreter;
using MoonSharp.Interpreter.Interop;

namespace LuaInterface
{
    public delegate int LuaCSFunction(IntPtr luaState);

    public class LuaState
    {
        static readonly Dictionary<IntPtr, LuaState> states = new Dictionary<IntPtr, LuaState>();
        static int lastHandle;

        internal readonly Script script;
        internal readonly IntPtr handle;
        internal readonly List<DynValue> stack = new List<DynValue>();
        internal int frameBase;

        Table enumTable;
        Dictionary<string, LuaCSFunction> enumGetters;

        static LuaState()
        {
            // MoonSharp takes any process holding UnityEngine types for Unity and would then look for
            // scripts among Unity resources; here scripts are plain files.
            Type detector = typeof(Script).Assembly.GetType("MoonSharp.Interpreter.Platforms.PlatformAutoDetector");
            detector.GetMethod("AutoDetectPlatformFlags", BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Invoke(null, null);
            detector.GetProperty("IsRunningOnUnity").SetValue(null, false);
            // Scripts get C# objects (GameObject, Vector3...) as userdata without a registration list.
            UserData.RegistrationPolicy = InteropRegistrationPolicy.Automatic;
            // A C# member a script calls gets a Lua table or function as LuaTable and LuaFunction,
            // and the UI listener's delegates as a function of the script.
            CustomConvertersCollection conversions = Script.GlobalOptions.CustomConverters;
            Func<DynValue, object> table = v => new LuaTable(Of(v.Table.OwnerScript), v.Table);
            Func<DynValue, object> function = v => new LuaFunction(Of(v.Function.OwnerScript), v.Function);
            conversions.SetScriptToClrCustomConversion(DataType.Table, typeof(LuaTable), table);
            conversions.SetScriptToClrCustomConversion(DataType.Table, typeof(object), table);
            conversions.SetScriptToClrCustomConversion(DataType.Function, typeof(LuaFunction), function);
            conversions.SetScriptToClrCustomConversion(DataType.Function, typeof(object), function);
            conversions.SetScriptToClrCustomConversion(DataType.Function, typeof(UIEventListener.VoidDelegate), v =>
            {
                LuaFunction f = (LuaFunction)function(v);
                return (UIEventListener.VoidDelegate)(go => f.Call(go));
            });
            conversions.SetScriptToClrCustomConversion(DataType.Function, typeof(UIEventListener.BoolDelegate), v =>
            {
                LuaFunction f = (LuaFunction)function(v);
                return (UIEventListener.BoolDelegate)((go, state) => f.Call(go, state));
            });
        }

        static LuaState Of(Script script)
        {
            lock (states)
            {
                foreach (LuaState state in states.Values)
                {
                    if (state.script == script)
                    {
                        return state;
                    }
                }
            }
            return null;
        }

        public LuaState()
        {
            script = new Script();
            lock (states)
            {
                handle = new IntPtr(++lastHandle);
                states[handle] = this;
            }
        }

        internal static LuaState FromHandle(IntPtr L)
        {
            lock (states)
            {
                return states[L];
            }
        }

        public object DoFile(string fileName)
        {
            return ToObject(script.DoFile(fileName));
        }

        public object DoString(string chunk)
        {
            return ToObject(script.DoString(chunk));
        }

        // The enum's table is the global named after the type; BeginEnum/EndEnum bracket its entries.
        public void BeginEnum(Type t)
        {
            enumTable = new Table(script);
            enumGetters = new Dictionary<string, LuaCSFunction>();
            Dictionary<string, LuaCSFunction> getters = enumGetters;
            Table meta = new Table(script);
            meta.Set("__index", DynValue.NewCallback((ctx, args) =>
            {
                LuaCSFunction getter;
                if (getters.TryGetValue(args[1].CastToString() ?? string.Empty, out getter))
                {
                    return Invoke(getter, new DynValue[0]);
                }
                return DynValue.Nil;
            }));
            enumTable.MetaTable = meta;
            script.Globals.Set(t.Name, DynValue.NewTable(enumTable));
        }

        public void RegVar(string name, LuaCSFunction get, LuaCSFunction set)
        {
            enumGetters[name] = get;
        }

        public void RegFunction(string name, LuaCSFunction func)
        {
            enumTable.Set(name, DynValue.NewCallback((ctx, args) =>
            {
                DynValue[] values = new DynValue[args.Count];
                for (int i = 0; i < values.Length; i++)
                {
                    values[i] = args[i];
                }
                return Invoke(func, values);
            }, name));
        }

        public void EndEnum()
        {
            enumTable = null;
            enumGetters = null;
        }

        // Runs a C function on a fresh frame holding args and returns what it pushed.
        DynValue Invoke(LuaCSFunction func, DynValue[] args)
        {
            int savedBase = frameBase;
            int savedCount = stack.Count;
            frameBase = savedCount;
            stack.AddRange(args);
            try
            {
                int n = func(handle);
                if (n == 1)
                {
                    return stack[stack.Count - 1];
                }
                return DynValue.NewTuple(stack.GetRange(stack.Count - n, n).ToArray());
            }
            finally
            {
                stack.RemoveRange(savedCount, stack.Count - savedCount);
                frameBase = savedBase;
            }
        }

        // Resolves a Lua stack index (1-based from the frame, negative from the top, or a pseudo-index);
        // null is "none".
        internal DynValue At(int idx)
        {
            if (idx == LuaIndexes.LUA_GLOBALSINDEX)
            {
                return DynValue.NewTable(script.Globals);
            }
            int i = idx > 0 ? frameBase + idx - 1 : stack.Count + idx;
            return i >= frameBase && i < stack.Count ? stack[i] : null;
        }

        internal void Push(DynValue v)
        {
            stack.Add(v);
        }

        internal DynValue ToDynValue(object o)
        {
            LuaTable t = o as LuaTable;
            if (t != null)
            {
                return DynValue.NewTable(t.table);
            }
            LuaFunction f = o as LuaFunction;
            if (f != null)
            {
                return DynValue.NewClosure(f.closure);
            }
            // A class handed to a script is its static members, as the binder's class table is.
            Type type = o as Type;
            if (type != null)
            {
                return UserData.CreateStatic(type);
            }
            return DynValue.FromObject(script, o);
        }

        internal object ToObject(DynValue v)
        {
            v = v.ToScalar();
            switch (v.Type)
            {
                case DataType.Nil:
                case DataType.Void:
                    return null;
                case DataType.Table:
                    return new LuaTable(this, v.Table);
                case DataType.Function:
                    return new LuaFunction(this, v.Function);
                default:
                    return v.ToObject();
            }
        }
    }
}
