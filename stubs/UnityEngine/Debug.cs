// Stand-in for UnityEngine's Debug (the console), Application (an Android device) and the
// inspector attributes the scripts carry.
using System;
using System.IO;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            Write(message == null ? "Null" : message.ToString());
        }

        public static void LogWarning(object message)
        {
            Write("Warning: " + message);
        }

        public static void LogError(object message)
        {
            Write("Error: " + message);
        }

        static void Write(string line)
        {
            Console.WriteLine(line);
            Engine.Logs.Add(line);
        }
    }

    public enum RuntimePlatform
    {
        WindowsEditor,
        Android,
        IPhonePlayer
    }

    public static class Application
    {
        public static RuntimePlatform platform
        {
            // This is fixed at Android, while Unity reports the platform actually running, such as
            // WindowsEditor in the editor.
            get { return RuntimePlatform.Android; }
        }

        public static string persistentDataPath
        {
            get { return Path.Combine(AppContext.BaseDirectory, "persistent"); }
        }

        public static void OpenURL(string url)
        {
            // This only logs the address, while Unity hands it to the system to open.
            Debug.Log("OpenURL " + url);
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public Type m_Type0;
        public Type m_Type1;

        public RequireComponent(Type requiredComponent)
        {
            m_Type0 = requiredComponent;
        }

        public RequireComponent(Type requiredComponent, Type requiredComponent2)
        {
            m_Type0 = requiredComponent;
            m_Type1 = requiredComponent2;
        }
    }
}
