// Stand-in for the Unity engine: the Java bridge (AndroidJavaClass/AndroidJavaObject), reaching .NET types of the same full name by reflection.
using System;
using System.Reflection;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        internal Type type;
        internal object target;

        internal AndroidJavaObject(Type type, object target) { this.type = type; this.target = target; }

        public void Call(string methodName, params object[] args)
        {
            type.InvokeMember(methodName, BindingFlags.InvokeMethod | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, target, args);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        const BindingFlags Static = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static;

        public AndroidJavaClass(string className) : base(Find(className), null) { }

        static Type Find(string className)
        {
            foreach (var asm in AppDomain.CurrentDomain.GetAssemblies())
            {
                var t = asm.GetType(className);
                if (t != null) return t;
            }
            // Unity throws AndroidJavaException for a class it cannot find, but this stub throws a
            // plain Exception, so a catch for AndroidJavaException will not match it.
            throw new Exception("java.lang.ClassNotFoundException: " + className);
        }

        public T GetStatic<T>(string fieldName)
        {
            var f = type.GetField(fieldName, Static);
            object value = f != null ? f.GetValue(null) : type.GetProperty(fieldName, Static).GetValue(null);
            if (value != null && typeof(T) == typeof(AndroidJavaObject))
                return (T)(object)new AndroidJavaObject(value.GetType(), value);
            return (T)value;
        }
    }
}
