// Stand-in for UnityEngine's Java bridge (AndroidJavaObject/AndroidJavaClass): calls go to the JavaSide hook, which the phone SDK stand-in sets (the Unity engine is not available here).
using System;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        // The Java side: (className, methodName, args) -> result.
        public static Func<string, string, object[], object> JavaSide;

        public AndroidJavaObject(string className, params object[] args)
        {
            ClassName = className;
        }

        public string ClassName { get; }

        public void Call(string methodName, params object[] args) => Send(methodName, args);
        public T Call<T>(string methodName, params object[] args) => Convert<T>(Send(methodName, args));
        public void CallStatic(string methodName, params object[] args) => Send(methodName, args);
        public T CallStatic<T>(string methodName, params object[] args) => Convert<T>(Send(methodName, args));

        public T GetStatic<T>(string fieldName)
        {
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(ClassName + "." + fieldName);
            return Convert<T>(Send(fieldName, new object[0]));
        }

        public void Dispose() { }

        object Send(string methodName, object[] args) => JavaSide?.Invoke(ClassName, methodName, args ?? new object[0]);

        static T Convert<T>(object result)
        {
            if (result == null) return default(T);
            if (result is T t) return t;
            return (T)System.Convert.ChangeType(result, typeof(T), System.Globalization.CultureInfo.InvariantCulture);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
