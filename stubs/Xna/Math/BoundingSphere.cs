// Stand-in for the XNA Framework 3.1: BoundingSphere (math is real).
using System;
using System.Collections.Generic;

namespace Microsoft.Xna.Framework
{
    public struct BoundingSphere : IEquatable<BoundingSphere>
    {
        public Vector3 Center;
        public float Radius;

        public BoundingSphere(Vector3 center, float radius)
        {
            Center = center; Radius = radius;
        }

        public static BoundingSphere CreateFromBoundingBox(BoundingBox box)
        {
            Vector3 c = (box.Min + box.Max) * 0.5f;
            return new BoundingSphere(c, Vector3.Distance(c, box.Max));
        }
        public static void CreateFromBoundingBox(ref BoundingBox box, out BoundingSphere result) { result = CreateFromBoundingBox(box); }
        // The middle of the points' box, and the farthest point from it.
        public static BoundingSphere CreateFromPoints(IEnumerable<Vector3> points)
        {
            BoundingBox box = BoundingBox.CreateFromPoints(points);
            Vector3 c = (box.Min + box.Max) * 0.5f;
            float r = 0f;
            foreach (Vector3 p in points) r = Math.Max(r, Vector3.DistanceSquared(c, p));
            return new BoundingSphere(c, (float)Math.Sqrt(r));
        }
        public static BoundingSphere CreateFromFrustum(BoundingFrustum frustum) { return CreateFromPoints(frustum.GetCorners()); }
        public static BoundingSphere CreateMerged(BoundingSphere a, BoundingSphere b)
        {
            Vector3 d = b.Center - a.Center;
            float dist = d.Length();
            if (dist + b.Radius <= a.Radius) return a;
            if (dist + a.Radius <= b.Radius) return b;
            float r = (dist + a.Radius + b.Radius) * 0.5f;
            return new BoundingSphere(a.Center + d * ((r - a.Radius) / dist), r);
        }
        public static void CreateMerged(ref BoundingSphere a, ref BoundingSphere b, out BoundingSphere result) { result = CreateMerged(a, b); }

        // The center is transformed; the radius grows by the largest scale of the matrix's axes.
        public BoundingSphere Transform(Matrix matrix)
        {
            float sx = matrix.M11 * matrix.M11 + matrix.M12 * matrix.M12 + matrix.M13 * matrix.M13;
            float sy = matrix.M21 * matrix.M21 + matrix.M22 * matrix.M22 + matrix.M23 * matrix.M23;
            float sz = matrix.M31 * matrix.M31 + matrix.M32 * matrix.M32 + matrix.M33 * matrix.M33;
            BoundingSphere result;
            result.Center = Vector3.Transform(Center, matrix);
            result.Radius = Radius * (float)Math.Sqrt(Math.Max(sx, Math.Max(sy, sz)));
            return result;
        }
        public void Transform(ref Matrix matrix, out BoundingSphere result) { result = Transform(matrix); }

        public bool Intersects(BoundingSphere sphere)
        {
            float r = Radius + sphere.Radius;
            return Vector3.DistanceSquared(Center, sphere.Center) <= r * r;
        }
        public void Intersects(ref BoundingSphere sphere, out bool result) { result = Intersects(sphere); }
        public bool Intersects(BoundingBox box) { return box.Intersects(this); }
        public void Intersects(ref BoundingBox box, out bool result) { result = box.Intersects(this); }
        public float? Intersects(Ray ray) { return ray.Intersects(this); }
        public void Intersects(ref Ray ray, out float? result) { result = ray.Intersects(this); }
        public PlaneIntersectionType Intersects(Plane plane) { return plane.Intersects(this); }
        public bool Intersects(BoundingFrustum frustum) { return frustum.Intersects(this); }

        public ContainmentType Contains(Vector3 point)
        {
            return Vector3.DistanceSquared(point, Center) <= Radius * Radius ? ContainmentType.Contains : ContainmentType.Disjoint;
        }
        public void Contains(ref Vector3 point, out ContainmentType result) { result = Contains(point); }
        public ContainmentType Contains(BoundingSphere sphere)
        {
            float dist = Vector3.Distance(Center, sphere.Center);
            if (dist > Radius + sphere.Radius) return ContainmentType.Disjoint;
            return dist + sphere.Radius <= Radius ? ContainmentType.Contains : ContainmentType.Intersects;
        }
        public void Contains(ref BoundingSphere sphere, out ContainmentType result) { result = Contains(sphere); }
        public ContainmentType Contains(BoundingBox box)
        {
            if (!box.Intersects(this)) return ContainmentType.Disjoint;
            foreach (Vector3 p in box.GetCorners())
                if (Contains(p) == ContainmentType.Disjoint) return ContainmentType.Intersects;
            return ContainmentType.Contains;
        }
        public void Contains(ref BoundingBox box, out ContainmentType result) { result = Contains(box); }
        public ContainmentType Contains(BoundingFrustum frustum)
        {
            if (!frustum.Intersects(this)) return ContainmentType.Disjoint;
            foreach (Vector3 p in frustum.GetCorners())
                if (Contains(p) == ContainmentType.Disjoint) return ContainmentType.Intersects;
            return ContainmentType.Contains;
        }

        public static bool operator ==(BoundingSphere a, BoundingSphere b) { return a.Center == b.Center && a.Radius == b.Radius; }
        public static bool operator !=(BoundingSphere a, BoundingSphere b) { return !(a == b); }
        public bool Equals(BoundingSphere other) { return this == other; }
        public override bool Equals(object obj) { return obj is BoundingSphere && this == (BoundingSphere)obj; }
        public override int GetHashCode() { return Center.GetHashCode() + Radius.GetHashCode(); }
        public override string ToString() { return "{Center:" + Center + " Radius:" + Radius + "}"; }
    }
}
