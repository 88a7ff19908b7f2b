// Stand-in for the XNA Framework 3.1: Viewport (in Microsoft.Xna.Framework.Graphics, as in 3.1);
// Unproject is real.
using System;

namespace Microsoft.Xna.Framework.Graphics
{
    public struct Viewport
    {
        public int X { get; set; }
        public int Y { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public float MinDepth { get; set; }
        public float MaxDepth { get; set; }

        public float AspectRatio { get { return Height == 0 || Width == 0 ? 0f : (float)Width / Height; } }

        // Screen (x, y in pixels, z in MinDepth..MaxDepth) back to object space.
        public Vector3 Unproject(Vector3 source, Matrix projection, Matrix view, Matrix world)
        {
            Matrix m = Matrix.Invert(world * view * projection);
            Vector4 p = new Vector4((source.X - X) / Width * 2f - 1f, -((source.Y - Y) / Height * 2f - 1f),
                (source.Z - MinDepth) / (MaxDepth - MinDepth), 1f);
            Vector4 v = Vector4.Transform(p, m);
            if (Math.Abs(v.W - 1f) > float.Epsilon) { v.X /= v.W; v.Y /= v.W; v.Z /= v.W; }
            return new Vector3(v.X, v.Y, v.Z);
        }
    }
}
