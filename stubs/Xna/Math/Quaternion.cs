// Stand-in for the XNA Framework 3.1: Quaternion (math is real, handed to System.Numerics where it does the work).
using NQ = System.Numerics.Quaternion;

namespace Microsoft.Xna.Framework
{
    public struct Quaternion
    {
        public float X;
        public float Y;
        public float Z;
        public float W;

        public Quaternion(float x, float y, float z, float w) { X = x; Y = y; Z = z; W = w; }

        internal NQ N { get { return new NQ(X, Y, Z, W); } }
    }
}
