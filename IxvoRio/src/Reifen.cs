/*
 * Draws one wheel of a buggy relative to the parent Buggie's physics body, spinning it with the
 * body's speed and turning the front wheels by the buggy's steering angle. The constructor stores
 * a corner index from 0 to 3 and a mounting offset. LoadTextures reads texture asset names from
 * the model's Tag dictionary and loads colour and normal maps into two lists. The shader path of
 * Draw reads keyData, so LoadTextures must first have run on a model whose Tag is set. Update
 * accumulates the spin angle that Draw turns into a rotation about the wheel axle.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using JigLibX.Geometry;
using JigLibX.Physics;

namespace IxvoRio
{
    class Reifen : Microsoft.Xna.Framework.GameComponent
    {
        Game game;

        Shader shader;
        
        Model model;
        
        /// <summary>
        /// Supplies the body transform, velocity, Steer value and RotationAmount that place, spin
        /// and turn the wheel.
        /// </summary>
        Buggie parentBuggie;

        /// <summary>
        /// Expected to hold the entries "TextureData", "NormaltextureData" and "TextureID", each a
        /// string-to-string dictionary keyed by mesh name.
        /// </summary>
        Dictionary<string, object> tagData;

        List<Texture> textures = new List<Texture>();
        List<Texture> normaltextures = new List<Texture>();

        Dictionary<string, string> normaltextureData;
        Dictionary<string, string> textureData;
        Dictionary<string, string> textureID;

        ICollection<string> normalkeyData;
        ICollection<string> keyData;
        ICollection<string> keyID; 

        /// <summary>
        /// Offset from the buggy body's origin, applied after spin and steering so the wheel
        /// rotates about its own centre.
        /// </summary>
        Vector3 rel_position = Vector3.Zero;

        // 0 hinten links
        // 1 vorne links
        // 2 vorne rechts
        // 3 hinten rechts
        int typ = 0;

        /// <summary>
        /// Accumulated spin angle in radians, only ever increased by Update.
        /// </summary>
        float wheelRotation = 0;

        public Reifen(Game _game, Model _model, Shader _shader, Buggie _parent, Vector3 _position, int _typ)
            : base(_game)
        {
            game = _game;

            shader = _shader;

            parentBuggie = _parent;
            model = _model;

            // The offset is raised by 3 on Y, so a passed position of (2, 0, -1) is stored as (2,
            // 3, -1).
            rel_position = _position; rel_position.Y += 3;

            typ = _typ;
        }

        #region Load

        public void LoadTextures(Microsoft.Xna.Framework.Content.ContentManager _content)
        {
            if (model.Tag != null)
            {
                tagData = model.Tag as Dictionary<string, object>;

                // The as-casts give null if an entry has a different type, and the indexer throws
                // if a key is missing.
                textureData = tagData["TextureData"] as Dictionary<string, string>;
                normaltextureData = tagData["NormaltextureData"] as Dictionary<string, string>;
                textureID = tagData["TextureID"] as Dictionary<string, string>;

                keyData = textureData.Keys;
                normalkeyData = normaltextureData.Keys;
                keyID = textureID.Keys;

                foreach (string key in keyData)
                {
                    Texture _texture = _content.Load<Texture>(textureData[key]);
                    // Each colour map is named with the TextureID value for its key, which is what
                    // Draw later searches for by mesh name.
                    _texture.Name = textureID[key];
                    textures.Add(_texture);
                }

                foreach (string key in normalkeyData)
                {
                    Texture _texture = _content.Load<Texture>(normaltextureData[key]);
                    // Normal maps also take their names from TextureID, so every normal-map key
                    // must also exist in TextureID.
                    _texture.Name = textureID[key];
                    normaltextures.Add(_texture);
                }
                
            }
        }
        #endregion

        public void Draw(GameTime _gameTime)
        {
            Matrix[] transforms = new Matrix[model.Bones.Count];
            model.CopyAbsoluteBoneTransformsTo(transforms);

            Camera camera = ((IxvoRio.Game)base.Game).Camera;

            foreach (ModelMesh mesh in model.Meshes)
            {
                if (GameProperties.Instance.FIXED_FUNCTION_ACTIVE)
                {
                    #region FixedFunction
                    // On this path the wheel is placed only by bone and body transforms, with no
                    // offset, spin or steering.
                    foreach (BasicEffect effect in mesh.Effects)
                    {
                        effect.World = transforms[mesh.ParentBone.Index] * parentBuggie.Body.Orientation *
                            Matrix.CreateTranslation(parentBuggie.Body.Position);
                        effect.View = camera.View;
                        effect.Projection = camera.Projection;
                        effect.EnableDefaultLighting();
                        effect.PreferPerPixelLighting = true;
                    }

                    mesh.Draw();
                    #endregion
                }
                else
                {
                    #region Unknown Order & MeshAlignment

                    foreach (ModelMeshPart meshPart in mesh.MeshParts)
                    {
                        Matrix world = Matrix.Identity;

                        switch (typ)
                        {
                            // Left wheels are turned 180 degrees about Y after the spin, which
                            // maps a spin of w about Z to a spin of -w, so they roll the same way
                            // as the right wheels, which use -wheelRotation directly.
                            case 0:
                                world = transforms[mesh.ParentBone.Index] * Matrix.CreateRotationZ(wheelRotation) *
                                        Matrix.CreateRotationY(MathHelper.ToRadians(180f)) *
                                        Matrix.CreateTranslation(rel_position) * parentBuggie.Body.Orientation *
                                        Matrix.CreateTranslation(parentBuggie.Body.Position);
                                break;
                            case 1:
                                // When Steer equals 2 the steering angle RotationAmount.X is used
                                // unchanged, otherwise it is negated; case 2 applies the same
                                // rule.
                                float turnValue;
                                if (parentBuggie.Steer == 2) turnValue = parentBuggie.RotationAmount.X;
                                else turnValue = -parentBuggie.RotationAmount.X;

                                // Steering is applied after the spin and mirroring but before the
                                // offset, so the wheel turns about its own vertical axis.
                                world = transforms[mesh.ParentBone.Index] * Matrix.CreateRotationZ(wheelRotation) *
                                        Matrix.CreateRotationY(MathHelper.ToRadians(180f)) *
                                        Matrix.CreateRotationY(turnValue) *
                                        Matrix.CreateTranslation(rel_position) * parentBuggie.Body.Orientation *
                                        Matrix.CreateTranslation(parentBuggie.Body.Position);
                                break;
                            case 2:
                                if (parentBuggie.Steer == 2)
                                {
                                    world = transforms[mesh.ParentBone.Index] * Matrix.CreateRotationZ(-wheelRotation) *
                                            Matrix.CreateRotationY(parentBuggie.RotationAmount.X) *
                                            Matrix.CreateTranslation(rel_position) * parentBuggie.Body.Orientation *
                                            Matrix.CreateTranslation(parentBuggie.Body.Position);
                                }
                                else
                                {
                                    world = transforms[mesh.ParentBone.Index] * Matrix.CreateRotationZ(-wheelRotation) *
                                            Matrix.CreateRotationY(-parentBuggie.RotationAmount.X) *
                                            Matrix.CreateTranslation(rel_position) * parentBuggie.Body.Orientation *
                                            Matrix.CreateTranslation(parentBuggie.Body.Position);
                                }
                                break;
                            case 3:
                                // The rear right wheel gets neither mirroring nor steering, only
                                // spin, offset and body transform.
                                world = transforms[mesh.ParentBone.Index] * Matrix.CreateRotationZ(-wheelRotation) *
                                        Matrix.CreateTranslation(rel_position) * parentBuggie.Body.Orientation *
                                        Matrix.CreateTranslation(parentBuggie.Body.Position);
                                break;
                        }
                        
                        shader.world.SetValue(world);
                        shader.cameraView.SetValue(camera.View);
                        shader.projection.SetValue(camera.Projection);

                        // Only meshes named in TextureData get textures bound; others keep
                        // whatever the shared shader last held.
                        if (keyData.Contains<string>(mesh.Name))
                        {
                            //wählt entsprechende Textures nach Namen aus
                            //pro Reifen muss deshalb ein extra Ordner in Content existieren 
                            //der den Namen der Reifen (Posen: 0, 1, 2, 3; siehe funktionskopf) trägt

                            int varKey;
                            // Linear search for the colour map named by this mesh's TextureID
                            // entry.
                            for (varKey = 0; varKey < textures.Count; varKey++)
                            {
                                if (textures[varKey].Name.Equals(textureID[mesh.Name])) break;
                            }

                            shader.modelTexture.SetValue(textures[varKey]);
                            // The same index selects the normal map, which relies on both lists
                            // having been filled in matching key order.
                            shader.normalTexture.SetValue(normaltextures[varKey]);
                        }

                        // Technique 1 and the fixed light colours are set again on every part
                        // because the shader is shared with other drawables.
                        shader.CurrentTechnique = shader.Techniques[1];
                        shader.ambientLightColor.SetValue(new Vector4(0.1f, 0.1f, 0.1f, 1));
                        shader.diffuseLightColor.SetValue(new Vector4(0.8f, 0.8f, 0.8f, 1));
                        shader.specularLightColor.SetValue(new Vector4(0.07f, 0.07f, 0.01f, 1));
                        shader.specularPower.SetValue(1f);
                        shader.specularIntensity.SetValue(1f);
                        // The light position follows the game's sunlight each frame.
                        shader.lightPosition.SetValue(((IxvoRio.Game)base.Game).Sunlight.Position);
                        meshPart.Effect = shader;
                    }
                    
                    // für xbox-build
                    if (game.RenderDevice == GameProperties.RENDERDEVICE.SCREEN) mesh.Draw();

                    #endregion
                }
            }
        }


        public override void Update(GameTime _gametime)
        {
            // Not scaled by elapsed time: at a speed of 14 the angle grows by 14 / 100 / 1.4 = 0.1
            // radians on each call, so the spin rate depends on the update rate.
            wheelRotation += parentBuggie.Body.Velocity.Length() / 100 / 1.4f;
        }

    }
}
