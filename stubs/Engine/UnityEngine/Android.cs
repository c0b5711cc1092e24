// Stand-in for Unity's Android Java bridge: there is no Java side here, so objects are created
// without error, calls do nothing and return default values.
using System;

namespace UnityEngine
{
    public partial class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args)
        {
        }

        internal AndroidJavaObject()
        {
        }

        /// <summary>
        /// Asking for an AndroidJavaObject gives an empty one here, never null, so chained calls
        /// run on.
        /// </summary>
        static T Default<T>()
        {
            if (typeof(T) == typeof(AndroidJavaObject))
            {
                return (T)(object)new AndroidJavaObject();
            }
            return default(T);
        }

        public void Call(string methodName, params object[] args)
        {
        }

        public ReturnType Call<ReturnType>(string methodName, params object[] args)
        {
            return Default<ReturnType>();
        }

        public void CallStatic(string methodName, params object[] args)
        {
        }

        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
        {
            return Default<ReturnType>();
        }

        public FieldType Get<FieldType>(string fieldName)
        {
            return Default<FieldType>();
        }

        public FieldType GetStatic<FieldType>(string fieldName)
        {
            return Default<FieldType>();
        }

        public void Dispose()
        {
        }
    }

    public partial class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className)
        {
        }
    }
}
