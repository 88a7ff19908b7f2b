// Stand-in for the XNA Framework 3.1: Plane, PlaneIntersectionType, ContainmentType (math is real,
// handed to System.Numerics where it does the work). Points p with Dot(Normal, p) + D = 0 lie on the plane.
using System;
using System.Globalization;
using NP = System.Numerics.Plane;

namespace Microsoft.Xna.Framework
{
    public enum PlaneIntersectionType { Front, Back, Intersecting }

    public enum ContainmentType { Disjoint, Contains, Intersects }

    public struct Plane : IEquatable<Plane>
    {
        public Vector3 Normal;
        public float D;

        public Plane(float a, float b, float c, float d) { Normal = new Vector3(a, b, c); D = d; }
        public Plane(Vector3 normal, float d) { Normal = normal; D = d; }
        public Plane(Vector4 value) { Normal = new Vector3(value.X, value.Y, value.Z); D = value.W; }
        public Plane(Vector3 point1, Vector3 point2, Vector3 point3) { this = F(NP.CreateFromVertices(point1.N, point2.N, point3.N)); }

        internal NP N { get { return new NP(Normal.N, D); } }
        internal static Plane F(NP p) { return new Plane(Vector3.F(p.Normal), p.D); }

        public void Normalize() { this = Normalize(this); }
        public static Plane Normalize(Plane value) { return F(NP.Normalize(value.N)); }
        public static void Normalize(ref Plane value, out Plane result) { result = Normalize(value); }
        public static Plane Transform(Plane plane, Matrix matrix) { return F(NP.Transform(plane.N, matrix.N)); }
        public static Plane Transform(Plane plane, Quaternion rotation) { return F(NP.Transform(plane.N, rotation.N)); }

        public float Dot(Vector4 value) { return Normal.X * value.X + Normal.Y * value.Y + Normal.Z * value.Z + D * value.W; }
        public float DotCoordinate(Vector3 value) { return Vector3.Dot(Normal, value) + D; }
        public void DotCoordinate(ref Vector3 value, out float result) { result = Vector3.Dot(Normal, value) + D; }
        public float DotNormal(Vector3 value) { return Vector3.Dot(Normal, value); }
        public void DotNormal(ref Vector3 value, out float result) { result = Vector3.Dot(Normal, value); }

        public PlaneIntersectionType Intersects(BoundingBox box)
        {
            // the box corners nearest to and farthest along the normal
            Vector3 near = new Vector3(Normal.X >= 0 ? box.Min.X : box.Max.X, Normal.Y >= 0 ? box.Min.Y : box.Max.Y, Normal.Z >= 0 ? box.Min.Z : box.Max.Z);
            Vector3 far = new Vector3(Normal.X >= 0 ? box.Max.X : box.Min.X, Normal.Y >= 0 ? box.Max.Y : box.Min.Y, Normal.Z >= 0 ? box.Max.Z : box.Min.Z);
            if (DotCoordinate(near) > 0f) return PlaneIntersectionType.Front;
            if (DotCoordinate(far) < 0f) return PlaneIntersectionType.Back;
            return PlaneIntersectionType.Intersecting;
        }
        public void Intersects(ref BoundingBox box, out PlaneIntersectionType result) { result = Intersects(box); }
        public PlaneIntersectionType Intersects(BoundingSphere sphere)
        {
            float d = DotCoordinate(sphere.Center);
            if (d > sphere.Radius) return PlaneIntersectionType.Front;
            if (d < -sphere.Radius) return PlaneIntersectionType.Back;
            return PlaneIntersectionType.Intersecting;
        }
        public void Intersects(ref BoundingSphere sphere, out PlaneIntersectionType result) { result = Intersects(sphere); }
        public PlaneIntersectionType Intersects(BoundingFrustum frustum) { return frustum.Intersects(this); }

        public static bool operator ==(Plane a, Plane b) { return a.Normal == b.Normal && a.D == b.D; }
        public static bool operator !=(Plane a, Plane b) { return !(a == b); }
        public bool Equals(Plane other) { return this == other; }
        public override bool Equals(object obj) { return obj is Plane && this == (Plane)obj; }
        public override int GetHashCode() { return Normal.GetHashCode() + D.GetHashCode(); }
        public override string ToString()
        {
            CultureInfo c = CultureInfo.CurrentCulture;
            return string.Format(c, "{{Normal:{0} D:{1}}}", Normal, D.ToString(c));
        }
    }
}
