// Stand-in for UnityEngine, the game engine that hosts the plug-in: plain objects and a text "screen"
// with only the members that the plug-in and the example host call. Nothing is rendered.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        // Unity compares its objects by identity; an object that was never made equals null.
        public static bool operator ==(Object x, Object y) => ReferenceEquals(x, y);

        public static bool operator !=(Object x, Object y) => !ReferenceEquals(x, y);

        public override bool Equals(object other) => ReferenceEquals(this, other);

        public override int GetHashCode() => base.GetHashCode();
    }

    public class GameObject : Object
    {
        private readonly List<Component> components = new List<Component>();

        public GameObject()
        {
            AddComponent<Transform>();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            // No Awake or OnEnable runs here, unlike Unity; the host calls the plug-in's messages
            // itself.
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    }

    public class Component : Object
    {
        public GameObject gameObject;

        public Transform transform => gameObject.GetComponent<Transform>();

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        public Vector3 position;
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        private static readonly List<(float due, MonoBehaviour target, string method)> invokes = new List<(float, MonoBehaviour, string)>();

        private static float time;

        // Runs the named method of this object once the host's clock has passed the delay.
        public void Invoke(string methodName, float time)
        {
            invokes.Add((MonoBehaviour.time + time, this, methodName));
        }

        // The host's frame loop: moves the clock on and runs the invokes that are due.
        public static void AdvanceTime(float seconds)
        {
            time += seconds;
            foreach (var due in invokes.Where(i => i.due <= time).ToList())
            {
                invokes.Remove(due);
                MethodInfo method = due.target.GetType().GetMethod(due.method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
                if (method == null)
                {
                    Debug.LogError("Trying to Invoke method: " + due.target.GetType().Name + "." + due.method + " couldn't be called.");
                    continue;
                }

                method.Invoke(due.target, null);
            }
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    }

    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a = 1f)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color black => new Color(0f, 0f, 0f);

        public static Color red => new Color(1f, 0f, 0f);
    }

    public enum FontStyle
    {
        Normal,
        Bold
    }

    public enum TextAnchor
    {
        MiddleCenter
    }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public GUIStyle()
        {
        }

        /// <summary>
        /// Only size, style and alignment are copied, whereas Unity's copy also takes the normal
        /// and hover text colours.
        /// </summary>
        public GUIStyle(GUIStyle other)
        {
            fontSize = other.fontSize;
            fontStyle = other.fontStyle;
            alignment = other.alignment;
        }

        public int fontSize { get; set; }

        public FontStyle fontStyle { get; set; }

        public TextAnchor alignment { get; set; }

        public GUIStyleState normal { get; } = new GUIStyleState();

        public GUIStyleState hover { get; } = new GUIStyleState();
    }

    public class GUISkin
    {
        public GUIStyle label { get; } = new GUIStyle();
    }

    public static class GUI
    {
        public delegate void WindowFunction(int id);

        private static bool clickQueued;

        private static string shown;

        public static Color backgroundColor { get; set; }

        public static GUISkin skin { get; } = new GUISkin();

        // The host queues a click; the next button drawn takes it.
        public static void QueueClick()
        {
            clickQueued = true;
        }

        public static Rect Window(int id, Rect clientRect, WindowFunction func, string text)
        {
            // The window function runs at once and the rectangle comes back unchanged, whereas
            // Unity draws the window and lets the user move it.
            func(id);
            return clientRect;
        }

        // Shows the button's text when it changes, as a screen would keep showing it.
        public static bool Button(Rect position, string text, GUIStyle style)
        {
            if (text != shown)
            {
                shown = text;
                Console.WriteLine("[GUI] button: " + text);
            }

            bool clicked = clickQueued;
            clickQueued = false;
            return clicked;
        }
    }

    public enum CursorLockMode
    {
        None,
        Locked
    }

    public static class Cursor
    {
        public static CursorLockMode lockState { get; set; } = CursorLockMode.Locked;

        public static bool visible { get; set; } = true;
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 1920 by 1080 is given here, unlike Unity, which reports the real screen size.
        /// </summary>
        public static int width => 1920;

        public static int height => 1080;
    }

    public static class SystemInfo
    {
        public static Rendering.GraphicsDeviceType graphicsDeviceType { get; set; } = Rendering.GraphicsDeviceType.Null;
    }

    public static class Application
    {
        public static bool QuitCalled { get; set; }

        public static void Quit()
        {
            // Nothing closes here, unlike Unity; the host's loop stops when it sees this flag.
            QuitCalled = true;
            Console.WriteLine("[Application] quit");
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);

        public static void LogError(object message) => Console.WriteLine("[Error] " + message);
    }
}

namespace UnityEngine.Rendering
{
    public enum GraphicsDeviceType
    {
        Null = 4,
        Vulkan = 21
    }
}
