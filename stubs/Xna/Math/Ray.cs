// Stand-in for the XNA Framework 3.1: Ray (math is real). Intersects gives the distance along the
// ray (in units of Direction's length) to the first hit, 0 when the ray starts inside, or null.
using System;

namespace Microsoft.Xna.Framework
{
    public struct Ray : IEquatable<Ray>
    {
        public Vector3 Position;
        public Vector3 Direction;

        public Ray(Vector3 position, Vector3 direction) { Position = position; Direction = direction; }

        public float? Intersects(BoundingBox box)
        {
            float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
            if (!Slab(Position.X, Direction.X, box.Min.X, box.Max.X, ref tmin, ref tmax)) return null;
            if (!Slab(Position.Y, Direction.Y, box.Min.Y, box.Max.Y, ref tmin, ref tmax)) return null;
            if (!Slab(Position.Z, Direction.Z, box.Min.Z, box.Max.Z, ref tmin, ref tmax)) return null;
            if (tmax < 0f) return null;
            return tmin > 0f ? tmin : 0f;
        }
        public void Intersects(ref BoundingBox box, out float? result) { result = Intersects(box); }

        static bool Slab(float p, float d, float min, float max, ref float tmin, ref float tmax)
        {
            if (Math.Abs(d) < 1e-6f) return p >= min && p <= max;
            float t1 = (min - p) / d, t2 = (max - p) / d;
            if (t1 > t2) { float t = t1; t1 = t2; t2 = t; }
            if (t1 > tmin) tmin = t1;
            if (t2 < tmax) tmax = t2;
            return tmin <= tmax;
        }

        public float? Intersects(BoundingSphere sphere)
        {
            Vector3 diff = sphere.Center - Position;
            float c = diff.LengthSquared() - sphere.Radius * sphere.Radius;
            if (c <= 0f) return 0f;
            float a = Direction.LengthSquared();
            float b = Vector3.Dot(Direction, diff);
            if (b < 0f || a == 0f) return null;
            float disc = b * b - a * c;
            if (disc < 0f) return null;
            return (b - (float)Math.Sqrt(disc)) / a;
        }
        public void Intersects(ref BoundingSphere sphere, out float? result) { result = Intersects(sphere); }

        public float? Intersects(Plane plane)
        {
            float den = Vector3.Dot(plane.Normal, Direction);
            if (Math.Abs(den) < 1e-5f) return null;
            float t = -(plane.DotCoordinate(Position)) / den;
            if (t < 0f)
            {
                if (t < -1e-5f) return null;
                return 0f;
            }
            return t;
        }
        public void Intersects(ref Plane plane, out float? result) { result = Intersects(plane); }
        public float? Intersects(BoundingFrustum frustum) { return frustum.Intersects(this); }

        public static bool operator ==(Ray a, Ray b) { return a.Position == b.Position && a.Direction == b.Direction; }
        public static bool operator !=(Ray a, Ray b) { return !(a == b); }
        public bool Equals(Ray other) { return this == other; }
        public override bool Equals(object obj) { return obj is Ray && this == (Ray)obj; }
        public override int GetHashCode() { return Position.GetHashCode() + Direction.GetHashCode(); }
        public override string ToString() { return "{Position:" + Position + " Direction:" + Direction + "}"; }
    }
}
