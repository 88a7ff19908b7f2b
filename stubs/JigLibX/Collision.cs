// Replacement for JigLibX (physics for XNA) on Jitter2: collision skins, collision systems and
// materials as the games call them. Contacts are found by Jitter2; a skin's callbackFn can veto them.
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Jitter2.Collision;
using Jitter2.Collision.Shapes;
using Jitter2.LinearMath;
using JigLibX.Geometry;
using JigLibX.Math;
using JigLibX.Physics;

namespace JigLibX.Collision
{
    /// <summary>Asked about each touching pair every step; false lets the two pass through.</summary>
    public delegate bool CollisionCallbackFn(CollisionSkin skin0, CollisionSkin skin1);

    /// <summary>One entry of CollisionSkin.Collisions: this skin touches another one.</summary>
    public class CollisionInfo
    {
        internal CollisionSkin Other;

        internal CollisionInfo(CollisionSkin other) { Other = other; }
    }

    public struct MaterialProperties
    {
        internal float Elasticity, DynamicRoughness;

        public MaterialProperties(float elasticity, float staticRoughness, float dynamicRoughness)
        {
            Elasticity = elasticity;
            DynamicRoughness = dynamicRoughness;
        }
    }

    /// <summary>
    /// The primitives of one body, in the body's frame. A skin made without a body is static
    /// geometry once it is added to a collision system.
    /// </summary>
    public class CollisionSkin
    {
        internal readonly Body Owner;
        /// <summary>The body whose Jitter2 body carries this skin's shapes.</summary>
        internal Body Holder;
        internal readonly List<Primitive> Primitives = new List<Primitive>();
        internal MaterialProperties Material = new MaterialProperties(0.5f, 0.5f, 0.5f);

        public CollisionCallbackFn callbackFn;

        public List<CollisionInfo> Collisions = new List<CollisionInfo>();

        public CollisionSkin(Body owner)
        {
            Owner = owner;
        }

        public int NumPrimitives { get { return Primitives.Count; } }

        public void AddPrimitive(Primitive prim, int materialID, MaterialProperties matProps)
        {
            Primitives.Add(prim);
            Material = matProps;
            Changed();
        }

        public void RemoveAllPrimitives()
        {
            Primitives.Clear();
            Changed();
        }

        public Primitive GetPrimitiveLocal(int prim) { return Primitives[prim]; }

        /// <summary>The primitive placed in the world by the owner's current position.</summary>
        public Primitive GetPrimitiveOldWorld(int prim)
        {
            if (Owner == null) return Primitives[prim].Moved(new Transform(Vector3.Zero, Matrix.Identity));
            return Primitives[prim].Moved(new Transform(Owner.Position, Owner.Orientation));
        }

        public BoundingBox WorldBoundingBox
        {
            get
            {
                BoundingBox box = new BoundingBox(new Vector3(float.MaxValue), new Vector3(float.MinValue));
                for (int i = 0; i < Primitives.Count; i++)
                    BoundingBoxHelper.AddPrimitive(GetPrimitiveOldWorld(i), ref box);
                return box;
            }
        }

        /// <summary>Moves every primitive by t (rotation first, then translation).</summary>
        public void ApplyLocalTransform(Transform t)
        {
            for (int i = 0; i < Primitives.Count; i++)
                Primitives[i] = Primitives[i].Moved(t);
            Changed();
        }

        /// <summary>
        /// Solid primitives of the given density: mass is density times volume, centreOfMass is in
        /// the skin's frame, inertiaTensor is about the skin origin and inertiaTensorCoM about the
        /// centre of mass.
        /// </summary>
        public void GetMassProperties(PrimitiveProperties primitiveProperties, out float mass,
            out Vector3 centreOfMass, out Matrix inertiaTensor, out Matrix inertiaTensorCoM)
        {
            mass = 0;
            centreOfMass = Vector3.Zero;
            foreach (Primitive p in Primitives)
            {
                float m = primitiveProperties.MassOrDensity * p.GetVolume();
                mass += m;
                centreOfMass += m * p.Centre;
            }
            if (mass > 0) centreOfMass /= mass;

            inertiaTensor = new Matrix();
            inertiaTensorCoM = new Matrix();
            foreach (Primitive p in Primitives)
            {
                float m = primitiveProperties.MassOrDensity * p.GetVolume();
                Matrix it = p.Inertia(m);
                inertiaTensor += it + Shift(m, p.Centre);
                inertiaTensorCoM += it + Shift(m, p.Centre - centreOfMass);
            }
            inertiaTensor.M44 = 1;
            inertiaTensorCoM.M44 = 1;
        }

        /// <summary>Parallel-axis term for a mass m whose centre lies at d.</summary>
        static Matrix Shift(float m, Vector3 d)
        {
            return m * new Matrix(d.Y * d.Y + d.Z * d.Z, -d.X * d.Y, -d.X * d.Z, 0,
                -d.X * d.Y, d.X * d.X + d.Z * d.Z, -d.Y * d.Z, 0,
                -d.X * d.Z, -d.Y * d.Z, d.X * d.X + d.Y * d.Y, 0, 0, 0, 0, 0);
        }

        void Changed()
        {
            if (Holder != null) Holder.BuildShapes();
        }
    }

    public class CollisionSystem
    {
        internal PhysicsSystem Physics;
        /// <summary>Bodies that carry the static skins added here.</summary>
        readonly Dictionary<CollisionSkin, Body> statics = new Dictionary<CollisionSkin, Body>();

        public bool UseSweepTests;

        /// <summary>Skins of bodies join with Body.EnableBody; a skin without a body becomes static.</summary>
        public void AddCollisionSkin(CollisionSkin skin)
        {
            if (skin.Owner != null || statics.ContainsKey(skin)) return;
            Body body = new Body();
            body.Immovable = true;
            body.CollisionSkin = skin;
            statics[skin] = body;
            body.EnableBody(Physics);
        }

        public void RemoveCollisionSkin(CollisionSkin skin)
        {
            Body body;
            if (!statics.TryGetValue(skin, out body)) return;
            statics.Remove(skin);
            body.DisableBody();
        }
    }

    /// <summary>Sweep-and-prune in JigLibX; Jitter2's dynamic tree does the broad phase.</summary>
    public class CollisionSystemSAP : CollisionSystem
    {
    }

    /// <summary>Grid in JigLibX; the cell layout is not needed by Jitter2's dynamic tree.</summary>
    public class CollisionSystemGrid : CollisionSystem
    {
        public CollisionSystemGrid(int nx, int ny, int nz, float dx, float dy, float dz)
        {
        }
    }

    /// <summary>Puts each touching pair of skins to their callbackFn, then to Jitter2's own filter.</summary>
    internal class SkinFilter : INarrowPhaseFilter
    {
        readonly INarrowPhaseFilter inner;

        public SkinFilter(INarrowPhaseFilter inner) { this.inner = inner; }

        public bool Filter(RigidBodyShape shapeA, RigidBodyShape shapeB, ref JVector pointA, ref JVector pointB,
            ref JVector normal, ref float penetration)
        {
            CollisionSkin a = shapeA.RigidBody.Tag as CollisionSkin, b = shapeB.RigidBody.Tag as CollisionSkin;
            if (a != null && a.callbackFn != null && !a.callbackFn(a, b)) return false;
            if (b != null && b.callbackFn != null && !b.callbackFn(b, a)) return false;
            return inner == null || inner.Filter(shapeA, shapeB, ref pointA, ref pointB, ref normal, ref penetration);
        }
    }
}
