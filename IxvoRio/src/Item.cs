/*
 * Places a physics-backed pickup item in the world and draws it. The constructor reads the model's
 * bounding box from its Tag, then sets a box collision primitive and a mass according to the item
 * name, and enables the body in the physics engine. Update refreshes the frustum test and brings a
 * hidden item back after five seconds. For the "korb" item, Update also hides it on contact and
 * may pick a random active item for the game. Draw renders through either BasicEffect or the
 * normal-mapping shader, and the shader path uses textures that LoadTextures must have loaded
 * first.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using JigLibX.Collision;
using JigLibX.Math;
using JigLibX.Geometry;
using JigLibX.Physics;

namespace IxvoRio
{
    /// <summary>
    /// The model, body and collision fields come from PhysicObject. The body's current position and
    /// orientation build the world matrix in both draw paths.
    /// </summary>
    class Item : PhysicObject
    {
        Game game;
        Shader shader;
        Matrix world;
        string name;

        // normal mapping
        Texture2D texture;
        /// <summary>
        /// These texture lookup tables come from the model Tag. Only LoadTextures fills them, and
        /// only when the Tag is non-null.
        /// </summary>
        Texture2D normaltexture;
        Dictionary<string, object> tagData;
        Dictionary<string, string> textureData;
        Dictionary<string, string> textureID;        
        ICollection<string> keyData;
        ICollection<string> keyID;

        // keep track when the item should become visible again
        int visibleStartTime;

        // counter for collisions
        int collisionCount;

        // viewfrustum culling informations
        BoundingBox boundingBox;
        /// <summary>
        /// This holds the full extent of the bounding box on each axis and is used directly as the
        /// collision box size.
        /// </summary>
        Vector3 sideLengths;
        Vector3 position;
        /// <summary>
        /// This holds the result of the last frustum test. It starts false and is only refreshed
        /// while culling is active.
        /// </summary>
        bool inViewFrustum;

        public Item(Game _game, Model _itemModel, Vector3 _position, Shader _shader, string _name)
            : base(_game, _itemModel)
        {
            // reading required bounding box from tag
            Dictionary<string, object> myItemModelTag = _itemModel.Tag as Dictionary<string, object>;
            // A Tag that is not a dictionary or lacks a BoundingBox entry throws here. For
            // example, Min (-1,0,-2) and Max (1,2,2) give side lengths (2,2,4).
            boundingBox = (BoundingBox)myItemModelTag["BoundingBox"];
            sideLengths = boundingBox.Max - boundingBox.Min;

            this.game = _game;
            this.name = _name;
            this.shader = _shader;
            this.visibleStartTime = 0;
            this.world = Matrix.Identity;
            this.position = _position;
            this.body = new Body();
            this.collision = new CollisionSkin(body);
            this.body.CollisionSkin = collision;
            // Every item first gets mass 1.5. The names below replace it, and any other name keeps
            // 1.5 and gets no collision primitive at all.
            Vector3 com = SetMass(1.5f);
            // Each known name adds the same box at the item position with equal material
            // coefficients. Only the mass differs, ranging from 2.0 for tetrapak to 100 for
            // mistgabel.
            if (name.Equals("tetrapak"))
            {
                collision.AddPrimitive(new Box(position, world, sideLengths), 1, new MaterialProperties(0.5f, 0.5f, 0.5f));
                com = SetMass(2.0f);
            }
            else if (name.Equals("korb"))
            {
                collision.AddPrimitive(new Box(position, world, sideLengths), 1, new MaterialProperties(0.5f, 0.5f, 0.5f));
                com = SetMass(2.5f);
            }
            else if (name.Equals("ei"))
            {
                collision.AddPrimitive(new Box(position, world, sideLengths), 1, new MaterialProperties(0.5f, 0.5f, 0.5f));
                com = SetMass(50f);
            }
            else if (name.Equals("ei_weiss"))
            {
                collision.AddPrimitive(new Box(position, world, sideLengths), 1, new MaterialProperties(0.5f, 0.5f, 0.5f));
                com = SetMass(50f);
            }
            else if (name.Equals("mistgabel"))
            {
                collision.AddPrimitive(new Box(position, world, sideLengths), 1, new MaterialProperties(0.5f, 0.5f, 0.5f));
                com = SetMass(100f);
            }

            // Places the body at the start position with identity orientation before it is
            // enabled.
            body.MoveTo(position, world);
            // Shifts the skin by the negative of the centre of mass returned by the last SetMass
            // call, so that point lines up with the body origin.
            collision.ApplyLocalTransform(new Transform(-(com), Matrix.Identity));
            body.EnableBody();
            this.inViewFrustum = false;            
        }

        public override void ApplyEffects(BasicEffect effect)
        {

        }


        public override void Update(GameTime _gameTime)
        {        
            // The frustum test uses the model-space bounding box offset by the body's current
            // position, so it follows the item as physics moves it.
            if (game.ViewFrustumCullingActive)
            {
                inViewFrustum = game.Camera.boundingBoxInFrustum(this.boundingBox, this.body.Position);
            }      

            // show item again after collision
            if (!this.Visible && this.visibleStartTime + 5 < (int)_gameTime.TotalRealTime.TotalSeconds)
            {
                // A hidden item returns once more than five whole seconds of real time have
                // passed. For example, an item hidden at 100 s comes back when the truncated total
                // reaches 106, not 105.
                this.body.Immovable = false;
                this.Visible = true;
            }

            // Only a shown, active body touching at least two things counts, e.g. the ground plus
            // a buggy.
            if (this.Visible && body.IsActive && collision.Collisions.Count >= 2)
            {
                // Only the korb item reacts to contacts. For every other name this block does
                // nothing.
                if (this.name == "korb")
                {
                    foreach (JigLibX.Collision.CollisionInfo col in collision.Collisions)
                    {
                        // The loop runs once per current contact, so with three contacts the count
                        // rises by three in one frame. The hide and timestamp steps just repeat
                        // with the same values.
                        collisionCount++;

                        this.visibleStartTime = (int)_gameTime.TotalRealTime.TotalSeconds;
                        this.Visible = false;
                        // A new active item is chosen only when none is set. Next(4)+1 yields a
                        // value from 1 to 4.
                        if (((Game)base.Game).ActiveItem == GameProperties.ITEMS.NONE)
                        {
                            Random random = new Random();
                            random.Next();
                            ((Game)base.Game).setActiveItem(random.Next(4) + 1);
                        }
                    }
                }
            }
          
        }


        /// <summary>
        /// The draw condition reduces to drawing when culling is off, or when the last frustum test
        /// found the item inside.
        /// </summary>
        public override void Draw(GameTime gameTime)
        {
            // Draw the model in any case if viewfrustum culling is not active or draw item only if it is visible
            if ((inViewFrustum && game.ViewFrustumCullingActive) || !game.ViewFrustumCullingActive)
            {

                // Compute the world matrices for each mesh, accounting each mesh's
                // own local transform, plus the item's position
                Matrix[] transforms = new Matrix[model.Bones.Count];
                // Bone transforms place each mesh relative to the model root. The body orientation
                // and then its position are applied after them.
                model.CopyAbsoluteBoneTransformsTo(transforms);

                // Get the camera
                Camera camera = ((Game)base.Game).Camera;

                // drawing
                foreach (ModelMesh mesh in model.Meshes)
                {
                    // The fixed-function path configures each BasicEffect and draws the mesh.
                    // ApplyEffects is empty in this class, so it leaves the effect unchanged.
                    if (GameProperties.Instance.FIXED_FUNCTION_ACTIVE)
                    {
                        foreach (BasicEffect effect in mesh.Effects)
                        {
                            // Calculate the world matrix
                            effect.World = transforms[mesh.ParentBone.Index] * body.Orientation * Matrix.CreateTranslation(body.Position);
                            // setting other stuff
                            effect.View = camera.View;
                            effect.Projection = camera.Projection;
                            // sets effects like alpha for invisibility                    
                            ApplyEffects(effect);

                            effect.EnableDefaultLighting();
                            effect.PreferPerPixelLighting = true;
                        }
                        // draw mesh
                        mesh.Draw();
                    }
                    else
                    {    // shader
                        foreach (ModelMeshPart meshPart in mesh.MeshParts)
                        {
                            // Every mesh part gets the same parameter values. Assigning the shader
                            // to each part is what makes mesh.Draw use normal mapping.
                            Matrix world = transforms[mesh.ParentBone.Index] * body.Orientation * Matrix.CreateTranslation(body.Position);
                            shader.world.SetValue(world);
                            shader.cameraView.SetValue(camera.View);
                            shader.projection.SetValue(camera.Projection);
                            // The ambient, diffuse and specular colours are fixed constants. Only
                            // the light position follows the game's sunlight.
                            shader.ambientLightColor.SetValue(new Vector4(0.1f, 0.1f, 0.1f, 1));
                            shader.diffuseLightColor.SetValue(new Vector4(0.8f, 0.8f, 0.8f, 1));
                            shader.specularLightColor.SetValue(new Vector4(0.07f, 0.07f, 0.01f, 1));
                            shader.specularPower.SetValue(1f);
                            shader.specularIntensity.SetValue(1f);
                            shader.lightPosition.SetValue(((Game)base.Game).Sunlight.Position);
                            shader.modelTexture.SetValue(texture);
                            shader.normalTexture.SetValue(normaltexture);

                            // enable normal mapping
                            shader.CurrentTechnique = shader.Techniques["NormalMapping"];

                            // In this path the mesh is drawn only when rendering to the screen.
                            // Otherwise the parts keep the shader assignment without a draw here.
                            meshPart.Effect = shader;
                        }

                        // shadows will only work when we render models with our shadow mapping shader
                        if (game.RenderDevice == GameProperties.RENDERDEVICE.SCREEN)
                            mesh.Draw();
                    }
                }

                // base.Draw runs only inside the visibility branch, so a culled item skips it too.
                base.Draw(gameTime);
            }
        }

        /// <summary>
        /// This must run before the shader path of Draw, which reads texture and normaltexture. If
        /// TextureData has any count other than exactly one entry, both stay unset.
        /// </summary>
        public override void LoadTextures(ContentManager _content)
        {
            if (model.Tag != null)
            {
                // get tag data structure out of model object
                tagData = model.Tag as Dictionary<string, object>;
                textureData = tagData["TextureData"] as Dictionary<string, string>;
                textureID = tagData["TextureID"] as Dictionary<string, string>;
                keyData = textureData.Keys;
                keyID = textureID.Keys;

                // if there is only one texture
                if (keyData.Count == 1)
                {
                    // The asset path is looked up by the item name, so the single key must equal
                    // the name. The normal map is the same path with _NRM appended, so a path P
                    // loads P_NRM.
                    texture = _content.Load<Texture2D>(textureData[this.name]);
                    normaltexture = _content.Load<Texture2D>(textureData[this.name] + "_NRM");
                    texture.Name = this.name;
                }
            }
        }
    }
}
