// Replacement for JigLibX (physics for XNA) on Jitter2: the physics system and bodies the games
// call. Each enabled Body is a Jitter2 RigidBody in its PhysicsSystem's World.
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Jitter2;
using Jitter2.Dynamics;
using Jitter2.LinearMath;
using JigLibX.Collision;
using JigLibX.Geometry;
using JigLibX.Math;

namespace JigLibX.Physics
{
    public class PhysicsSystem
    {
        public enum Solver { Normal }

        /// <summary>The system made last; EnableBody puts bodies into it.</summary>
        public static PhysicsSystem CurrentPhysicsSystem;

        internal readonly World World = new World();
        internal readonly List<Body> Bodies = new List<Body>();
        CollisionSystem collisionSystem;
        int numCollisionIterations, numContactIterations;

        public Solver SolverType;
        public int NumPenetrationRelaxtionTimesteps;

        public PhysicsSystem()
        {
            World.NarrowPhaseFilter = new SkinFilter(World.NarrowPhaseFilter);
            CurrentPhysicsSystem = this;
        }

        public CollisionSystem CollisionSystem
        {
            get { return collisionSystem; }
            set { collisionSystem = value; value.Physics = this; }
        }

        /// <summary>Lets bodies at rest sleep.</summary>
        public bool EnableFreezing
        {
            get { return World.AllowDeactivation; }
            set { World.AllowDeactivation = value; }
        }

        /// <summary>Solver iterations of each step.</summary>
        public int NumCollisionIterations
        {
            get { return numCollisionIterations; }
            set { numCollisionIterations = value; World.SolverIterations = (value, World.SolverIterations.Item2); }
        }

        /// <summary>Relaxation iterations of each step.</summary>
        public int NumContactIterations
        {
            get { return numContactIterations; }
            set { numContactIterations = value; World.SolverIterations = (World.SolverIterations.Item1, value); }
        }

        /// <summary>Steps the world by dt seconds, then lists each skin's contacts.</summary>
        public void Integrate(float dt)
        {
            World.Step(dt, false);
            foreach (Body body in Bodies)
                body.UpdateCollisions();
        }
    }

    public class Body
    {
        RigidBody rb;
        PhysicsSystem system;
        CollisionSkin skin;
        Vector3 position, velocity;
        Matrix orientation = Matrix.Identity;
        float mass = 1;
        Matrix bodyInertia = Matrix.Identity;
        bool inertiaSet, immovable, applyGravity = true;

        public CollisionSkin CollisionSkin
        {
            get { return skin; }
            set { skin = value; BuildShapes(); }
        }

        public Vector3 Position
        {
            get { return rb == null ? position : J.X(rb.Position); }
            set { position = value; if (rb != null) rb.Position = J.V(value); }
        }

        public Matrix Orientation
        {
            get { return rb == null ? orientation : J.X(rb.Orientation); }
            set { orientation = value; if (rb != null) rb.Orientation = J.Q(value); }
        }

        public Vector3 Velocity
        {
            get { return rb == null ? velocity : J.X(rb.Velocity); }
            set { velocity = value; if (rb != null && !immovable) rb.Velocity = J.V(value); }
        }

        /// <summary>A body out of the simulation keeps no spin: EnableBody starts it at rest.</summary>
        public Vector3 AngularVelocity
        {
            get { return rb == null ? Vector3.Zero : J.X(rb.AngularVelocity); }
            set { if (rb != null && !immovable) rb.AngularVelocity = J.V(value); }
        }

        public float Mass
        {
            get { return mass; }
            set { mass = value; ApplyMass(); }
        }

        /// <summary>Inertia tensor about the centre of mass, in the body's frame.</summary>
        public Matrix BodyInertia
        {
            get { return bodyInertia; }
            set { bodyInertia = value; inertiaSet = true; ApplyMass(); }
        }

        /// <summary>An immovable body is static: it never moves but others collide with it.</summary>
        public bool Immovable
        {
            get { return immovable; }
            set
            {
                immovable = value;
                if (rb == null) return;
                rb.MotionType = value ? MotionType.Static : MotionType.Dynamic;
                ApplyMass();
            }
        }

        public bool ApplyGravity
        {
            get { return applyGravity; }
            set { applyGravity = value; if (rb != null) rb.AffectedByGravity = value; }
        }

        /// <summary>False while the body is out of the simulation or asleep.</summary>
        public bool IsActive { get { return rb != null && rb.IsActive; } }

        /// <summary>Wakes the body at the next step.</summary>
        public void SetActive()
        {
            if (rb != null && !immovable) rb.SetActivationState(true);
        }

        public void MoveTo(Vector3 pos, Matrix orient)
        {
            Position = pos;
            Orientation = orient;
        }

        public void EnableBody()
        {
            EnableBody(PhysicsSystem.CurrentPhysicsSystem);
        }

        internal void EnableBody(PhysicsSystem physics)
        {
            if (rb != null) return;
            system = system ?? physics;
            if (system == null) return;
            rb = system.World.CreateRigidBody();
            rb.Position = J.V(position);
            rb.Orientation = J.Q(orientation);
            rb.MotionType = immovable ? MotionType.Static : MotionType.Dynamic;
            rb.AffectedByGravity = applyGravity;
            if (!immovable) rb.Velocity = J.V(velocity);
            system.Bodies.Add(this);
            BuildShapes();
        }

        /// <summary>Takes the body out of the simulation; it keeps place and velocity for EnableBody.</summary>
        public void DisableBody()
        {
            if (rb == null) return;
            position = Position;
            orientation = Orientation;
            velocity = Velocity;
            system.World.Remove(rb);
            system.Bodies.Remove(this);
            rb = null;
            if (skin != null) skin.Collisions.Clear();
        }

        /// <summary>Gives the Jitter2 body the shapes of the skin's primitives.</summary>
        internal void BuildShapes()
        {
            if (rb == null) return;
            rb.ClearShapes(MassInertiaUpdateMode.Preserve);
            rb.Tag = skin;
            if (skin != null)
            {
                skin.Holder = this;
                foreach (Primitive p in skin.Primitives)
                    rb.AddShapes(p.CreateShapes(), MassInertiaUpdateMode.Preserve);
                // Jitter2 takes the larger value of the two bodies; squared, two equal materials
                // bounce with the product of their elasticities.
                float e = Microsoft.Xna.Framework.MathHelper.Clamp(skin.Material.Elasticity, 0, 1);
                rb.Restitution = e * e;
                rb.Friction = skin.Material.DynamicRoughness;
            }
            ApplyMass();
        }

        /// <summary>
        /// Mass and inertia as set, or, without a set inertia, the shapes' inertia scaled to the
        /// mass.
        /// </summary>
        void ApplyMass()
        {
            if (rb == null || immovable || mass <= 0) return;
            if (!inertiaSet)
            {
                rb.SetMassInertia(mass);
                return;
            }
            JSymmetricMatrix inertia = new JSymmetricMatrix(bodyInertia.M11, bodyInertia.M12, bodyInertia.M13,
                bodyInertia.M22, bodyInertia.M23, bodyInertia.M33);
            if (inertia.Determinant() > 0) rb.SetMassInertia(inertia, mass, false);
        }

        /// <summary>Lists, once per other skin, the skins this body's skin touches now.</summary>
        internal void UpdateCollisions()
        {
            if (skin == null) return;
            skin.Collisions.Clear();
            foreach (Arbiter arbiter in rb.Contacts)
            {
                if (arbiter.Handle.Data.UsageMask == 0) continue;
                CollisionSkin other = (arbiter.Body1 == rb ? arbiter.Body2 : arbiter.Body1).Tag as CollisionSkin;
                if (!skin.Collisions.Exists(c => c.Other == other))
                    skin.Collisions.Add(new CollisionInfo(other));
            }
        }
    }
}
