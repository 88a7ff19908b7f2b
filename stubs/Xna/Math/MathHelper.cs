// Stand-in for the XNA Framework 3.1: MathHelper (math is real).
using System;

namespace Microsoft.Xna.Framework
{
    public static class MathHelper
    {
        public const float Pi = (float)Math.PI;
        public const float PiOver4 = (float)(Math.PI / 4);

        public static float ToRadians(float degrees) { return degrees * (Pi / 180f); }
        public static float ToDegrees(float radians) { return radians * (180f / Pi); }
        /// <summary>
        /// When min is greater than max this returns max, while XNA's MathHelper.Clamp checks min
        /// last and returns min.
        /// </summary>
        public static float Clamp(float value, float min, float max) { return value > max ? max : (value < min ? min : value); }
    }
}
