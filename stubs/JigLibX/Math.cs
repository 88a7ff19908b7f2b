// Replacement for JigLibX (physics for XNA) on Jitter2: the JigLibX.Math types the games call,
// plus the conversions between XNA and Jitter2 math used by the other files.
using Microsoft.Xna.Framework;
using Jitter2.LinearMath;

namespace JigLibX.Math
{
    /// <summary>Position and orientation (a rotation matrix) of a primitive.</summary>
    public struct Transform
    {
        public Vector3 Position;
        public Matrix Orientation;

        public Transform(Vector3 position, Matrix orientation)
        {
            Position = position;
            Orientation = orientation;
        }
    }

    /// <summary>XNA row-vector matrices are the transpose of Jitter2's column-vector ones.</summary>
    internal static class J
    {
        public static JVector V(Vector3 v) { return new JVector(v.X, v.Y, v.Z); }
        public static Vector3 X(JVector v) { return new Vector3(v.X, v.Y, v.Z); }

        public static JMatrix M(Matrix m)
        {
            return new JMatrix(m.M11, m.M21, m.M31, m.M12, m.M22, m.M32, m.M13, m.M23, m.M33);
        }

        public static Matrix X(JMatrix m)
        {
            return new Matrix(m.M11, m.M21, m.M31, 0, m.M12, m.M22, m.M32, 0, m.M13, m.M23, m.M33, 0, 0, 0, 0, 1);
        }

        public static JQuaternion Q(Matrix m) { return JQuaternion.Normalize(JQuaternion.CreateFromMatrix(M(m))); }
        public static Matrix X(JQuaternion q) { return X(JMatrix.CreateFromQuaternion(q)); }
    }
}
