// Stand-in for the XNA Framework 3.1: Color (in Microsoft.Xna.Framework.Graphics, as in 3.1).
// PackedValue is 0xAARRGGBB as in 3.1.
using System;
using System.Globalization;

namespace Microsoft.Xna.Framework.Graphics
{
    public struct Color : IEquatable<Color>
    {
        uint packed;

        public Color(byte r, byte g, byte b) : this(r, g, b, (byte)255) { }
        public Color(byte r, byte g, byte b, byte a) { packed = ((uint)a << 24) | ((uint)r << 16) | ((uint)g << 8) | b; }
        public Color(float r, float g, float b) : this(r, g, b, 1f) { }
        public Color(float r, float g, float b, float a) : this(ToByte(r), ToByte(g), ToByte(b), ToByte(a)) { }
        public Color(Vector3 vector) : this(vector.X, vector.Y, vector.Z, 1f) { }
        public Color(Vector4 vector) : this(vector.X, vector.Y, vector.Z, vector.W) { }
        public Color(Color rgb, byte a) : this(rgb.R, rgb.G, rgb.B, a) { }
        public Color(Color rgb, float a) : this(rgb.R, rgb.G, rgb.B, ToByte(a)) { }

        static byte ToByte(float v) { return (byte)Math.Round(MathHelper.Clamp(v, 0f, 1f) * 255f); }

        public byte R { get { return (byte)(packed >> 16); } set { packed = (packed & 0xFF00FFFFu) | ((uint)value << 16); } }
        public byte G { get { return (byte)(packed >> 8); } set { packed = (packed & 0xFFFF00FFu) | ((uint)value << 8); } }
        public byte B { get { return (byte)packed; } set { packed = (packed & 0xFFFFFF00u) | value; } }
        public byte A { get { return (byte)(packed >> 24); } set { packed = (packed & 0x00FFFFFFu) | ((uint)value << 24); } }
        public uint PackedValue { get { return packed; } set { packed = value; } }

        public Vector3 ToVector3() { return new Vector3(R / 255f, G / 255f, B / 255f); }
        public Vector4 ToVector4() { return new Vector4(R / 255f, G / 255f, B / 255f, A / 255f); }

        public static Color Lerp(Color value1, Color value2, float amount) { return new Color(Vector4.Lerp(value1.ToVector4(), value2.ToVector4(), amount)); }

        public static bool operator ==(Color a, Color b) { return a.packed == b.packed; }
        public static bool operator !=(Color a, Color b) { return a.packed != b.packed; }
        public bool Equals(Color other) { return packed == other.packed; }
        public override bool Equals(object obj) { return obj is Color && ((Color)obj).packed == packed; }
        public override int GetHashCode() { return packed.GetHashCode(); }
        public override string ToString() { return string.Format(CultureInfo.CurrentCulture, "{{R:{0} G:{1} B:{2} A:{3}}}", R, G, B, A); }

        static Color P(uint argb) { Color c = new Color(); c.packed = argb; return c; }
        public static Color TransparentBlack { get { return P(0x00000000); } }
        public static Color TransparentWhite { get { return P(0x00FFFFFF); } }
        public static Color Black { get { return P(0xFF000000); } }
        public static Color White { get { return P(0xFFFFFFFF); } }
        public static Color Red { get { return P(0xFFFF0000); } }
        public static Color Green { get { return P(0xFF008000); } }
        public static Color Blue { get { return P(0xFF0000FF); } }
        public static Color Yellow { get { return P(0xFFFFFF00); } }
        public static Color Gray { get { return P(0xFF808080); } }
        public static Color Coral { get { return P(0xFFFF7F50); } }
        public static Color CornflowerBlue { get { return P(0xFF6495ED); } }
        public static Color DarkGoldenrod { get { return P(0xFFB8860B); } }
        public static Color ForestGreen { get { return P(0xFF228B22); } }
        public static Color GreenYellow { get { return P(0xFFADFF2F); } }
        public static Color SlateGray { get { return P(0xFF708090); } }
        public static Color WhiteSmoke { get { return P(0xFFF5F5F5); } }
        public static Color YellowGreen { get { return P(0xFF9ACD32); } }
    }
}
