using Microsoft.Xna.Framework;

namespace SyvaTo
{
    /// <summary>
    /// A small box, with no gravity, that flies from a position along a direction at a fixed
    /// speed.
    /// </summary>
    public class ShotActor : PhysicActor
    {
        /// <summary>
        /// Velocity the shot keeps
        /// </summary>
        public Vector3 Velocity;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="Speed">Speed, in units a second</param>
        /// <param name="Position">Start position</param>
        /// <param name="Direction">Direction of flight (any length)</param>
        /// <param name="Orientation">Orientation of the shot</param>
        /// <param name="Parent">Parent</param>
        public ShotActor(float Speed, Vector3 Position, Vector3 Direction, Matrix Orientation, GameScreen Parent)
            : base(new BoxObject("Models\\sbox", new Vector3(0.25f), Position), Parent)
        {
            this.Velocity = Vector3.Normalize(Direction) * Speed;
            this.PhysicsObject.Rotation = Orientation;
            this.PhysicsObject.Body.ApplyGravity = false;
            this.PhysicsObject.Body.Velocity = this.Velocity;
            // Made only by a shot in flight, with no parameterless constructor: not saved.
            this.Serialiable = false;
        }

        /// <summary>
        /// Keeps the shot at its speed and direction.
        /// </summary>
        public override void Update()
        {
            this.PhysicsObject.Body.Velocity = this.Velocity;
            base.Update();
        }
    }
}
