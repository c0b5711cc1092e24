// Stand-in for the Lua bridge's function (LuaInterface/SLua names): a MoonSharp closure called from C#.
using MoonSharp.Interpreter;

namespace LuaInterface
{
    public class LuaFunction
    {
        internal readonly LuaState state;
        internal readonly Closure closure;

        internal LuaFunction(LuaState state, Closure closure)
        {
            this.state = state;
            this.closure = closure;
        }

        // Gives the first value the function returns.
        public object Call(params object[] args)
        {
            DynValue[] values = new DynValue[args.Length];
            for (int i = 0; i < args.Length; i++)
            {
                values[i] = state.ToDynValue(args[i]);
            }
            return state.ToObject(closure.Call(values));
        }
    }
}
