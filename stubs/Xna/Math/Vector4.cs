// Stand-in for the XNA Framework 3.1: Vector4 (math is real, handed to System.Numerics where it does the work).
using NV4 = System.Numerics.Vector4;

namespace Microsoft.Xna.Framework
{
    public struct Vector4
    {
        public float X;
        public float Y;
        public float Z;
        public float W;

        public Vector4(float x, float y, float z, float w) { X = x; Y = y; Z = z; W = w; }

        internal NV4 N { get { return new NV4(X, Y, Z, W); } }
        internal static Vector4 F(NV4 v) { return new Vector4(v.X, v.Y, v.Z, v.W); }

        public static Vector4 Transform(Vector4 vector, Matrix matrix) { return F(NV4.Transform(vector.N, matrix.N)); }
    }
}
