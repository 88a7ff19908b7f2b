// Stand-in for the XNA Framework 3.1: BoundingBox, an axis-aligned box (math is real).
using System;
using System.Collections.Generic;

namespace Microsoft.Xna.Framework
{
    public struct BoundingBox : IEquatable<BoundingBox>
    {
        public const int CornerCount = 8;
        public Vector3 Min;
        public Vector3 Max;

        public BoundingBox(Vector3 min, Vector3 max) { Min = min; Max = max; }

        // Order as XNA: near face (z = Max.Z) top-left, top-right, bottom-right, bottom-left, then far face (z = Min.Z).
        public Vector3[] GetCorners()
        {
            Vector3[] c = new Vector3[8];
            GetCorners(c);
            return c;
        }
        public void GetCorners(Vector3[] corners)
        {
            corners[0] = new Vector3(Min.X, Max.Y, Max.Z);
            corners[1] = new Vector3(Max.X, Max.Y, Max.Z);
            corners[2] = new Vector3(Max.X, Min.Y, Max.Z);
            corners[3] = new Vector3(Min.X, Min.Y, Max.Z);
            corners[4] = new Vector3(Min.X, Max.Y, Min.Z);
            corners[5] = new Vector3(Max.X, Max.Y, Min.Z);
            corners[6] = new Vector3(Max.X, Min.Y, Min.Z);
            corners[7] = new Vector3(Min.X, Min.Y, Min.Z);
        }

        public static BoundingBox CreateMerged(BoundingBox a, BoundingBox b) { return new BoundingBox(Vector3.Min(a.Min, b.Min), Vector3.Max(a.Max, b.Max)); }
        public static void CreateMerged(ref BoundingBox a, ref BoundingBox b, out BoundingBox result) { result = CreateMerged(a, b); }
        public static BoundingBox CreateFromSphere(BoundingSphere sphere)
        {
            Vector3 r = new Vector3(sphere.Radius);
            return new BoundingBox(sphere.Center - r, sphere.Center + r);
        }
        public static void CreateFromSphere(ref BoundingSphere sphere, out BoundingBox result) { result = CreateFromSphere(sphere); }
        public static BoundingBox CreateFromPoints(IEnumerable<Vector3> points)
        {
            if (points == null) throw new ArgumentNullException("points");
            bool any = false;
            Vector3 min = new Vector3(float.MaxValue), max = new Vector3(float.MinValue);
            foreach (Vector3 p in points)
            {
                min = Vector3.Min(min, p); max = Vector3.Max(max, p); any = true;
            }
            if (!any) throw new ArgumentException("No points given.", "points");
            return new BoundingBox(min, max);
        }

        public bool Intersects(BoundingBox box)
        {
            return Max.X >= box.Min.X && Min.X <= box.Max.X && Max.Y >= box.Min.Y && Min.Y <= box.Max.Y && Max.Z >= box.Min.Z && Min.Z <= box.Max.Z;
        }
        public void Intersects(ref BoundingBox box, out bool result) { result = Intersects(box); }
        public bool Intersects(BoundingSphere sphere)
        {
            Vector3 p = Vector3.Clamp(sphere.Center, Min, Max);
            return Vector3.DistanceSquared(p, sphere.Center) <= sphere.Radius * sphere.Radius;
        }
        public void Intersects(ref BoundingSphere sphere, out bool result) { result = Intersects(sphere); }
        public float? Intersects(Ray ray) { return ray.Intersects(this); }
        public void Intersects(ref Ray ray, out float? result) { result = ray.Intersects(this); }
        public PlaneIntersectionType Intersects(Plane plane) { return plane.Intersects(this); }
        public bool Intersects(BoundingFrustum frustum) { return frustum.Intersects(this); }

        public ContainmentType Contains(Vector3 point)
        {
            return point.X >= Min.X && point.X <= Max.X && point.Y >= Min.Y && point.Y <= Max.Y && point.Z >= Min.Z && point.Z <= Max.Z
                ? ContainmentType.Contains : ContainmentType.Disjoint;
        }
        public void Contains(ref Vector3 point, out ContainmentType result) { result = Contains(point); }
        public ContainmentType Contains(BoundingBox box)
        {
            if (!Intersects(box)) return ContainmentType.Disjoint;
            return box.Min.X >= Min.X && box.Max.X <= Max.X && box.Min.Y >= Min.Y && box.Max.Y <= Max.Y && box.Min.Z >= Min.Z && box.Max.Z <= Max.Z
                ? ContainmentType.Contains : ContainmentType.Intersects;
        }
        public void Contains(ref BoundingBox box, out ContainmentType result) { result = Contains(box); }
        public ContainmentType Contains(BoundingSphere sphere)
        {
            if (!Intersects(sphere)) return ContainmentType.Disjoint;
            Vector3 c = sphere.Center; float r = sphere.Radius;
            return c.X - r >= Min.X && c.X + r <= Max.X && c.Y - r >= Min.Y && c.Y + r <= Max.Y && c.Z - r >= Min.Z && c.Z + r <= Max.Z
                ? ContainmentType.Contains : ContainmentType.Intersects;
        }
        public void Contains(ref BoundingSphere sphere, out ContainmentType result) { result = Contains(sphere); }
        public ContainmentType Contains(BoundingFrustum frustum)
        {
            if (!frustum.Intersects(this)) return ContainmentType.Disjoint;
            foreach (Vector3 p in frustum.GetCorners())
                if (Contains(p) == ContainmentType.Disjoint) return ContainmentType.Intersects;
            return ContainmentType.Contains;
        }

        public static bool operator ==(BoundingBox a, BoundingBox b) { return a.Min == b.Min && a.Max == b.Max; }
        public static bool operator !=(BoundingBox a, BoundingBox b) { return !(a == b); }
        public bool Equals(BoundingBox other) { return this == other; }
        public override bool Equals(object obj) { return obj is BoundingBox && this == (BoundingBox)obj; }
        public override int GetHashCode() { return Min.GetHashCode() + Max.GetHashCode(); }
        public override string ToString() { return "{Min:" + Min + " Max:" + Max + "}"; }
    }
}
