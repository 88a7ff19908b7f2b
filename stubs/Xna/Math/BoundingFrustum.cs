// Stand-in for the XNA Framework 3.1: BoundingFrustum (math is real). The six planes come from the
// view * projection matrix with their normals pointing out of the frustum, as in XNA.
using System;

namespace Microsoft.Xna.Framework
{
    public class BoundingFrustum : IEquatable<BoundingFrustum>
    {
        public const int CornerCount = 8;
        Matrix matrix;
        readonly Plane[] planes = new Plane[6]; // near, far, left, right, top, bottom
        readonly Vector3[] corners = new Vector3[8];

        public BoundingFrustum(Matrix value) { Matrix = value; }

        public Matrix Matrix
        {
            get { return matrix; }
            set
            {
                matrix = value;
                Matrix m = value;
                // clip = v * M; column i of M gives clip coordinate i. Inside: -w<=x<=w, -w<=y<=w, 0<=z<=w.
                planes[0] = Make(-m.M13, -m.M23, -m.M33, -m.M43);
                planes[1] = Make(m.M13 - m.M14, m.M23 - m.M24, m.M33 - m.M34, m.M43 - m.M44);
                planes[2] = Make(-m.M14 - m.M11, -m.M24 - m.M21, -m.M34 - m.M31, -m.M44 - m.M41);
                planes[3] = Make(m.M11 - m.M14, m.M21 - m.M24, m.M31 - m.M34, m.M41 - m.M44);
                planes[4] = Make(m.M12 - m.M14, m.M22 - m.M24, m.M32 - m.M34, m.M42 - m.M44);
                planes[5] = Make(-m.M14 - m.M12, -m.M24 - m.M22, -m.M34 - m.M32, -m.M44 - m.M42);
                // corners: near top-left, top-right, bottom-right, bottom-left, then the same on the far plane
                Matrix inv = Matrix.Invert(m);
                float[] xs = { -1, 1, 1, -1 }, ys = { 1, 1, -1, -1 };
                for (int i = 0; i < 8; i++)
                {
                    Vector4 v = Vector4.Transform(new Vector4(xs[i % 4], ys[i % 4], i < 4 ? 0f : 1f, 1f), inv);
                    corners[i] = new Vector3(v.X / v.W, v.Y / v.W, v.Z / v.W);
                }
            }
        }

        static Plane Make(float a, float b, float c, float d)
        {
            float l = (float)Math.Sqrt(a * a + b * b + c * c);
            return new Plane(a / l, b / l, c / l, d / l);
        }

        public Plane Near { get { return planes[0]; } }
        public Plane Far { get { return planes[1]; } }
        public Plane Left { get { return planes[2]; } }
        public Plane Right { get { return planes[3]; } }
        public Plane Top { get { return planes[4]; } }
        public Plane Bottom { get { return planes[5]; } }

        public Vector3[] GetCorners() { return (Vector3[])corners.Clone(); }
        public void GetCorners(Vector3[] result) { corners.CopyTo(result, 0); }

        public ContainmentType Contains(Vector3 point)
        {
            foreach (Plane p in planes)
                if (p.DotCoordinate(point) > 1e-5f) return ContainmentType.Disjoint;
            return ContainmentType.Contains;
        }
        public void Contains(ref Vector3 point, out ContainmentType result) { result = Contains(point); }
        public ContainmentType Contains(BoundingBox box)
        {
            bool cut = false;
            foreach (Plane p in planes)
            {
                PlaneIntersectionType t = p.Intersects(box);
                if (t == PlaneIntersectionType.Front) return ContainmentType.Disjoint;
                if (t == PlaneIntersectionType.Intersecting) cut = true;
            }
            return cut ? ContainmentType.Intersects : ContainmentType.Contains;
        }
        public void Contains(ref BoundingBox box, out ContainmentType result) { result = Contains(box); }
        public ContainmentType Contains(BoundingSphere sphere)
        {
            bool cut = false;
            foreach (Plane p in planes)
            {
                float d = p.DotCoordinate(sphere.Center);
                if (d > sphere.Radius) return ContainmentType.Disjoint;
                if (d > -sphere.Radius) cut = true;
            }
            return cut ? ContainmentType.Intersects : ContainmentType.Contains;
        }
        public void Contains(ref BoundingSphere sphere, out ContainmentType result) { result = Contains(sphere); }

        public bool Intersects(BoundingBox box) { return Contains(box) != ContainmentType.Disjoint; }
        public void Intersects(ref BoundingBox box, out bool result) { result = Intersects(box); }
        public bool Intersects(BoundingSphere sphere) { return Contains(sphere) != ContainmentType.Disjoint; }
        public void Intersects(ref BoundingSphere sphere, out bool result) { result = Intersects(sphere); }
        public PlaneIntersectionType Intersects(Plane plane)
        {
            PlaneIntersectionType first = Side(plane, corners[0]);
            for (int i = 1; i < 8; i++)
                if (Side(plane, corners[i]) != first) return PlaneIntersectionType.Intersecting;
            return first;
        }
        static PlaneIntersectionType Side(Plane plane, Vector3 p)
        {
            float d = plane.DotCoordinate(p);
            return d > 0f ? PlaneIntersectionType.Front : d < 0f ? PlaneIntersectionType.Back : PlaneIntersectionType.Intersecting;
        }
        public float? Intersects(Ray ray)
        {
            float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
            foreach (Plane p in planes)
            {
                float den = Vector3.Dot(p.Normal, ray.Direction);
                float dist = p.DotCoordinate(ray.Position);
                if (Math.Abs(den) < 1e-12f)
                {
                    if (dist > 0f) return null;
                    continue;
                }
                float t = -dist / den;
                if (den < 0f) tmin = Math.Max(tmin, t); else tmax = Math.Min(tmax, t);
                if (tmin > tmax) return null;
            }
            if (tmax < 0f) return null;
            return Math.Max(tmin, 0f);
        }
        public void Intersects(ref Ray ray, out float? result) { result = Intersects(ray); }

        public static bool operator ==(BoundingFrustum a, BoundingFrustum b) { return Equals(a, b); }
        public static bool operator !=(BoundingFrustum a, BoundingFrustum b) { return !Equals(a, b); }
        public bool Equals(BoundingFrustum other) { return (object)other != null && matrix == other.matrix; }
        public override bool Equals(object obj) { return Equals(obj as BoundingFrustum); }
        public override int GetHashCode() { return matrix.GetHashCode(); }
        public override string ToString() { return "{Near:" + Near + " Far:" + Far + " Left:" + Left + " Right:" + Right + " Top:" + Top + " Bottom:" + Bottom + "}"; }
    }
}
