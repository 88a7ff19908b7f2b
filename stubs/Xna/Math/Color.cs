// Stand-in for the XNA Framework 3.1: Color (in Microsoft.Xna.Framework.Graphics, as in 3.1).
// The packed value is 0xAARRGGBB as in 3.1.
using System.Globalization;

namespace Microsoft.Xna.Framework.Graphics
{
    /// <summary>
    /// Only the four-byte constructor exists in this stub, unlike XNA 3.1, whose Color also has
    /// Vector3, Vector4 and float constructors and a PackedValue property.
    /// </summary>
    public struct Color
    {
        uint packed;

        public Color(byte r, byte g, byte b, byte a) { packed = ((uint)a << 24) | ((uint)r << 16) | ((uint)g << 8) | b; }

        public byte R { get { return (byte)(packed >> 16); } }
        public byte G { get { return (byte)(packed >> 8); } }
        public byte B { get { return (byte)packed; } }
        public byte A { get { return (byte)(packed >> 24); } }

        public Vector3 ToVector3() { return new Vector3(R / 255f, G / 255f, B / 255f); }

        public override string ToString() { return string.Format(CultureInfo.CurrentCulture, "{{R:{0} G:{1} B:{2} A:{3}}}", R, G, B, A); }

        static Color P(uint argb) { Color c = new Color(); c.packed = argb; return c; }
        public static Color TransparentBlack { get { return P(0x00000000); } }
        public static Color Black { get { return P(0xFF000000); } }
        public static Color White { get { return P(0xFFFFFFFF); } }
        public static Color Red { get { return P(0xFFFF0000); } }
        public static Color Green { get { return P(0xFF008000); } }
        public static Color Blue { get { return P(0xFF0000FF); } }
        public static Color Yellow { get { return P(0xFFFFFF00); } }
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
