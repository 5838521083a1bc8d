// Stand-in for Unity's Color (float RGBA) and Color32 (byte RGB, the channels read back).
using System;

namespace UnityEngine
{
    public struct Color
    {
        public float r;
        public float g;
        public float b;
        internal float a;

        public Color(float r, float g, float b)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            a = 1f;
        }

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
    }

    /// <summary>
    /// Unlike Unity's Color32, which has a public a channel, this one keeps only r, g and b.
    /// </summary>
    public struct Color32
    {
        public byte r;
        public byte g;
        public byte b;

        internal Color32(Color c)
        {
            r = ToByte(c.r);
            g = ToByte(c.g);
            b = ToByte(c.b);
        }

        static byte ToByte(float f)
        {
            return (byte)Math.Round(Math.Clamp(f, 0f, 1f) * 255f);
        }
    }
}
