// Stand-in for the XNA Framework 3.1: Vector4 (math is real, handed to System.Numerics where it does the work).
using System;
using System.Globalization;
using NV4 = System.Numerics.Vector4;

namespace Microsoft.Xna.Framework
{
    public struct Vector4 : IEquatable<Vector4>
    {
        public float X;
        public float Y;
        public float Z;
        public float W;

        public Vector4(float x, float y, float z, float w) { X = x; Y = y; Z = z; W = w; }
        public Vector4(Vector2 value, float z, float w) { X = value.X; Y = value.Y; Z = z; W = w; }
        public Vector4(Vector3 value, float w) { X = value.X; Y = value.Y; Z = value.Z; W = w; }
        public Vector4(float value) { X = Y = Z = W = value; }

        internal NV4 N { get { return new NV4(X, Y, Z, W); } }
        internal static Vector4 F(NV4 v) { return new Vector4(v.X, v.Y, v.Z, v.W); }

        public static Vector4 Zero { get { return new Vector4(); } }
        public static Vector4 One { get { return new Vector4(1f); } }
        public static Vector4 UnitX { get { return new Vector4(1f, 0f, 0f, 0f); } }
        public static Vector4 UnitY { get { return new Vector4(0f, 1f, 0f, 0f); } }
        public static Vector4 UnitZ { get { return new Vector4(0f, 0f, 1f, 0f); } }
        public static Vector4 UnitW { get { return new Vector4(0f, 0f, 0f, 1f); } }

        public float Length() { return (float)Math.Sqrt(LengthSquared()); }
        public float LengthSquared() { return X * X + Y * Y + Z * Z + W * W; }
        public void Normalize() { this = Normalize(this); }

        public static Vector4 Normalize(Vector4 value) { return value / value.Length(); }
        public static float Dot(Vector4 a, Vector4 b) { return a.X * b.X + a.Y * b.Y + a.Z * b.Z + a.W * b.W; }
        public static float Distance(Vector4 a, Vector4 b) { return (a - b).Length(); }
        public static float DistanceSquared(Vector4 a, Vector4 b) { return (a - b).LengthSquared(); }
        public static Vector4 Min(Vector4 a, Vector4 b) { return F(NV4.Min(a.N, b.N)); }
        public static Vector4 Max(Vector4 a, Vector4 b) { return F(NV4.Max(a.N, b.N)); }
        public static Vector4 Clamp(Vector4 value, Vector4 min, Vector4 max) { return Min(Max(value, min), max); }
        public static Vector4 Lerp(Vector4 a, Vector4 b, float amount) { return a + (b - a) * amount; }
        public static Vector4 Transform(Vector2 position, Matrix matrix) { return F(NV4.Transform(position.N, matrix.N)); }
        public static Vector4 Transform(Vector3 position, Matrix matrix) { return F(NV4.Transform(position.N, matrix.N)); }
        public static Vector4 Transform(Vector4 vector, Matrix matrix) { return F(NV4.Transform(vector.N, matrix.N)); }
        public static void Transform(ref Vector4 vector, ref Matrix matrix, out Vector4 result) { result = Transform(vector, matrix); }
        public static Vector4 Transform(Vector4 value, Quaternion rotation) { return F(NV4.Transform(value.N, rotation.N)); }

        public static Vector4 Add(Vector4 a, Vector4 b) { return a + b; }
        public static Vector4 Subtract(Vector4 a, Vector4 b) { return a - b; }
        public static Vector4 Multiply(Vector4 a, Vector4 b) { return a * b; }
        public static Vector4 Multiply(Vector4 a, float scale) { return a * scale; }
        public static Vector4 Divide(Vector4 a, Vector4 b) { return a / b; }
        public static Vector4 Divide(Vector4 a, float divider) { return a / divider; }
        public static Vector4 Negate(Vector4 value) { return -value; }

        public static Vector4 operator +(Vector4 a, Vector4 b) { return new Vector4(a.X + b.X, a.Y + b.Y, a.Z + b.Z, a.W + b.W); }
        public static Vector4 operator -(Vector4 a, Vector4 b) { return new Vector4(a.X - b.X, a.Y - b.Y, a.Z - b.Z, a.W - b.W); }
        public static Vector4 operator -(Vector4 a) { return new Vector4(-a.X, -a.Y, -a.Z, -a.W); }
        public static Vector4 operator *(Vector4 a, Vector4 b) { return new Vector4(a.X * b.X, a.Y * b.Y, a.Z * b.Z, a.W * b.W); }
        public static Vector4 operator *(Vector4 a, float s) { return new Vector4(a.X * s, a.Y * s, a.Z * s, a.W * s); }
        public static Vector4 operator *(float s, Vector4 a) { return a * s; }
        public static Vector4 operator /(Vector4 a, Vector4 b) { return new Vector4(a.X / b.X, a.Y / b.Y, a.Z / b.Z, a.W / b.W); }
        public static Vector4 operator /(Vector4 a, float d) { return a * (1f / d); }
        public static bool operator ==(Vector4 a, Vector4 b) { return a.X == b.X && a.Y == b.Y && a.Z == b.Z && a.W == b.W; }
        public static bool operator !=(Vector4 a, Vector4 b) { return !(a == b); }

        public bool Equals(Vector4 other) { return this == other; }
        public override bool Equals(object obj) { return obj is Vector4 && this == (Vector4)obj; }
        public override int GetHashCode() { return X.GetHashCode() + Y.GetHashCode() + Z.GetHashCode() + W.GetHashCode(); }
        public override string ToString()
        {
            CultureInfo c = CultureInfo.CurrentCulture;
            return string.Format(c, "{{X:{0} Y:{1} Z:{2} W:{3}}}", X.ToString(c), Y.ToString(c), Z.ToString(c), W.ToString(c));
        }
    }
}
