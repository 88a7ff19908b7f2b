/*
 * Wraps a JigLibX PhysicsSystem as a screen component. Both constructors turn on freezing, pick
 * the normal solver and a CollisionSystemSAP, and set the iteration counts. They also register the
 * first instance created as the engine's Physics service. Each Update advances the simulation by
 * the frame's elapsed seconds unless UpdatePhysics is cleared.
 */
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using JigLibX.Physics;
using JigLibX.Collision;
namespace SyvaTo
{
    /// <summary>
    /// Physic System class! Manages all physics effects.
    /// </summary>
    public class Physics : Component
    {
        /// <summary>
        /// Physic System object
        /// </summary>
        public PhysicsSystem PhysicsSystem = new PhysicsSystem();

        /// <summary>
        /// Update the physics toggle.
        /// </summary>
        public bool UpdatePhysics = true;
        
        /// <summary>
        /// The name is fixed as PhysicsSystem, so every instance built this way has the same name.
        /// </summary>
        public Physics(GameScreen Parent)
            : base("PhysicsSystem", Parent)
        {
            this.PhysicsSystem.EnableFreezing = true;
            PhysicsSystem.SolverType = PhysicsSystem.Solver.Normal;
            PhysicsSystem.CollisionSystem = new CollisionSystemSAP();
            PhysicsSystem.NumCollisionIterations = 8;
            PhysicsSystem.NumContactIterations = 8;
            PhysicsSystem.NumPenetrationRelaxtionTimesteps = 15;
            // Only the first instance becomes the service; later instances still integrate in
            // their own screens, but the service lookup returns the first one.
            if(!Engine.Services.ContainsService(typeof(Physics)))
            Engine.Services.AddService(typeof(Physics),this);
        }

        public Physics()
            : base()
        {
            this.PhysicsSystem.EnableFreezing = true;
            PhysicsSystem.SolverType = PhysicsSystem.Solver.Normal;
            PhysicsSystem.CollisionSystem = new CollisionSystemSAP();
            PhysicsSystem.NumCollisionIterations = 8;
            PhysicsSystem.NumContactIterations = 8;
            PhysicsSystem.NumPenetrationRelaxtionTimesteps = 15;
            if (!Engine.Services.ContainsService(typeof(Physics)))
                Engine.Services.AddService(typeof(Physics), this);
        }

        /// <summary>
        /// Updates the System.
        /// </summary>
        public override void Update()
        {
            // Elapsed time is passed as float seconds; at 60 frames per second each step is about
            // 0.0167.
            if (UpdatePhysics)
                this.PhysicsSystem.Integrate((float)Engine.GameTime.ElapsedGameTime.TotalSeconds);
        }

        /// <summary>
        /// Disables it.
        /// </summary>
        public override void DisableComponent()
        {
            // This only removes the component from its screen; the Physics service registration is
            // not removed here.
            base.DisableComponent();
        }
    }
}
