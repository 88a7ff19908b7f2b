/*
 * Turns a player's left stick or D-pad into sideways movement of an AvatarPlayer along the X axis.
 * The constructor takes the player's index and physics body and registers itself as the player's
 * Input, so AvatarPlayer.Update calls this Update each frame. That Update faces the avatar left or
 * right, picks its animation and nudges the body's X velocity toward a limit of 5 either way.
 */
using System;
using SyvaTo;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;

namespace SyvaTo
{
    public class Input_MultiplayerGame : Input
    {

        protected PhysicsObject PhysicsObject;
        AvatarPlayer Avatar;
        protected PlayerIndex Index;

        /// <summary>
        /// Reads the vector as angles in radians: Y is yaw, X is pitch and Z is roll.
        /// </summary>
        public Matrix Vector3toMatrix(Vector3 value)
        {
            return Matrix.CreateFromYawPitchRoll(value.Y, value.X, value.Z);
        }

        /// <summary>
        /// While this is false, Update handles no input and leaves velocity and animation as they
        /// are.
        /// </summary>
        public bool UpdateR = true;
        public Input_MultiplayerGame(AvatarPlayer Parent)
        {
            Avatar = Parent;
            Index = Parent.Index;
            PhysicsObject = Parent.PhysicsObject;
            Parent.Input = this;

        }

        public override void Update()
        {

            PlayerIndex index;
            if (UpdateR)
            {

                // Left is tested first, so holding both directions moves left. Each frame adds 1
                // toward the limit: from -4.5 the speed becomes -5.5, and the next frame sets it
                // to -5. Y and Z velocity stay untouched throughout.
                if (Engine.Input.IsButtonHold(Buttons.LeftThumbstickLeft, Index, out index) || Engine.Input.IsButtonHold(Buttons.DPadLeft, Index, out index))
                {
                    Avatar.Avatar.Rotation = new Vector3(0, MathHelper.ToRadians(90), 0);
                    Avatar.Avatar.Play(AvatarAnimation.Running);
                    if (PhysicsObject.Body.Velocity.X > -5)
                    {
                        PhysicsObject.Body.Velocity -= new Vector3(1, 0f, 0f);
                    }
                    else
                        PhysicsObject.Body.Velocity = new Vector3(-5f, PhysicsObject.Body.Velocity.Y, PhysicsObject.Body.Velocity.Z);
                }
                else
                {


                    if (Engine.Input.IsButtonHold(Buttons.LeftThumbstickRight, Index, out index) || Engine.Input.IsButtonHold(Buttons.DPadRight, Index, out index))
                    {

                        Avatar.Avatar.Rotation = new Vector3(0, MathHelper.ToRadians(270), 0);
                        Avatar.Avatar.Play(AvatarAnimation.Running);
                        if (PhysicsObject.Body.Velocity.X < 5)
                        {
                            PhysicsObject.Body.Velocity += new Vector3(1, 0f, 0f);
                        }
                        else
                            PhysicsObject.Body.Velocity = new Vector3(5f, PhysicsObject.Body.Velocity.Y, PhysicsObject.Body.Velocity.Z);
                    }

                    else
                    {
                        // The idle animation plays when neither direction is held, and running
                        // plays while moving.
                        Avatar.Avatar.Play(AvatarAnimation.Idle);
                    }
                }
            }
        }
    }
}
