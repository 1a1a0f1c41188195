// Stand-in for UnityEngine's Java bridge (AndroidJavaObject/AndroidJavaClass): calls go to the JavaSide hook, which the phone SDK stand-in sets (the Unity engine is not available here).
using System;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        // The Java side: (className, methodName, args).
        public static Action<string, string, object[]> JavaSide;

        readonly string className;

        public AndroidJavaObject(string className)
        {
            this.className = className;
        }

        public void Call(string methodName, params object[] args) => JavaSide?.Invoke(className, methodName, args);

        // Only object fields are read (the activity): a handle on className.fieldName.
        public T GetStatic<T>(string fieldName) => (T)(object)new AndroidJavaObject(className + "." + fieldName);
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
