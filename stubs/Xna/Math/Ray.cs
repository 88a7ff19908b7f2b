// Stand-in for the XNA Framework 3.1: Ray (math is real). Intersects gives the distance along the
// ray (in units of Direction's length) to the first hit, 0 when the ray starts inside, or null.
using System;

namespace Microsoft.Xna.Framework
{
    public struct Ray
    {
        public Vector3 Position;
        public Vector3 Direction;

        public Ray(Vector3 position, Vector3 direction) { Position = position; Direction = direction; }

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
    }
}
