/*
 * Base class for drawable game components that carry a JigLibX Body and CollisionSkin next to
 * their Model. The constructor leaves body and collision unset, so a subclass must create them
 * before SetMass or Draw runs. Subclasses also supply their own BasicEffect tweaks and texture
 * loading through the two abstract methods. Draw gives a debug view that outlines each collision
 * primitive with a red axis-aligned box on the screen pass.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Content;
using JigLibX.Math;
using JigLibX.Geometry;
using JigLibX.Physics;
using JigLibX.Collision;
using static IxvoRio.GameProperties;


namespace IxvoRio
{
    public abstract class PhysicObject : DrawableGameComponent
    {
        protected Model model;
        protected Body body;
        protected CollisionSkin collision;
        Game game;
        List<Texture> modelTextures;

        public List<Texture> ModelTextures
        {
            get { return modelTextures; }
        }
        public Model Model
        {
            get { return model; }
        }
        public Body PhysicsBody
        {
            get { return body; }
        }
        public CollisionSkin PhysicsSkin
        {
            get { return collision; }
        }
        
        
        public PhysicObject(Game _game, Model _model)
            : base(_game)
        {
            game = _game;
            model = _model;
            modelTextures = new List<Texture>();
        }
        protected Vector3 SetMass(float mass)
        {
            PrimitiveProperties primitiveProperties = 
                new PrimitiveProperties(PrimitiveProperties.MassDistributionEnum.Solid,
                PrimitiveProperties.MassTypeEnum.Density, mass);
            float junk; Vector3 com; Matrix it, itCom;
            // Passing the mass as Density for a solid distribution lets JigLibX derive the actual
            // mass from the skin's primitives. The first out value is that resulting mass.
            collision.GetMassProperties(primitiveProperties, out junk, out com, out it, out itCom);
            // The inertia about the centre of mass is used, and the centre of mass is returned so
            // the caller can offset the skin or model to match.
            body.BodyInertia = itCom; body.Mass = junk;
            return com;
        }
        public abstract void ApplyEffects(BasicEffect effect);
        public abstract void LoadTextures(ContentManager _content);

        /// <summary>
        /// Debug outline, drawn only on the screen pass. Each box starts empty and grows to include
        /// one primitive, so every primitive gets its own box.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            int numBoxPrimitives = collision.NumPrimitives;
            for (int i = 0; i < numBoxPrimitives; i++)
            {
                BoundingBox box = new BoundingBox(new Vector3(float.MaxValue), new Vector3(float.MinValue));

                // Takes the primitive at the body's previous-step world transform, so the box can
                // lag one physics step behind.
                Primitive boxPrim = collision.GetPrimitiveOldWorld(i);

                BoundingBoxHelper.AddPrimitive(boxPrim, ref box);

                if(game.RenderDevice == RENDERDEVICE.SCREEN)
                    game.DebugPhysics.DrawAabb(box.Min, box.Max, Color.Red);
            }
        }
    }
}
