// Stand-in for UnityEngine's Time, Input (mouse, touches, gyro) and Screen, whose state the
// engine host sets.
namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime
        {
            // This is always one sixtieth of a second in this stub, while Unity reports the
            // measured length of the last frame.
            get { return 1f / 60f; }
        }

        public static float time { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public static class Screen
    {
        public static int width
        {
            // The size is fixed to portrait here, while Unity reports the real screen or window
            // size.
            get { return 1080; }
        }

        public static int height
        {
            get { return 1920; }
        }
    }

    public struct Touch
    {
        public Vector2 position;
        public int fingerId;
    }

    public class Gyroscope
    {
        public bool enabled;
        public Quaternion attitude = Quaternion.identity;
    }

    public static class Input
    {
        static readonly bool[] held = new bool[3];
        static readonly bool[] down = new bool[3];
        static readonly bool[] up = new bool[3];
        internal static Touch[] touchArray = new Touch[0];

        public static Vector3 mousePosition { get; internal set; }
        public static Gyroscope gyro { get; private set; } = new Gyroscope();

        public static bool GetMouseButton(int button)
        {
            return held[button];
        }

        public static bool GetMouseButtonDown(int button)
        {
            return down[button];
        }

        public static bool GetMouseButtonUp(int button)
        {
            return up[button];
        }

        public static int touchCount
        {
            get { return touchArray.Length; }
        }

        public static Touch[] touches
        {
            get { return (Touch[])touchArray.Clone(); }
        }

        internal static void Press(int button)
        {
            held[button] = true;
            down[button] = true;
        }

        internal static void Release(int button)
        {
            held[button] = false;
            up[button] = true;
        }

        internal static void EndFrame()
        {
            System.Array.Clear(down, 0, 3);
            System.Array.Clear(up, 0, 3);
        }

        internal static void ResetState()
        {
            EndFrame();
            System.Array.Clear(held, 0, 3);
            touchArray = new Touch[0];
            mousePosition = Vector3.zero;
            gyro = new Gyroscope();
        }
    }
}
