// Replacement for JigLibX (physics for XNA) on Jitter2: the JigLibX.Geometry primitives the games
// call. Each primitive hands Jitter2 the shapes it stands for, in its skin's local frame.
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Jitter2.Collision.Shapes;
using Jitter2.LinearMath;
using JigLibX.Math;
using JMesh = Jitter2.Collision.Shapes.TriangleMesh;

namespace JigLibX.Geometry
{
    public abstract class Primitive
    {
        public Transform Transform = new Transform(Vector3.Zero, Matrix.Identity);

        internal Primitive Moved(Transform t)
        {
            Primitive p = (Primitive)MemberwiseClone();
            p.Transform = new Transform(Vector3.Transform(Transform.Position, t.Orientation) + t.Position,
                Transform.Orientation * t.Orientation);
            return p;
        }

        internal Vector3 ToParent(Vector3 local)
        {
            return Vector3.Transform(local, Transform.Orientation) + Transform.Position;
        }

        internal abstract float GetVolume();
        /// <summary>Inertia of a solid of the given mass about its centre, in the parent frame.</summary>
        internal abstract Matrix Inertia(float mass);
        internal abstract Vector3 Centre { get; }
        internal abstract IEnumerable<RigidBodyShape> CreateShapes();
        /// <summary>Corners of the local box that holds the primitive.</summary>
        internal abstract Vector3 BoxMin { get; }
        internal abstract Vector3 BoxMax { get; }
    }

    /// <summary>A box whose corner sits at Position and whose sides run along Orientation.</summary>
    public class Box : Primitive
    {
        Vector3 sideLengths;

        public Box(Vector3 pos, Matrix orient, Vector3 sideLengths)
        {
            Transform = new Transform(pos, orient);
            this.sideLengths = sideLengths;
        }

        public Vector3 SideLengths { get { return sideLengths; } }

        internal override Vector3 Centre { get { return ToParent(0.5f * sideLengths); } }
        internal override float GetVolume() { return sideLengths.X * sideLengths.Y * sideLengths.Z; }

        internal override Matrix Inertia(float mass)
        {
            Vector3 s = sideLengths * sideLengths * (mass / 12f);
            Matrix o = Transform.Orientation;
            return Matrix.Transpose(o) * Matrix.CreateScale(s.Y + s.Z, s.X + s.Z, s.X + s.Y) * o;
        }
        internal override Vector3 BoxMin { get { return Vector3.Zero; } }
        internal override Vector3 BoxMax { get { return sideLengths; } }

        internal override IEnumerable<RigidBodyShape> CreateShapes()
        {
            yield return new TransformedShape(new BoxShape(J.V(sideLengths)), J.V(Centre), J.M(Transform.Orientation));
        }
    }

    public struct TriangleVertexIndices
    {
        internal int I0, I1, I2;

        public TriangleVertexIndices(int i0, int i1, int i2)
        {
            I0 = i0; I1 = i1; I2 = i2;
        }
    }

    /// <summary>Static triangle geometry; each triangle becomes a Jitter2 TriangleShape.</summary>
    public class TriangleMesh : Primitive
    {
        Vector3[] vertices = new Vector3[0];
        int[] indices = new int[0];
        Vector3 min, max;

        /// <summary>The cell arguments tuned JigLibX's octree; Jitter2 keeps its own tree.</summary>
        public void CreateMesh(List<Vector3> vertices, List<TriangleVertexIndices> triangleVertexIndices,
            int maxTrianglesPerCell, float minCellSize)
        {
            this.vertices = vertices.ToArray();
            indices = new int[triangleVertexIndices.Count * 3];
            for (int i = 0; i < triangleVertexIndices.Count; i++)
            {
                indices[i * 3] = triangleVertexIndices[i].I0;
                indices[i * 3 + 1] = triangleVertexIndices[i].I1;
                indices[i * 3 + 2] = triangleVertexIndices[i].I2;
            }
            min = new Vector3(float.MaxValue);
            max = new Vector3(float.MinValue);
            foreach (Vector3 v in vertices)
            {
                min = Vector3.Min(min, v);
                max = Vector3.Max(max, v);
            }
        }

        internal override float GetVolume() { return 0; }
        internal override Matrix Inertia(float mass) { return new Matrix(); }
        internal override Vector3 Centre { get { return ToParent(0.5f * (min + max)); } }
        internal override Vector3 BoxMin { get { return min; } }
        internal override Vector3 BoxMax { get { return max; } }

        internal override IEnumerable<RigidBodyShape> CreateShapes()
        {
            if (indices.Length == 0) return new RigidBodyShape[0];
            JVector[] v = new JVector[vertices.Length];
            for (int i = 0; i < v.Length; i++) v[i] = J.V(ToParent(vertices[i]));
            return TriangleShape.CreateAllShapes(new JMesh(v, indices, true));
        }
    }

    public struct PrimitiveProperties
    {
        public enum MassDistributionEnum { Solid }
        public enum MassTypeEnum { Density }

        internal float MassOrDensity;

        /// <summary>
        /// The mass distribution and mass type arguments are ignored here. In JigLibX they are
        /// stored, and they decide whether MassOrDensity is a total mass or a density, and whether
        /// the solid or only its shell counts. This stub always treats the value as the density of
        /// a solid.
        /// </summary>
        public PrimitiveProperties(MassDistributionEnum massDistribution, MassTypeEnum massType, float massOrDensity)
        {
            MassOrDensity = massOrDensity;
        }
    }

    public static class BoundingBoxHelper
    {
        /// <summary>Grows box to hold the primitive (its transform taken as world).</summary>
        public static void AddPrimitive(Primitive prim, ref BoundingBox box)
        {
            Vector3 a = prim.BoxMin, b = prim.BoxMax;
            for (int i = 0; i < 8; i++)
            {
                Vector3 c = prim.ToParent(new Vector3((i & 1) == 0 ? a.X : b.X, (i & 2) == 0 ? a.Y : b.Y, (i & 4) == 0 ? a.Z : b.Z));
                box.Min = Vector3.Min(box.Min, c);
                box.Max = Vector3.Max(box.Max, c);
            }
        }
    }
}
