// Stand-in for UnityEngine's AndroidJavaObject and AndroidJavaClass (the JNI bridge).
// Instead of a Java VM it reaches the C# stand-ins of the Java classes in stubs/Android, which
// carry the Java names as namespace + class name, and calls their methods by name and argument types.
using System;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        // The Java-side object (null for a class handle) and its class (null when not found).
        internal object target;
        internal Type javaType;
        internal string javaName;

        /// <summary>
        /// Unlike Unity's public constructor, which takes a Java class name and constructor
        /// arguments, this one is internal and wraps an existing C# object.
        /// </summary>
        internal AndroidJavaObject(object target)
        {
            this.target = target;
            javaType = target == null ? null : target.GetType();
            javaName = javaType == null ? "null" : javaType.FullName;
        }

        public T Call<T>(string methodName, params object[] args)
        {
            return (T)Invoke(methodName, args, false, typeof(T));
        }

        public void Call(string methodName, params object[] args)
        {
            Invoke(methodName, args, false, typeof(void));
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return (T)Invoke(methodName, args, true, typeof(T));
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Invoke(methodName, args, true, typeof(void));
        }

        public T GetStatic<T>(string fieldName)
        {
            if (javaType == null)
            {
                Debug.LogError("java.lang.ClassNotFoundException: " + javaName);
                return default(T);
            }
            BindingFlags flags = BindingFlags.Public | BindingFlags.Static;
            FieldInfo field = javaType.GetField(fieldName, flags);
            if (field != null && ReturnFits(field.FieldType, typeof(T)))
            {
                return (T)Wrap(field.GetValue(null), typeof(T));
            }
            PropertyInfo property = javaType.GetProperty(fieldName, flags);
            if (property != null && ReturnFits(property.PropertyType, typeof(T)))
            {
                return (T)Wrap(property.GetValue(null), typeof(T));
            }
            Debug.LogError("java.lang.NoSuchFieldError: no static field " + fieldName + " in " + javaName);
            return default(T);
        }

        // Finds the method by name, parameter count and argument assignability, then calls it.
        // Returns the boxed result (wrapped when an AndroidJavaObject is asked for), or default.
        object Invoke(string methodName, object[] args, bool isStatic, Type wanted)
        {
            object fallback = wanted == typeof(void) || !wanted.IsValueType ? null : Activator.CreateInstance(wanted);
            if (javaType == null)
            {
                Debug.LogError("java.lang.ClassNotFoundException: " + javaName);
                return fallback;
            }
            if (args == null)
            {
                args = new object[0];
            }
            object[] plain = new object[args.Length];
            for (int i = 0; i < args.Length; i++)
            {
                AndroidJavaObject wrapped = args[i] as AndroidJavaObject;
                plain[i] = wrapped != null ? wrapped.target : args[i];
            }

            MethodInfo method = FindMethod(methodName, plain, isStatic, wanted);
            if (method == null)
            {
                // A missing method is logged and the default returned, unlike Unity, which throws
                // an AndroidJavaException.
                Debug.LogError("java.lang.NoSuchMethodError: no " + (isStatic ? "static " : "") + "method " +
                    methodName + " with " + plain.Length + " matching arguments in " + javaName);
                return fallback;
            }
            object result;
            try
            {
                // The called method's own exception is rethrown unchanged, whereas Unity wraps a
                // Java exception in an AndroidJavaException.
                result = method.Invoke(isStatic ? null : target, plain);
            }
            catch (TargetInvocationException e)
            {
                // A Java exception reaches C# as an exception thrown from the call.
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
            if (wanted == typeof(void))
            {
                return null;
            }
            return result == null ? fallback : Wrap(result, wanted);
        }

        MethodInfo FindMethod(string methodName, object[] args, bool isStatic, Type wanted)
        {
            BindingFlags flags = BindingFlags.Public | (isStatic ? BindingFlags.Static : BindingFlags.Instance);
            MethodInfo best = null;
            int bestExact = -1;
            foreach (MethodInfo m in javaType.GetMethods(flags))
            {
                if (m.Name != methodName)
                {
                    continue;
                }
                ParameterInfo[] ps = m.GetParameters();
                if (ps.Length != args.Length)
                {
                    continue;
                }
                if (wanted != typeof(void) && !ReturnFits(m.ReturnType, wanted))
                {
                    continue;
                }
                bool fits = true;
                int exact = 0;
                for (int i = 0; i < ps.Length && fits; i++)
                {
                    Type p = ps[i].ParameterType;
                    if (args[i] == null)
                    {
                        fits = !p.IsValueType;
                    }
                    else
                    {
                        fits = p.IsInstanceOfType(args[i]);
                        if (args[i].GetType() == p)
                        {
                            exact++;
                        }
                    }
                }
                if (fits && exact > bestExact)
                {
                    best = m;
                    bestExact = exact;
                }
            }
            return best;
        }

        // Whether a Java-side value of type 'actual' can be read as 'wanted'.
        static bool ReturnFits(Type actual, Type wanted)
        {
            if (actual == typeof(void))
            {
                return false;
            }
            if (wanted == typeof(AndroidJavaObject))
            {
                return !actual.IsValueType && actual != typeof(string);
            }
            return wanted.IsAssignableFrom(actual);
        }

        static object Wrap(object value, Type wanted)
        {
            if (wanted == typeof(AndroidJavaObject) && value != null && !(value is AndroidJavaObject))
            {
                return new AndroidJavaObject(value);
            }
            return value;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        // Looks the class up by its Java name among the stand-ins of this assembly.
        public AndroidJavaClass(string className) : base(null)
        {
            javaName = className;
            javaType = typeof(AndroidJavaClass).Assembly.GetType(className.Replace('$', '+'));
            if (javaType == null)
            {
                // An unknown class is only logged here, and later calls log again and return
                // default, unlike Unity, which throws an AndroidJavaException.
                Debug.LogError("java.lang.ClassNotFoundException: " + className);
            }
        }
    }
}
