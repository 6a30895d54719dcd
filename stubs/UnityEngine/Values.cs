// Stand-in for the Unity engine, not Unity's own code: the plain value types, statics and attributes
// that the game's scripts, the example and the tests call, written from those callers.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Vectors, math, time, input and attributes that imitate Unity's, with input answered from
    /// dictionaries the host fills rather than from devices.
    /// </summary>
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 up => new Vector2(0, 1);
        public Vector2 normalized => ((Vector3)this).normalized;

        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero => new Vector3(0, 0, 0);
        public static Vector3 forward => new Vector3(0, 0, 1);
        public static Vector3 one => new Vector3(1, 1, 1);
        public float sqrMagnitude => x * x + y * y + z * z;

        public Vector3 normalized
        {
            get
            {
                float length = (float)Math.Sqrt(sqrMagnitude);
                return length > 1e-5f ? this * (1 / length) : new Vector3(0, 0, 0);
            }
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public static Color white => new Color { r = 1, g = 1, b = 1, a = 1 };
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max) => Math.Max(min, Math.Min(max, value));
        public static float Min(float a, float b) => Math.Min(a, b);
        public static float Clamp01(float value) => Clamp(value, 0, 1);
        public static float InverseLerp(float a, float b, float value) => a != b ? Clamp01((value - a) / (b - a)) : 0;
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static float timeScale = 1;
    }

    /// <summary>
    /// Reads what the host holds (Host.SetButton, Host.SetAxis).
    /// </summary>
    public static class Input
    {
        internal static Dictionary<string, int> heldSince = new Dictionary<string, int>();
        internal static Dictionary<string, float> axes = new Dictionary<string, float>();

        /// <summary>
        /// A button or axis name that was never set gives false or 0 here, while Unity throws an
        /// ArgumentException for names missing from its input settings.
        /// </summary>
        public static bool GetButton(string buttonName) => heldSince.ContainsKey(buttonName);
        public static bool GetButtonDown(string buttonName) => heldSince.TryGetValue(buttonName, out int frame) && frame == Host.frame;
        public static float GetAxisRaw(string axisName) => axes.TryGetValue(axisName, out float value) ? value : 0;
        /// <summary>
        /// Mouse buttons are read as buttons named Mouse plus the index, unlike Unity, which reads
        /// the mouse itself.
        /// </summary>
        public static bool GetMouseButton(int button) => GetButton("Mouse" + button);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public class WaitForSeconds
    {
        internal float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public enum RigidbodyType2D { Dynamic, Kinematic, Static }

    public enum SpriteMaskInteraction { None, VisibleInsideMask, VisibleOutsideMask }

    public class CreateAssetMenuAttribute : Attribute
    {
        public string menuName;
    }

    public class RequireComponent : Attribute
    {
        public Type type;

        public RequireComponent(Type type)
        {
            this.type = type;
        }
    }

    public class TextAreaAttribute : Attribute
    {
        public TextAreaAttribute(int minLines, int maxLines)
        { }
    }

    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip)
        { }
    }
}
