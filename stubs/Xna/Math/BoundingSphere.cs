// Stand-in for the XNA Framework 3.1: BoundingSphere (math is real).

namespace Microsoft.Xna.Framework
{
    public struct BoundingSphere
    {
        public Vector3 Center;
        public float Radius;

        public BoundingSphere(Vector3 center, float radius)
        {
            Center = center; Radius = radius;
        }

        public float? Intersects(Ray ray) { return ray.Intersects(this); }
    }
}
