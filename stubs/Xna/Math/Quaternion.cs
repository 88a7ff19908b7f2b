// Stand-in for the XNA Framework 3.1: Quaternion (math is real, handed to System.Numerics where it does the work).
using System;
using System.Globalization;
using NQ = System.Numerics.Quaternion;

namespace Microsoft.Xna.Framework
{
    public struct Quaternion : IEquatable<Quaternion>
    {
        public float X;
        public float Y;
        public float Z;
        public float W;

        public Quaternion(float x, float y, float z, float w) { X = x; Y = y; Z = z; W = w; }
        public Quaternion(Vector3 vectorPart, float scalarPart) { X = vectorPart.X; Y = vectorPart.Y; Z = vectorPart.Z; W = scalarPart; }

        internal NQ N { get { return new NQ(X, Y, Z, W); } }
        internal static Quaternion F(NQ q) { return new Quaternion(q.X, q.Y, q.Z, q.W); }

        public static Quaternion Identity { get { return new Quaternion(0, 0, 0, 1); } }

        public float Length() { return (float)Math.Sqrt(LengthSquared()); }
        public float LengthSquared() { return X * X + Y * Y + Z * Z + W * W; }
        public void Normalize() { this = Normalize(this); }
        public void Conjugate() { X = -X; Y = -Y; Z = -Z; }

        public static Quaternion Normalize(Quaternion q) { return F(NQ.Normalize(q.N)); }
        public static void Normalize(ref Quaternion q, out Quaternion result) { result = Normalize(q); }
        public static Quaternion Conjugate(Quaternion q) { return new Quaternion(-q.X, -q.Y, -q.Z, q.W); }
        public static Quaternion Inverse(Quaternion q) { return F(NQ.Inverse(q.N)); }
        public static void Inverse(ref Quaternion q, out Quaternion result) { result = Inverse(q); }
        public static float Dot(Quaternion a, Quaternion b) { return a.X * b.X + a.Y * b.Y + a.Z * b.Z + a.W * b.W; }
        public static Quaternion CreateFromAxisAngle(Vector3 axis, float angle) { return F(NQ.CreateFromAxisAngle(axis.N, angle)); }
        public static void CreateFromAxisAngle(ref Vector3 axis, float angle, out Quaternion result) { result = CreateFromAxisAngle(axis, angle); }
        public static Quaternion CreateFromYawPitchRoll(float yaw, float pitch, float roll) { return F(NQ.CreateFromYawPitchRoll(yaw, pitch, roll)); }
        public static Quaternion CreateFromRotationMatrix(Matrix matrix) { return F(NQ.CreateFromRotationMatrix(matrix.N)); }
        public static void CreateFromRotationMatrix(ref Matrix matrix, out Quaternion result) { result = CreateFromRotationMatrix(matrix); }
        public static Quaternion Slerp(Quaternion a, Quaternion b, float amount) { return F(NQ.Slerp(a.N, b.N, amount)); }
        public static void Slerp(ref Quaternion a, ref Quaternion b, float amount, out Quaternion result) { result = Slerp(a, b, amount); }
        public static Quaternion Lerp(Quaternion a, Quaternion b, float amount) { return F(NQ.Lerp(a.N, b.N, amount)); }
        // XNA: the rotation a followed by the rotation b.
        public static Quaternion Concatenate(Quaternion a, Quaternion b) { return F(NQ.Concatenate(a.N, b.N)); }
        public static void Concatenate(ref Quaternion a, ref Quaternion b, out Quaternion result) { result = Concatenate(a, b); }

        public static Quaternion Add(Quaternion a, Quaternion b) { return a + b; }
        public static Quaternion Subtract(Quaternion a, Quaternion b) { return a - b; }
        public static Quaternion Multiply(Quaternion a, Quaternion b) { return a * b; }
        public static void Multiply(ref Quaternion a, ref Quaternion b, out Quaternion result) { result = a * b; }
        public static Quaternion Multiply(Quaternion a, float scale) { return a * scale; }
        public static Quaternion Divide(Quaternion a, Quaternion b) { return a / b; }
        public static Quaternion Negate(Quaternion q) { return -q; }

        public static Quaternion operator +(Quaternion a, Quaternion b) { return F(a.N + b.N); }
        public static Quaternion operator -(Quaternion a, Quaternion b) { return F(a.N - b.N); }
        public static Quaternion operator -(Quaternion a) { return new Quaternion(-a.X, -a.Y, -a.Z, -a.W); }
        public static Quaternion operator *(Quaternion a, Quaternion b) { return F(a.N * b.N); }
        public static Quaternion operator *(Quaternion a, float s) { return new Quaternion(a.X * s, a.Y * s, a.Z * s, a.W * s); }
        public static Quaternion operator /(Quaternion a, Quaternion b) { return F(a.N / b.N); }
        public static bool operator ==(Quaternion a, Quaternion b) { return a.X == b.X && a.Y == b.Y && a.Z == b.Z && a.W == b.W; }
        public static bool operator !=(Quaternion a, Quaternion b) { return !(a == b); }

        public bool Equals(Quaternion other) { return this == other; }
        public override bool Equals(object obj) { return obj is Quaternion && this == (Quaternion)obj; }
        public override int GetHashCode() { return X.GetHashCode() + Y.GetHashCode() + Z.GetHashCode() + W.GetHashCode(); }
        public override string ToString()
        {
            CultureInfo c = CultureInfo.CurrentCulture;
            return string.Format(c, "{{X:{0} Y:{1} Z:{2} W:{3}}}", X.ToString(c), Y.ToString(c), Z.ToString(c), W.ToString(c));
        }
    }
}
