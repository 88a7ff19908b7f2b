// Stand-in for the XNA Framework 3.1: BoundingBox, an axis-aligned box (math is real).

namespace Microsoft.Xna.Framework
{
    public struct BoundingBox
    {
        public Vector3 Min;
        public Vector3 Max;

        public BoundingBox(Vector3 min, Vector3 max) { Min = min; Max = max; }
    }
}
