// Stand-in for Unity's Time, Input (driven by host/tests), Screen, Camera, Application, SystemInfo, WWW, AndroidJavaClass, Debug and EventSystem.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        internal static float time;

        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float realtimeSinceStartup { get; private set; }
        public static float timeScale { get; set; }

        static Time()
        {
            Reset();
        }

        internal static void Reset()
        {
            time = 0f;
            realtimeSinceStartup = 0f;
            timeScale = 1f;
            deltaTime = unscaledDeltaTime = 1f / 60f;
        }

        internal static void Advance(float dt)
        {
            unscaledDeltaTime = Math.Max(dt, 1e-6f);
            deltaTime = Math.Max(dt, 0f) * timeScale;
            time += deltaTime;
            realtimeSinceStartup += Math.Max(dt, 0f);
        }
    }

    public enum KeyCode
    {
        A,
        B,
        T,
        Escape
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended
    }

    public struct Touch
    {
        public TouchPhase phase { get { return TouchPhase.Began; } }
        public int fingerId { get { return 0; } }
    }

    public static class Input
    {
        static Vector3 mouse;
        static bool wanted, pressed, down, up;
        static readonly HashSet<KeyCode> pendingKeys = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

        public static void SetMouse(Vector3 position, bool pressed)
        {
            mouse = position;
            wanted = pressed;
        }

        public static void PressKey(KeyCode key)
        {
            pendingKeys.Add(key);
        }

        internal static void Reset()
        {
            mouse = new Vector3(0f, 0f, 0f);
            wanted = pressed = down = up = false;
            pendingKeys.Clear();
            keys.Clear();
        }

        internal static void NewFrame()
        {
            down = wanted && !pressed;
            up = !wanted && pressed;
            pressed = wanted;
            keys.Clear();
            keys.UnionWith(pendingKeys);
            pendingKeys.Clear();
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return keys.Contains(key);
        }

        /// <summary>
        /// Only button 0 is modelled, so any other button reads false, unlike Unity's right and
        /// middle buttons.
        /// </summary>
        public static bool GetMouseButton(int button)
        {
            return button == 0 && pressed;
        }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && down;
        }

        public static bool GetMouseButtonUp(int button)
        {
            return button == 0 && up;
        }

        /// <summary>
        /// Any index gives a Began touch with finger 0, while Unity throws for an index past
        /// touchCount.
        /// </summary>
        public static Touch GetTouch(int index)
        {
            return new Touch();
        }

        public static Vector3 mousePosition { get { return mouse; } }
        public static int touchCount { get { return 0; } }
    }

    public static class Screen
    {
        public static int width { get; private set; } = 720;
        public static int height { get; private set; } = 1280;

        /// <summary>
        /// The fullscreen argument is ignored, unlike Unity, which applies it.
        /// </summary>
        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Screen.width = width;
            Screen.height = height;
        }

        internal static void Reset()
        {
            SetResolution(720, 1280, false);
        }
    }

    public class Camera : Behaviour
    {
        static Camera s_Main;
        float m_Size = 5f;

        public static Camera main
        {
            get
            {
                // Neither enabled nor active state is checked, while Unity returns only an enabled
                // camera tagged MainCamera.
                if (s_Main != null && s_Main.go.tag == "MainCamera" && !s_Main.go.prefab)
                {
                    return s_Main;
                }
                foreach (GameObject g in GameObject.live)
                {
                    Camera c = g.tag == "MainCamera" ? g.GetComponent<Camera>() : null;
                    if (c != null)
                    {
                        return s_Main = c;
                    }
                }
                return null;
            }
        }

        public float orthographicSize { get { return m_Size; } set { m_Size = value; } }
        public float aspect { get { return (float)pixelWidth / pixelHeight; } }
        public int pixelWidth { get { return Screen.width; } }
        public int pixelHeight { get { return Screen.height; } }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 c = transform.position;
            float h = 2f * m_Size;
            return new Vector3(c.x + (position.x / pixelWidth - 0.5f) * h * aspect, c.y + (position.y / pixelHeight - 0.5f) * h, c.z + position.z);
        }

        public Ray ScreenPointToRay(Vector3 pos)
        {
            return new Ray(ScreenToWorldPoint(new Vector3(pos.x, pos.y, 0f)), Vector3.forward);
        }
    }

    public enum RuntimePlatform
    {
        Android,
        LinuxPlayer
    }

    public enum NetworkReachability
    {
        NotReachable,
        ReachableViaLocalAreaNetwork
    }

    public static class Application
    {
        public static void OpenURL(string url)
        {
            // Prints the URL instead of opening it as Unity does.
            Console.WriteLine("OpenURL: " + url);
        }

        public static string identifier { get { return "com.example.game"; } }
        public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
        public static bool isMobilePlatform { get { return false; } }
        public static bool isPlaying { get { return true; } }
        public static RuntimePlatform platform { get { return RuntimePlatform.LinuxPlayer; } }
        /// <summary>
        /// The value is dropped, while Unity uses it as the frame rate target.
        /// </summary>
        public static int targetFrameRate { set { } }
    }

    public static class SystemInfo
    {
        public static string deviceModel { get { return "PC"; } }
        public static string operatingSystem { get { return Environment.OSVersion.ToString(); } }
    }

    public static class WWW
    {
        public static string EscapeURL(string s)
        {
            return Uri.EscapeDataString(s);
        }
    }

    public class AndroidJavaClass
    {
        public AndroidJavaClass(string className)
        {
        }

        /// <summary>
        /// Returns the type's default without calling into Java, unlike Unity on Android.
        /// </summary>
        public ReturnType CallStatic<ReturnType>(string methodName)
        {
            return default(ReturnType);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem
    {
        public static EventSystem current { get; } = new EventSystem();

        EventSystem()
        {
        }

        /// <summary>
        /// Always false, while Unity checks whether the pointer is over a UI object.
        /// </summary>
        public bool IsPointerOverGameObject(int pointerId)
        {
            return false;
        }
    }
}
