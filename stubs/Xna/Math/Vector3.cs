// Stand-in for the XNA Framework 3.1: Vector3 (math is real, handed to System.Numerics where it does the work).
using System;
using System.Collections.Generic;
using System.Globalization;
using NV3 = System.Numerics.Vector3;

namespace Microsoft.Xna.Framework
{
    public struct Vector3 : IEquatable<Vector3>
    {
        public float X;
        public float Y;
        public float Z;

        public Vector3(float x, float y, float z) { X = x; Y = y; Z = z; }
        public Vector3(float value) { X = Y = Z = value; }
        public Vector3(Vector2 value, float z) { X = value.X; Y = value.Y; Z = z; }

        internal NV3 N { get { return new NV3(X, Y, Z); } }
        internal static Vector3 F(NV3 v) { return new Vector3(v.X, v.Y, v.Z); }

        public static Vector3 Zero { get { return new Vector3(); } }
        public static Vector3 One { get { return new Vector3(1f); } }
        public static Vector3 UnitX { get { return new Vector3(1f, 0f, 0f); } }
        public static Vector3 UnitY { get { return new Vector3(0f, 1f, 0f); } }
        public static Vector3 UnitZ { get { return new Vector3(0f, 0f, 1f); } }
        public static Vector3 Up { get { return new Vector3(0f, 1f, 0f); } }
        public static Vector3 Down { get { return new Vector3(0f, -1f, 0f); } }
        public static Vector3 Right { get { return new Vector3(1f, 0f, 0f); } }
        public static Vector3 Left { get { return new Vector3(-1f, 0f, 0f); } }
        public static Vector3 Forward { get { return new Vector3(0f, 0f, -1f); } }
        public static Vector3 Backward { get { return new Vector3(0f, 0f, 1f); } }

        public float Length() { return (float)Math.Sqrt(X * X + Y * Y + Z * Z); }
        public float LengthSquared() { return X * X + Y * Y + Z * Z; }
        public void Normalize() { this = Normalize(this); }

        public static Vector3 Normalize(Vector3 value) { float l = value.Length(); return new Vector3(value.X / l, value.Y / l, value.Z / l); }
        public static void Normalize(ref Vector3 value, out Vector3 result) { result = Normalize(value); }
        public static float Dot(Vector3 a, Vector3 b) { return a.X * b.X + a.Y * b.Y + a.Z * b.Z; }
        public static void Dot(ref Vector3 a, ref Vector3 b, out float result) { result = a.X * b.X + a.Y * b.Y + a.Z * b.Z; }
        public static Vector3 Cross(Vector3 a, Vector3 b) { return new Vector3(a.Y * b.Z - a.Z * b.Y, a.Z * b.X - a.X * b.Z, a.X * b.Y - a.Y * b.X); }
        public static void Cross(ref Vector3 a, ref Vector3 b, out Vector3 result) { result = Cross(a, b); }
        public static float Distance(Vector3 a, Vector3 b) { return (a - b).Length(); }
        public static void Distance(ref Vector3 a, ref Vector3 b, out float result) { result = (a - b).Length(); }
        public static float DistanceSquared(Vector3 a, Vector3 b) { return (a - b).LengthSquared(); }
        public static void DistanceSquared(ref Vector3 a, ref Vector3 b, out float result) { result = (a - b).LengthSquared(); }
        public static Vector3 Min(Vector3 a, Vector3 b) { return new Vector3(Math.Min(a.X, b.X), Math.Min(a.Y, b.Y), Math.Min(a.Z, b.Z)); }
        public static void Min(ref Vector3 a, ref Vector3 b, out Vector3 result) { result = Min(a, b); }
        public static Vector3 Max(Vector3 a, Vector3 b) { return new Vector3(Math.Max(a.X, b.X), Math.Max(a.Y, b.Y), Math.Max(a.Z, b.Z)); }
        public static void Max(ref Vector3 a, ref Vector3 b, out Vector3 result) { result = Max(a, b); }
        public static Vector3 Clamp(Vector3 value, Vector3 min, Vector3 max)
        {
            return new Vector3(MathHelper.Clamp(value.X, min.X, max.X), MathHelper.Clamp(value.Y, min.Y, max.Y), MathHelper.Clamp(value.Z, min.Z, max.Z));
        }
        public static void Clamp(ref Vector3 value, ref Vector3 min, ref Vector3 max, out Vector3 result) { result = Clamp(value, min, max); }
        public static Vector3 Lerp(Vector3 a, Vector3 b, float amount) { return a + (b - a) * amount; }
        public static void Lerp(ref Vector3 a, ref Vector3 b, float amount, out Vector3 result) { result = a + (b - a) * amount; }
        public static Vector3 SmoothStep(Vector3 a, Vector3 b, float amount)
        {
            return new Vector3(MathHelper.SmoothStep(a.X, b.X, amount), MathHelper.SmoothStep(a.Y, b.Y, amount), MathHelper.SmoothStep(a.Z, b.Z, amount));
        }
        public static Vector3 Barycentric(Vector3 v1, Vector3 v2, Vector3 v3, float amount1, float amount2)
        {
            return v1 + (v2 - v1) * amount1 + (v3 - v1) * amount2;
        }
        public static Vector3 CatmullRom(Vector3 v1, Vector3 v2, Vector3 v3, Vector3 v4, float amount)
        {
            return new Vector3(MathHelper.CatmullRom(v1.X, v2.X, v3.X, v4.X, amount), MathHelper.CatmullRom(v1.Y, v2.Y, v3.Y, v4.Y, amount),
                MathHelper.CatmullRom(v1.Z, v2.Z, v3.Z, v4.Z, amount));
        }
        public static Vector3 Hermite(Vector3 v1, Vector3 t1, Vector3 v2, Vector3 t2, float amount)
        {
            return new Vector3(MathHelper.Hermite(v1.X, t1.X, v2.X, t2.X, amount), MathHelper.Hermite(v1.Y, t1.Y, v2.Y, t2.Y, amount),
                MathHelper.Hermite(v1.Z, t1.Z, v2.Z, t2.Z, amount));
        }
        public static Vector3 Reflect(Vector3 vector, Vector3 normal) { return vector - 2f * Dot(vector, normal) * normal; }
        public static void Reflect(ref Vector3 vector, ref Vector3 normal, out Vector3 result) { result = Reflect(vector, normal); }

        public static Vector3 Transform(Vector3 position, Matrix matrix) { return F(NV3.Transform(position.N, matrix.N)); }
        public static void Transform(ref Vector3 position, ref Matrix matrix, out Vector3 result) { result = Transform(position, matrix); }
        public static Vector3 Transform(Vector3 value, Quaternion rotation) { return F(NV3.Transform(value.N, rotation.N)); }
        public static void Transform(ref Vector3 value, ref Quaternion rotation, out Vector3 result) { result = Transform(value, rotation); }
        public static void Transform(Vector3[] source, ref Matrix matrix, Vector3[] destination)
        {
            for (int i = 0; i < source.Length; i++) destination[i] = Transform(source[i], matrix);
        }
        public static void Transform(Vector3[] source, ref Quaternion rotation, Vector3[] destination)
        {
            for (int i = 0; i < source.Length; i++) destination[i] = Transform(source[i], rotation);
        }
        public static Vector3 TransformNormal(Vector3 normal, Matrix matrix) { return F(NV3.TransformNormal(normal.N, matrix.N)); }
        public static void TransformNormal(ref Vector3 normal, ref Matrix matrix, out Vector3 result) { result = TransformNormal(normal, matrix); }
        public static void TransformNormal(Vector3[] source, ref Matrix matrix, Vector3[] destination)
        {
            for (int i = 0; i < source.Length; i++) destination[i] = TransformNormal(source[i], matrix);
        }

        public static Vector3 Add(Vector3 a, Vector3 b) { return a + b; }
        public static void Add(ref Vector3 a, ref Vector3 b, out Vector3 result) { result = a + b; }
        public static Vector3 Subtract(Vector3 a, Vector3 b) { return a - b; }
        public static void Subtract(ref Vector3 a, ref Vector3 b, out Vector3 result) { result = a - b; }
        public static Vector3 Multiply(Vector3 a, Vector3 b) { return a * b; }
        public static void Multiply(ref Vector3 a, ref Vector3 b, out Vector3 result) { result = a * b; }
        public static Vector3 Multiply(Vector3 a, float scale) { return a * scale; }
        public static void Multiply(ref Vector3 a, float scale, out Vector3 result) { result = a * scale; }
        public static Vector3 Divide(Vector3 a, Vector3 b) { return a / b; }
        public static void Divide(ref Vector3 a, ref Vector3 b, out Vector3 result) { result = a / b; }
        public static Vector3 Divide(Vector3 a, float divider) { return a / divider; }
        public static void Divide(ref Vector3 a, float divider, out Vector3 result) { result = a / divider; }
        public static Vector3 Negate(Vector3 value) { return -value; }
        public static void Negate(ref Vector3 value, out Vector3 result) { result = -value; }

        public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.X + b.X, a.Y + b.Y, a.Z + b.Z); }
        public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.X - b.X, a.Y - b.Y, a.Z - b.Z); }
        public static Vector3 operator -(Vector3 a) { return new Vector3(-a.X, -a.Y, -a.Z); }
        public static Vector3 operator *(Vector3 a, Vector3 b) { return new Vector3(a.X * b.X, a.Y * b.Y, a.Z * b.Z); }
        public static Vector3 operator *(Vector3 a, float s) { return new Vector3(a.X * s, a.Y * s, a.Z * s); }
        public static Vector3 operator *(float s, Vector3 a) { return new Vector3(a.X * s, a.Y * s, a.Z * s); }
        public static Vector3 operator /(Vector3 a, Vector3 b) { return new Vector3(a.X / b.X, a.Y / b.Y, a.Z / b.Z); }
        public static Vector3 operator /(Vector3 a, float d) { float f = 1f / d; return new Vector3(a.X * f, a.Y * f, a.Z * f); }
        public static bool operator ==(Vector3 a, Vector3 b) { return a.X == b.X && a.Y == b.Y && a.Z == b.Z; }
        public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }

        public bool Equals(Vector3 other) { return this == other; }
        public override bool Equals(object obj) { return obj is Vector3 && this == (Vector3)obj; }
        public override int GetHashCode() { return X.GetHashCode() + Y.GetHashCode() + Z.GetHashCode(); }
        public override string ToString()
        {
            CultureInfo c = CultureInfo.CurrentCulture;
            return string.Format(c, "{{X:{0} Y:{1} Z:{2}}}", X.ToString(c), Y.ToString(c), Z.ToString(c));
        }
    }
}
