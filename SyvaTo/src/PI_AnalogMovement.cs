/*
 * Drives a PhysicActor like a first-person player from the first gamepad. The left stick moves it
 * along its facing and right vectors, the right stick turns and tilts it, and a new right-trigger
 * press fires a shot. Update recomputes the facing vector from the actor's yaw each frame before
 * applying velocity, and Shot reuses that vector as the shot direction.
 */
using System;
using SyvaTo;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace SyvaTo
{
    public class PI_AnalogMovement : Input
    {
        protected PhysicActor Actor;
        /// <summary>
        /// A facing vector of length 10 in the XZ plane, refreshed at the start of each Update.
        /// </summary>
        Vector3 ModelDirection;
        GameScreen Parent;

        public PI_AnalogMovement(PhysicActor Object,GameScreen Parent)
        {
            this.Parent = Parent;
            this.Actor = Object;
        }

        public override void Update()
        {
            // A yaw of 0 gives (0, 0, -10), facing down negative Z; a yaw of a quarter turn gives
            // (-10, 0, 0).
            ModelDirection.X = -(float)Math.Sin(Actor.RotationVector.Y) * 10f;
            ModelDirection.Z = -(float)Math.Cos(Actor.RotationVector.Y) * 10f;

            PlayerIndex index;
            Vector3 rightDir = new Vector3(1, 0, 0);

            // Unit X turned by the actor's rotation gives the actor's right-hand direction.
            rightDir = Vector3.Transform(rightDir, Actor.Rotation);
            


            // Always reads the first gamepad's state, whatever player is controlled.
            // Horizontal velocity is cleared each frame so movement stops as soon as the stick is
            // released.
            Actor.PhysicsObject.Body.Velocity = new Vector3(0, Actor.PhysicsObject.Body.Velocity.Y, 0);
            if (Engine.Input.CurrentGamePadStates[0].ThumbSticks.Left.Y > 0)
            {
                // Forward and back add the facing vector to the kept Y velocity; strafing at 8 is
                // then added on top.
                Actor.PhysicsObject.Body.Velocity += (ModelDirection);
            }
            if (Engine.Input.CurrentGamePadStates[0].ThumbSticks.Left.Y < 0)
            {
                Actor.PhysicsObject.Body.Velocity -= (ModelDirection);
            }
            if (Engine.Input.CurrentGamePadStates[0].ThumbSticks.Left.X > 0)
            {
                
                Actor.PhysicsObject.Body.Velocity += rightDir * 8;
            }
            if (Engine.Input.CurrentGamePadStates[0].ThumbSticks.Left.X < 0)
            {
                Actor.PhysicsObject.Body.Velocity -= rightDir * 8;
            }
            if (Engine.Input.IsAnyNewButtonPress(Buttons.RightTrigger, out index))
            {
                Shot();
            }

            // A full right stick lowers the yaw by 0.1 radian per frame, and full up raises the
            // pitch by about 0.07. The new yaw feeds ModelDirection on the next Update.
            Actor.RotationVector.Y -= Engine.Input.CurrentGamePadStates[0].ThumbSticks.Right.X / 10;
            Actor.RotationVector.X += Engine.Input.CurrentGamePadStates[0].ThumbSticks.Right.Y / 14;

          


        }

        public void Shot()
        {
            Vector3 Direction;
            Camera Cam = Engine.Services.GetService<Camera>();
            Direction = Cam.Position - Cam.Target;
            Direction.Normalize();

            
            // The shot starts at the body's position and travels along the current ModelDirection,
            // carrying the actor's rotation.
            new ShotActor(100f, Actor.PhysicsObject.Position, ModelDirection ,Actor.Rotation,Parent);
        }

    }
}
