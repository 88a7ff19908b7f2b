/*
 * Editor camera that trails a focus point, Pos. Each Update builds a rotation from RotationVector,
 * places the eye at a rotated offset from Pos and looks at Pos. It then reads keys that move Pos
 * or turn the camera. W and S move along the yaw heading, A and D move sideways along the rotated
 * X axis, Q and E turn by 5 degrees, and R and F raise or lower Pos by 0.4. The view is built
 * before the keys are read, so a key press shows in the next frame.
 */
using System;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;
using JigLibX.Geometry;
using JigLibX.Math;
using JigLibX.Physics;
using JigLibX.Collision;
using JigLibX;
namespace SyvaTo
{
    /// <summary>
    /// Camera used only in the Level Editor, shouldn't be used for anything else.
    /// </summary>
    public class EditorCamera : Camera
    {
        public Matrix Rotation;
        public Vector3 RotationVector;
        public Vector3 Pos;
        /// <summary>
        /// Update writes only X and Z, so the heading stays flat unless Y is set elsewhere.
        /// </summary>
        public Vector3 ModelDirection;
        
        public Vector3 Velocity;
        public EditorCamera(GameScreen Screen)
            : base(Screen)
        {
            // The near plane is 1 and the far plane is 500; the Position and Target set here are
            // replaced on the first Update.
            Projection = Matrix.CreatePerspectiveFieldOfView(MathHelper.PiOver4, Engine.AspectRatio,
                    1, 500);

            Position = new Vector3(0, 0.5f, 20f);

            Target = new Vector3(0);

        }

        public EditorCamera()
            : base()
        {
            Projection = Matrix.CreatePerspectiveFieldOfView(MathHelper.PiOver4, Engine.AspectRatio,
                       1, 500);

            Position = new Vector3(0, 0.5f, 20f);

            Target = new Vector3(0);
            
        }

        public override void Update()
        {
            Velocity = Vector3.Zero;

            Matrix cameraRotation = Matrix.CreateFromYawPitchRoll(RotationVector.Y, RotationVector.X, RotationVector.Z);

            // For yaw y the heading is (-sin y, 0, -cos y), so yaw 0 points down -Z. After one Q
            // press (5 degrees), X is about -0.087.
            ModelDirection.X = -(float)Math.Sin(RotationVector.Y);
            ModelDirection.Z = -(float)Math.Cos(RotationVector.Y);

            Vector3 move = new Vector3(1, 0, 0);
            move = Vector3.Transform(move, cameraRotation);

            // The offset (0, 0.7, 3) is rotated and then added to Pos, so the eye sits 3 units
            // behind and 0.7 above its focus.
            Position = new Vector3(0, 0.7f, 3f);
            Position = Vector3.Transform(Position, cameraRotation);
            Position += Pos;


            Vector3 cameraUpVector = new Vector3(0, 1, 0);

            cameraUpVector = Vector3.Transform(cameraUpVector, cameraRotation);

            Target = Pos;


            View = Matrix.CreateLookAt(Position, Target, cameraUpVector);
            Projection = Matrix.CreatePerspectiveFieldOfView(MathHelper.PiOver4, Engine.AspectRatio,
                      1, 500);

            if (Engine.Input.IsNewKeyHold(Keys.W))
            {

                // W assigns Velocity rather than adding to it, which gives the same result because
                // Velocity was zeroed above; W and S held together cancel out.
                Velocity = ModelDirection;
            }

            if (Engine.Input.IsNewKeyHold(Keys.S))
            {
                Velocity -= ModelDirection;
            }

            if (Engine.Input.IsNewKeyHold(Keys.Q))
            {
                RotationVector.Y += MathHelper.ToRadians(5);

            }
            if (Engine.Input.IsNewKeyHold(Keys.E))
            {
                RotationVector.Y -= MathHelper.ToRadians(5);
            }

            if (Engine.Input.IsNewKeyHold(Keys.R))
            {
                Pos.Y += 0.4f;

            }
            if (Engine.Input.IsNewKeyHold(Keys.F))
            {
                Pos.Y -= 0.4f;

            }

            if (Engine.Input.IsNewKeyHold(Keys.A))
            {
                Velocity -= move;
            }
            

            if (Engine.Input.IsNewKeyHold(Keys.D))
            {
                Velocity += move;
            }

            // Velocity is added once per call and is not scaled by elapsed time, so the distance
            // moved per second depends on the frame rate.
            Pos += Velocity;
            base.Update();
        }
    }
}
