// Stand-in for the Lua bridge's table (LuaInterface/SLua names): a MoonSharp table seen from C#, with
// nested tables and functions handed back as LuaTable and LuaFunction.
using System.Collections.Generic;
using MoonSharp.Interpreter;

namespace LuaInterface
{
    /// <summary>
    /// Reads and writes go straight to one MoonSharp table, converting values through the owning
    /// state, so nested tables and functions come back wrapped again.
    /// </summary>
    public class LuaTable
    {
        public struct TablePair
        {
            public object key;
            public object value;
        }

        internal readonly LuaState state;
        internal readonly Table table;

        public LuaTable(LuaState state) : this(state, new Table(state.script))
        {
        }

        internal LuaTable(LuaState state, Table table)
        {
            this.state = state;
            this.table = table;
        }

        public object this[string key]
        {
            get { return state.ToObject(table.Get(key)); }
            set { table.Set(key, state.ToDynValue(value)); }
        }

        public object this[int index]
        {
            get { return state.ToObject(table.Get(index)); }
            set { table.Set(index, state.ToDynValue(value)); }
        }

        public int Length
        {
            get { return table.Length; }
        }

        public LuaFunction GetLuaFunction(string name)
        {
            return this[name] as LuaFunction;
        }

        public IEnumerator<TablePair> GetEnumerator()
        {
            foreach (MoonSharp.Interpreter.TablePair pair in table.Pairs)
            {
                TablePair p;
                p.key = state.ToObject(pair.Key);
                p.value = state.ToObject(pair.Value);
                yield return p;
            }
        }
    }
}
