using System;
using System.Collections.Generic;
using System.Linq;
using SyvaTo;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;

namespace SyvaTo
{
    public class ThreeDimensionalCursor : Component
    {
        /// <summary>
        /// Only objects added to List can be selected, and each needs a Model, World and
        /// AbsolutTransforms for the hit test.
        /// </summary>
        public PhysicsObject SelectedObject;

        public List<PhysicsObject> List = new List<PhysicsObject>();
        /// <summary>
        /// These hold the current and previous mouse states; Update shifts the current state into
        /// the previous one before reading the new state.
        /// </summary>
        private MouseState MouseState = Mouse.GetState();
        private MouseState LastMouseState = Mouse.GetState();
        private Camera Camera;

        /// <summary>
        /// Selects which of the three key mappings in Update applies; Move stays in use until it is
        /// changed from outside.
        /// </summary>
        public TransformationMode Mode = TransformationMode.Move;
        /// <summary>
        /// Rot accumulates angles in radians since the current selection was made, and RotStart
        /// holds the object's rotation at that moment.
        /// </summary>
        Vector3 Rot = new Vector3();
        Matrix RotStart = Matrix.Identity;

        

        public ThreeDimensionalCursor(GameScreen S)
            : base(GenerateRandomName(), S)
        {
            // Registering under its own type lets other code fetch this cursor from
            // Engine.Services.
            Engine.Services.AddService(typeof(ThreeDimensionalCursor),this);
        }

        /// <summary>
        /// This parameterless form allows creation through Activator.CreateInstance, as in
        /// Serializer.Load.
        /// </summary>
        public ThreeDimensionalCursor()
        {
            Engine.Services.AddService(typeof(ThreeDimensionalCursor),this);
        }

        public override void Update()
        {
            LastMouseState = MouseState;
            MouseState = Mouse.GetState();
            Camera = Engine.Services.GetService<Camera>();
            
            if (MouseState.LeftButton == ButtonState.Pressed)
            {
                // The ray is cast from the pointer moved 80 pixels left and 70 pixels up. Every
                // object in List is tested without stopping at a hit, so when several are hit, the
                // last one in List order ends up selected.
                Ray Ray = RayTo(MouseState.X - 80, MouseState.Y - 70);
                for (int i = 0; i < List.Count; i++)
                {
                    if (RayIntersectsModel(Ray, List[i].Model, List[i].World, List[i].AbsolutTransforms))
                    {
                        // Restores the old selection to full opacity and marks the new one at
                        // half; rotation restarts from zero for each new selection, on top of the
                        // rotation the object has.
                        if (SelectedObject != List[i])
                        {
                            if(SelectedObject!=null)
                            SelectedObject.Alpha = 1f;
                            SelectedObject = List[i];
                            SelectedObject.Alpha = 0.5f;
                            Rot = Vector3.Zero;
                            RotStart = SelectedObject.Rotation;
                        }

                    }
                }
            }
            if (SelectedObject != null)
            {
                switch (Mode)
                {
                    default:
                        break;
                    case TransformationMode.Move:
                        if (Engine.Input.IsNewKeyHold(Keys.L))
                        {
                            SelectedObject.Position += new Vector3(0.2f, 0, 0);
                        }
                         if (Engine.Input.IsNewKeyHold(Keys.J))
                        {
                            SelectedObject.Position -= new Vector3(0.2f, 0, 0);
                        }
                        if (Engine.Input.IsNewKeyHold(Keys.U))
                        {
                            SelectedObject.Position += new Vector3(0, 0, 0.2f);
                        }
                         if (Engine.Input.IsNewKeyHold(Keys.O))
                        {
                            SelectedObject.Position -= new Vector3(0, 0, 0.2f);
                        }
                             if (Engine.Input.IsNewKeyHold(Keys.I))
                        {
                            SelectedObject.Position += new Vector3(0,0.2f, 0);
                        }
                         if (Engine.Input.IsNewKeyHold(Keys.K))
                        {
                            SelectedObject.Position -= new Vector3(0 , 0.2f, 0);
                        }
                        break;
                    case TransformationMode.Rotate:


                        // Rota is built before this frame's keys change Rot, so a press shows up
                        // on the next Update. With Rot.Y at 0 and L pressed, Rota is the identity
                        // now and a 5 degree yaw the frame after.
                        Matrix Rota = Matrix.CreateFromYawPitchRoll(Rot.Y, Rot.X, Rot.Z);
                        if (Engine.Input.IsNewKeyHold(Keys.L))
                        {
                            Rot.Y += (MathHelper.ToRadians(5));
                        }
                         if (Engine.Input.IsNewKeyHold(Keys.J))
                        {
                            Rot.Y -= (MathHelper.ToRadians(5));
                        }
                        if (Engine.Input.IsNewKeyHold(Keys.U))
                        {
                            Rot.X += (MathHelper.ToRadians(5));
                        }
                         if (Engine.Input.IsNewKeyHold(Keys.O))
                        {
                            Rot.X -= (MathHelper.ToRadians(5));
                        }
                             if (Engine.Input.IsNewKeyHold(Keys.I))
                        {
                            Rot.Z += (MathHelper.ToRadians(5));
                        }
                         if (Engine.Input.IsNewKeyHold(Keys.K))
                        {
                            Rot.Z -= (MathHelper.ToRadians(5));
                        }
                        // Rotation is the object's rotation at selection turned by the
                        // accumulated angles.
                        SelectedObject.Rotation = RotStart * Rota;
                        break;
                    case TransformationMode.Scale:
                        // Uses the same key mapping as Move but changes Scale by 0.2. No lower
                        // bound is applied, so a component can reach zero or less.
                        if (Engine.Input.IsNewKeyHold(Keys.L))
                        {
                            SelectedObject.Scale += new Vector3(0.2f, 0, 0);
                        }
                         if (Engine.Input.IsNewKeyHold(Keys.J))
                        {
                            SelectedObject.Scale -= new Vector3(0.2f, 0, 0);
                        }
                        if (Engine.Input.IsNewKeyHold(Keys.U))
                        {
                            SelectedObject.Scale += new Vector3(0, 0, 0.2f);
                        }
                         if (Engine.Input.IsNewKeyHold(Keys.O))
                        {
                            SelectedObject.Scale -= new Vector3(0, 0, 0.2f);
                        }
                             if (Engine.Input.IsNewKeyHold(Keys.I))
                        {
                            SelectedObject.Scale += new Vector3(0,0.2f, 0);
                        }
                         if (Engine.Input.IsNewKeyHold(Keys.K))
                        {
                            SelectedObject.Scale -= new Vector3(0 , 0.2f, 0);
                        }
                        break;
                }
            }
            base.Update();
        }

        public override void Draw()
        {
            
            base.Draw();
        }


        /// <summary>
        /// Unprojects the screen point at depths 0 and 1 with an identity world matrix, which gives
        /// world points on the near and far planes. It returns a ray from the near point along
        /// their normalized difference.
        /// </summary>
        Ray RayTo(int x, int y)
        {
            Vector3 near = new Vector3(x, y, 0f);
            Vector3 far = new Vector3(x, y, 1f);

            Camera Camera = Engine.Services.GetService<Camera>();
            Matrix Matrix = Matrix.Identity;
            Vector3 step1 = Engine.GraphicsDevice.Viewport.Unproject(near, Camera.Projection, Camera.View, Matrix);
            Vector3 step2 = Engine.GraphicsDevice.Viewport.Unproject(far, Camera.Projection, Camera.View, Matrix);
            Vector3 dir = step2 - step1;
           
            dir.Normalize();
            return new Ray(step1, dir);
        }


        /// <summary>
        /// Uses the same unprojection as RayTo, but returns the unnormalized near-to-far vector
        /// divided by 25.
        /// </summary>
        Vector3 RayToVector(int x, int y)
        {
            Vector3 near = new Vector3(x, y, 0f);
            Vector3 far = new Vector3(x, y, 1f);

            Camera Camera = Engine.Services.GetService<Camera>();
            Matrix Matrix = Matrix.Identity;
            Vector3 step1 = Engine.GraphicsDevice.Viewport.Unproject(near, Camera.Projection, Camera.View, Matrix);
            Vector3 step2 = Engine.GraphicsDevice.Viewport.Unproject(far, Camera.Projection, Camera.View, Matrix);
            Vector3 dir = step2 -step1;
            dir /= 25f;
            return dir;
        }
        /// <summary>
        /// Tests each mesh's bounding sphere, moved by the mesh's absolute bone transform and then
        /// by the world matrix, and returns true on the first sphere the ray meets. A hit on the
        /// sphere counts even where the mesh itself would be missed.
        /// </summary>
        private static bool RayIntersectsModel(Ray ray, Model model, Matrix worldTransform, Matrix[] absoluteBoneTransforms)
        {
            foreach (ModelMesh mesh in model.Meshes)
            {
                Matrix boneToWorld = absoluteBoneTransforms[mesh.ParentBone.Index] * worldTransform;

                BoundingSphere transformedSphere = TransformBoundingSphere(mesh.BoundingSphere, boneToWorld);
                if (transformedSphere.Intersects(ray) != null)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Utility for transforming a bounding sphere by an arbitrary matrix.
        /// </summary>
        /// <param name="sphere">The original bounding sphere</param>
        /// <param name="transform">The transform to apply</param>
        /// <returns>The transformed bounding sphere</returns>
        private static BoundingSphere TransformBoundingSphere(BoundingSphere sphere, Matrix transform)
        {
            BoundingSphere transformedSphere;

            // The radius grows by the longest of the transform's axes; for r = 1 and a scale of
            // (2, 1, 3) the new radius is 3.
            Vector3 Scal = new Vector3(sphere.Radius, sphere.Radius, sphere.Radius);
            Scal *= new Vector3(transform.Right.Length(), transform.Up.Length(), transform.Forward.Length());

            transformedSphere.Radius = Math.Max(Scal.X, Math.Max(Scal.Y, Scal.Z));
            // The centre takes the full transform, translation included.
            transformedSphere.Center = Vector3.Transform(sphere.Center, transform);

            return transformedSphere;
        }
    }
}
