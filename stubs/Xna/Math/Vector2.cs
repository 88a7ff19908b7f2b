// Stand-in for the XNA Framework 3.1: Vector2 (math is real, handed to System.Numerics where it does the work).
using System;
using System.Globalization;
using NV2 = System.Numerics.Vector2;

namespace Microsoft.Xna.Framework
{
    public struct Vector2 : IEquatable<Vector2>
    {
        public float X;
        public float Y;

        public Vector2(float x, float y) { X = x; Y = y; }
        public Vector2(float value) { X = Y = value; }

        internal NV2 N { get { return new NV2(X, Y); } }
        internal static Vector2 F(NV2 v) { return new Vector2(v.X, v.Y); }

        public static Vector2 Zero { get { return new Vector2(); } }
        public static Vector2 One { get { return new Vector2(1f); } }
        public static Vector2 UnitX { get { return new Vector2(1f, 0f); } }
        public static Vector2 UnitY { get { return new Vector2(0f, 1f); } }

        public float Length() { return (float)Math.Sqrt(X * X + Y * Y); }
        public float LengthSquared() { return X * X + Y * Y; }
        public void Normalize() { this = Normalize(this); }

        public static Vector2 Normalize(Vector2 value) { float l = value.Length(); return new Vector2(value.X / l, value.Y / l); }
        public static void Normalize(ref Vector2 value, out Vector2 result) { result = Normalize(value); }
        public static float Dot(Vector2 a, Vector2 b) { return a.X * b.X + a.Y * b.Y; }
        public static void Dot(ref Vector2 a, ref Vector2 b, out float result) { result = a.X * b.X + a.Y * b.Y; }
        public static float Distance(Vector2 a, Vector2 b) { return (a - b).Length(); }
        public static void Distance(ref Vector2 a, ref Vector2 b, out float result) { result = (a - b).Length(); }
        public static float DistanceSquared(Vector2 a, Vector2 b) { return (a - b).LengthSquared(); }
        public static void DistanceSquared(ref Vector2 a, ref Vector2 b, out float result) { result = (a - b).LengthSquared(); }
        public static Vector2 Min(Vector2 a, Vector2 b) { return new Vector2(Math.Min(a.X, b.X), Math.Min(a.Y, b.Y)); }
        public static Vector2 Max(Vector2 a, Vector2 b) { return new Vector2(Math.Max(a.X, b.X), Math.Max(a.Y, b.Y)); }
        public static Vector2 Clamp(Vector2 value, Vector2 min, Vector2 max)
        {
            return new Vector2(MathHelper.Clamp(value.X, min.X, max.X), MathHelper.Clamp(value.Y, min.Y, max.Y));
        }
        public static Vector2 Lerp(Vector2 a, Vector2 b, float amount) { return a + (b - a) * amount; }
        public static void Lerp(ref Vector2 a, ref Vector2 b, float amount, out Vector2 result) { result = a + (b - a) * amount; }
        public static Vector2 SmoothStep(Vector2 a, Vector2 b, float amount)
        {
            return new Vector2(MathHelper.SmoothStep(a.X, b.X, amount), MathHelper.SmoothStep(a.Y, b.Y, amount));
        }
        public static Vector2 Reflect(Vector2 vector, Vector2 normal) { return vector - 2f * Dot(vector, normal) * normal; }
        public static Vector2 Transform(Vector2 position, Matrix matrix) { return F(NV2.Transform(position.N, matrix.N)); }
        public static void Transform(ref Vector2 position, ref Matrix matrix, out Vector2 result) { result = Transform(position, matrix); }
        public static Vector2 Transform(Vector2 value, Quaternion rotation) { return F(NV2.Transform(value.N, rotation.N)); }
        public static Vector2 TransformNormal(Vector2 normal, Matrix matrix) { return F(NV2.TransformNormal(normal.N, matrix.N)); }
        public static void TransformNormal(ref Vector2 normal, ref Matrix matrix, out Vector2 result) { result = TransformNormal(normal, matrix); }

        public static Vector2 Add(Vector2 a, Vector2 b) { return a + b; }
        public static Vector2 Subtract(Vector2 a, Vector2 b) { return a - b; }
        public static Vector2 Multiply(Vector2 a, Vector2 b) { return a * b; }
        public static Vector2 Multiply(Vector2 a, float scale) { return a * scale; }
        public static Vector2 Divide(Vector2 a, Vector2 b) { return a / b; }
        public static Vector2 Divide(Vector2 a, float divider) { return a / divider; }
        public static Vector2 Negate(Vector2 value) { return -value; }

        public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.X + b.X, a.Y + b.Y); }
        public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.X - b.X, a.Y - b.Y); }
        public static Vector2 operator -(Vector2 a) { return new Vector2(-a.X, -a.Y); }
        public static Vector2 operator *(Vector2 a, Vector2 b) { return new Vector2(a.X * b.X, a.Y * b.Y); }
        public static Vector2 operator *(Vector2 a, float s) { return new Vector2(a.X * s, a.Y * s); }
        public static Vector2 operator *(float s, Vector2 a) { return new Vector2(a.X * s, a.Y * s); }
        public static Vector2 operator /(Vector2 a, Vector2 b) { return new Vector2(a.X / b.X, a.Y / b.Y); }
        public static Vector2 operator /(Vector2 a, float d) { float f = 1f / d; return new Vector2(a.X * f, a.Y * f); }
        public static bool operator ==(Vector2 a, Vector2 b) { return a.X == b.X && a.Y == b.Y; }
        public static bool operator !=(Vector2 a, Vector2 b) { return !(a == b); }

        public bool Equals(Vector2 other) { return this == other; }
        public override bool Equals(object obj) { return obj is Vector2 && this == (Vector2)obj; }
        public override int GetHashCode() { return X.GetHashCode() + Y.GetHashCode(); }
        public override string ToString()
        {
            CultureInfo c = CultureInfo.CurrentCulture;
            return string.Format(c, "{{X:{0} Y:{1}}}", X.ToString(c), Y.ToString(c));
        }
    }
}
