/*
 * Input drivers that steer an actor. The abstract base has an empty Update and Draw.
 * Input_NormalGame reads player one's left stick or D-pad on each Update. It turns the avatar,
 * plays Running or Idle, and pushes the body's X velocity by 1 per call, up to a limit of 5 either
 * way. Its constructor takes the player's PhysicsObject and installs the driver as the player's
 * Input.
 */
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
namespace SyvaTo
{
    /// <summary>
    /// Base Input class for all input processors.
    /// </summary>
    public abstract class Input
    {
        public Input()
        {

        }

        /// <summary>
        /// Updates the input
        /// </summary>
        public virtual void Update()
        {

        }

        /// <summary>
        /// Draws the input
        /// </summary>
        public virtual void Draw()
        {

        }
    }

    /// <summary>
    /// Input for a normal game (gamepad)
    /// </summary>
    public class Input_NormalGame : Input
    {
        private AvatarPlayer Avatar;
        protected PhysicsObject PhysicsObject;
        
        /// <summary>
        /// Clearing UpdateR skips all stick handling, including the switch to Idle.
        /// </summary>
        public bool UpdateR = true;

        /// <summary>
        /// Maps X to pitch, Y to yaw and Z to roll, the same order PhysicActor uses for its
        /// RotationVector.
        /// </summary>
        public Matrix Vector3toMatrix(Vector3 value){
            return Matrix.CreateFromYawPitchRoll(value.Y, value.X, value.Z);
        }
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="Parent">Parent</param>
        public Input_NormalGame(AvatarPlayer Parent)
        {
            this.Avatar = Parent;
            // The physics object is read once here; if the player's PhysicsObject is replaced
            // later, this driver keeps pushing the body it read here.
            this.PhysicsObject = Parent.PhysicsObject;
            Parent.Input = this;
        }

        /// <summary>
        ///  Updates this Input driver
        /// </summary>
        public override void Update()
        {
            PlayerIndex x;
            if (UpdateR)
            {
                // Left is checked first, so when left and right are both held only the left branch
                // runs.
                if (Engine.Input.IsAnyNewButtonHold(Buttons.LeftThumbstickLeft, PlayerIndex.One, out x) || Engine.Input.IsAnyNewButtonHold(Buttons.DPadLeft, PlayerIndex.One, out x))
                {
                    // A yaw of 90 degrees faces the avatar left; the right branch uses 270
                    // degrees.
                    this.Avatar.Avatar.Rotation = new Vector3(0, MathHelper.ToRadians(90), 0);
                    this.Avatar.Avatar.Play(AvatarAnimation.Running);
                    // For example, at an X velocity of -4.5 the push gives -5.5 for this frame,
                    // and the next call sets it to -5 while keeping Y and Z.
                    if (this.PhysicsObject.Body.Velocity.X > -5)
                    {
                        this.PhysicsObject.Body.Velocity -= new Vector3(1,0,0);
                    }
                    else
                    {
                        this.PhysicsObject.Body.Velocity = new Vector3(-5, this.PhysicsObject.Body.Velocity.Y, this.PhysicsObject.Body.Velocity.Z);
                    }

                }
                else
                {
                    if (Engine.Input.IsAnyNewButtonHold(Buttons.LeftThumbstickRight, PlayerIndex.One, out x) || Engine.Input.IsAnyNewButtonHold(Buttons.DPadRight, PlayerIndex.One, out x))
                    {
                        this.Avatar.Avatar.Rotation = new Vector3(0, MathHelper.ToRadians(270), 0f);
                        this.Avatar.Avatar.Play(AvatarAnimation.Running);
                        if (this.PhysicsObject.Body.Velocity.X < 5)
                        {
                            this.PhysicsObject.Body.Velocity += new Vector3(1, 0, 0);

                        }
                        else
                        {
                            this.PhysicsObject.Body.Velocity = new Vector3(5, this.PhysicsObject.Body.Velocity.Y, this.PhysicsObject.Body.Velocity.Z);
                        }
                    }
                    else
                    {

                        // The Idle animation plays when neither direction is held, and Running
                        // plays while moving.
                        this.Avatar.Avatar.Play(AvatarAnimation.Idle);
                    }

                }

            }


        }
    }
}
