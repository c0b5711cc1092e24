/*
 * Declares marker attributes for tagging types and methods for Lua binding, plus LuaObject, a set
 * of static helpers that work on a Lua stack through LuaDLL. The helpers follow the Lua C-function
 * convention: push values onto the stack and return how many were pushed. The error overloads log
 * to the Unity console and then raise a Lua error. extractFunction reads a delegate argument that
 * is either a function or a table whose first element is an operator string and whose second is
 * the function.
 */
using System;
using LuaInterface;

namespace SLua
{
    using UnityEngine;
    using LuaInterface= LuaInterface;
    [System.AttributeUsage(System.AttributeTargets.Class | System.AttributeTargets.Struct| System.AttributeTargets.Enum)]
    public class CustomLuaClassAttribute : System.Attribute
    {
        public CustomLuaClassAttribute()
        {
            
        }
    }
    public class DoNotToLuaAttribute : System.Attribute
    {
        public DoNotToLuaAttribute()
        {

        }
    }

    public class LuaBinderAttribute: System.Attribute {
        public int order;
        
        public LuaBinderAttribute(int order) {
            this.order = order;
        }
    }

    [System.AttributeUsage(System.AttributeTargets.Method)]
    public class StaticExportAttribute : System.Attribute
    {
        public StaticExportAttribute() {

        }
    }

    public class LuaOut{

    }

	public class LuaObject
    {

        /// <summary>
        /// Returns 0 and pushes nothing for nil or userdata; for a function, pushes a copy and
        /// returns 0; for a table, returns 1 when element 1 is "+=" and otherwise 2, leaving
        /// element 2 on top. For example, {"+=", f} gives 1 with f pushed, and {"-=", f} gives 2.
        /// Any other type throws.
        /// </summary>
        static public int extractFunction(IntPtr l, int p)
        {
            int reference = 0;
            var t = LuaDLL.lua_type(l, p);
            switch (t)
            {
                case LuaTypes.LUA_TNIL:
                case LuaTypes.LUA_TUSERDATA:
                    return 0;
                case LuaTypes.LUA_TTABLE:
                    LuaDLL.lua_rawgeti(l, p, 1);
                    LuaDLL.lua_pushstring(l, "+=");
                    // After the two pushes, -1 is the "+=" string and -2 is element 1; the raw
                    // comparison ignores metamethods.
                    if (LuaDLL.lua_rawequal(l, -1, -2) == 1)
                    {
                        reference = 1;
                    }
                    else
                    {
                        reference = 2;
                    }
                    // Both compared values are popped before element 2 is pushed, so the table
                    // case leaves exactly one new value.
                    LuaDLL.lua_pop(l, 2);
                    LuaDLL.lua_rawgeti(l, p, 2);
                    break;
                case LuaTypes.LUA_TFUNCTION:
                    LuaDLL.lua_pushvalue(l, p);
                    break;
                default:
                    throw new Exception("expect valid Delegate");
            }
            return reference;
        }

        public LuaObject()
        {
            
        }

        public static int error(IntPtr l, Exception e) {
            error(l, e.ToString());
            return 2;
        }
		
		public static int error(IntPtr l, string err)
        {
            Debug.LogError(err);
			// Logs first because luaL_error raises the Lua error and does not return normally.
			LuaDLL.luaL_error(l,err);
            return 2;
        }
        public static void lua_pushglobaltable(IntPtr l) {
            LuaDLL.lua_pushvalue(l, LuaIndexes.LUA_GLOBALSINDEX);
        }

        public static int error(IntPtr l, string err, params object[] args)
        {
            // The format uses {0}-style placeholders for args.
            err = string.Format(err, args);
            return error(l,err);
        }

        public static int ok(IntPtr l)
        {
            LuaDLL.lua_pushboolean(l, true);
            return 1;
        }
        /// <summary>
        /// Pushes true and moves it below the retCount results so the caller receives true first;
        /// with a and b on top and retCount 2, the stack becomes true, a, b and 3 is returned.
        /// </summary>
        public static int ok(IntPtr l, int retCount) {
            LuaDLL.lua_pushboolean(l, true);
            LuaDLL.lua_insert(l, -(retCount + 1));
            return retCount+1;
        }

        /// <summary>
        /// Throws a plain Exception carrying err when cond is false.
        /// </summary>
        public static void assert(bool cond, string err)
        {
            if (!cond)
            {
                throw new Exception(err);
            }
        }
    }
	
	
}
