// Stand-in for the Unity engine: the value types, sprites and UI components that the game's scripts use.
using System;

namespace UnityEngine
{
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
        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }
        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
        public static implicit operator Color(Color32 c)
        {
            return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
        }
        /// <summary>
        /// Prints hex RGBA, such as #323232FF for the default text colour. Unity's Color.ToString
        /// prints RGBA(...) with decimal values.
        /// </summary>
        public override string ToString()
        {
            Func<float, int> channel = value => (int)Math.Round(Math.Clamp(value, 0, 1) * 255);
            return string.Format("#{0:X2}{1:X2}{2:X2}{3:X2}", channel(r), channel(g), channel(b), channel(a));
        }
    }

    public struct Color32
    {
        public byte r;
        public byte g;
        public byte b;
        public byte a;

        public Color32(byte r, byte g, byte b, byte a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public class Sprite : Object
    {
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);
        public float fillAmount = 1;

        internal override string Show()
        {
            return string.Format(" [{0}] fill {1:0.##} {2}", sprite == null ? "" : sprite.name, fillAmount, color);
        }
    }

    public class Text : Component
    {
        public string text = "";
        public Color color = new Color(0.196f, 0.196f, 0.196f, 1);

        internal override string Show()
        {
            return " \"" + text + "\" " + color;
        }
    }
}

namespace UnityEngine.EventSystems
{
    public interface IPointerEnterHandler
    {
        void OnPointerEnter(PointerEventData eventData);
    }

    public interface IPointerExitHandler
    {
        void OnPointerExit(PointerEventData eventData);
    }

    /// <summary>
    /// Built here with no arguments, while Unity's constructor takes an EventSystem.
    /// </summary>
    public class PointerEventData
    {
    }
}
