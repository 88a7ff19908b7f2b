/*
 * Base for a drawn object backed by a JigLibX rigid body: a Body with its CollisionSkin, a model
 * loaded through the engine's content manager, and draw settings. InitializeBody must run before
 * Position, Rotation, Immovable or Mass are used, because those read and write Body and
 * CollisionSkin directly. Draw builds the world matrix from Scale, the orientation of the skin's
 * first primitive and the body pose, then renders each mesh with BasicEffect. Both constructors
 * add the object to a ThreeDimensionalCursor service when one is registered. Serialization stores
 * only the model name.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
using SyvaTo;
using JigLibX.Physics;
using JigLibX.Collision;
using JigLibX.Geometry;
using JigLibX.Math;
using Microsoft.Xna.Framework.Input;
using XNAnimation.Effects;

namespace SyvaTo
{
    public abstract class PhysicsObject
    { 
        public Body Body;
        public JigLibX.Collision.CollisionSkin CollisionSkin;


        public Color Color;
        /// <summary>
        /// Color replaces each effect's diffuse color in Draw only while this is true.
        /// </summary>
        public bool UseColor = false;


        /// <summary>
        /// No default is set here. Left at zero, Draw scales the model down to a point.
        /// </summary>
        public Vector3 Scale;

        public Model Model;
        public Matrix World;
        protected string modelName;
        /// <summary>
        /// Reallocated on every Draw, one entry per model bone.
        /// </summary>
        public Matrix[] AbsolutTransforms;


        /// <summary>
        /// The value is handed to SetMass as a density, so the body's mass comes from the skin's
        /// geometry. The skin is then moved by minus the centre of mass, which puts that centre at
        /// the body origin. Body and skin must exist first.
        /// </summary>
        public float Mass
        {
            set
            {
                mass = value;
                Vector3 com = SetMass(value);

                if (CollisionSkin != null)
                    CollisionSkin.ApplyLocalTransform(new Transform(-com,
                        Matrix.Identity));
            }
            get { return mass; }
        }

        /// <summary>
        /// Holds the raw value last set, which defaults to 1.
        /// </summary>
        private float mass = 1.0f;


        public MaterialProperties
            PhysicsMaterial = new MaterialProperties(0.8f, 0.8f, 0.7f);

        public Vector3 Position
        {
            get { return Body.Position; }
            // MoveTo keeps the current orientation. Rotation below likewise keeps the position.
            set { Body.MoveTo(value, Body.Orientation); }
        }
        public Matrix Rotation
        {
            get { return Body.Orientation; }
            set { Body.MoveTo(Body.Position, value); }
        }

        public float Alpha = 1.0f;

        public bool Immovable
        {
            get { return Body.Immovable; }
            set { Body.Immovable = value; }
        }


        public string ModelName
        {
            get { return modelName; }
            set
            {
                modelName = value;
                // The model is loaded as soon as the name is set. A name the content manager
                // cannot find throws here.
                Model = Engine.Content.Load<Model>(value);
            }
        }





        public PhysicsObject(string ModelName)
        {
            this.ModelName = ModelName;

            if (Engine.Services.ContainsService(typeof(ThreeDimensionalCursor)))
            {
                ThreeDimensionalCursor Cursor =
                    Engine.Services.GetService<ThreeDimensionalCursor>();

                Cursor.List.Add(this);
            }
        }

        /// <summary>
        /// Model stays null, so Draw renders nothing until ModelName is set.
        /// </summary>
        public PhysicsObject()
        {
            Model = null;

            if (Engine.Services.ContainsService(typeof(ThreeDimensionalCursor)))
            {
                ThreeDimensionalCursor Cursor =
                    Engine.Services.GetService<ThreeDimensionalCursor>();

                Cursor.List.Add(this);
            }
        }

        /// <summary>
        /// Creates a fresh body and skin, links them in both directions, and enables the body so
        /// the physics system simulates it.
        /// </summary>
        protected void InitializeBody()
        {
            Body = new Body();
            CollisionSkin = new CollisionSkin(Body);
            // assign the collision skin to the body
            Body.CollisionSkin = CollisionSkin;

            Body.EnableBody();
        }

        /// <summary>
        /// Asks the skin for mass properties using a solid distribution with the argument as
        /// density. Writes the resulting mass and the inertia about the centre of mass into Body,
        /// and returns that centre in body space.
        /// </summary>
        public Vector3 SetMass(float mass)
        {
            PrimitiveProperties primitiveProperties = new
                PrimitiveProperties(PrimitiveProperties.MassDistributionEnum.Solid,
                PrimitiveProperties.MassTypeEnum.Density, mass);

            float junk;
            Vector3 com;
            Matrix it, itCom;

            CollisionSkin.GetMassProperties(primitiveProperties, out junk, out com,
                out it, out itCom);

            Body.BodyInertia = itCom;
            Body.Mass = junk;
            return com;
        }




        public void DisableObject()
        {
            Body.DisableBody();
        }

        public virtual void Update()
        {
        }

        public virtual void Draw()
        {
            if (Model != null)
            {

                if (Body.CollisionSkin != null)
                {
                    // Applied as scale, then the first primitive's local orientation, then the
                    // body orientation, then translation. The skin therefore needs at least one
                    // primitive.
                    World = Matrix.CreateScale(Scale) * Body.CollisionSkin.GetPrimitiveLocal(0).Transform.Orientation * Body.Orientation *
                                Matrix.CreateTranslation(Body.Position);
                }
                else {
                    World = Matrix.CreateScale(Scale) * Body.Orientation *
                                Matrix.CreateTranslation(Body.Position);
                }

                Camera Camera = Engine.Services.GetService<Camera>();

                // Source-alpha blending lets an Alpha below 1 show what was drawn before. These
                // render states stay set after Draw returns.
                Engine.GraphicsDevice.RenderState.AlphaBlendEnable = true;

                Engine.GraphicsDevice.RenderState.SourceBlend = Blend.SourceAlpha;
                Engine.GraphicsDevice.RenderState.DestinationBlend = Blend.InverseSourceAlpha;

                Engine.GraphicsDevice.RenderState.DepthBufferEnable = true;

                AbsolutTransforms = new Matrix[Model.Bones.Count];
                // Each mesh is placed by its parent bone's absolute transform, multiplied by
                // World.
                Model.CopyAbsoluteBoneTransformsTo(AbsolutTransforms);

                foreach (ModelMesh Mesh in Model.Meshes)
                {
                    // Each effect is cast to BasicEffect, so a mesh that uses another effect type
                    // throws here.
                    foreach (BasicEffect Effect in Mesh.Effects)
                    {
                        Matrix Mat = AbsolutTransforms[Mesh.ParentBone.Index] * World;

                        if (UseColor)
                        {
                            Effect.DiffuseColor = Color.ToVector3();
                        }
                        Effect.Alpha = Alpha;

                        Effect.LightingEnabled = false;
                        Effect.PreferPerPixelLighting = true;
                        Effect.EnableDefaultLighting();

                        Effect.World = Mat;
                        Effect.View = Camera.View;
                        Effect.Projection = Camera.Projection;
                    }

                    Mesh.Draw();
                }
            }
        }


        public virtual void SerializeData(SerializeData Data, string Parent)
        {
            // The key is Parent + ".PhysicsObject.ModelName", and DeserializeData must use the
            // same Parent. Loading sets ModelName, which reloads the model.
            Data.AddData(Parent + ".PhysicsObject.ModelName", ModelName);
        }

        public virtual void DeserializeData(SerializeData Data, string Parent)
        {
           ModelName = Data.GetData<string>(Parent + ".PhysicsObject.ModelName");
        }
    }
}
