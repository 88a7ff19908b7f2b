/*
 * Draws a track model in one of two ways, chosen per mesh by
 * GameProperties.Instance.FIXED_FUNCTION_ACTIVE: through the model's own BasicEffect instances, or
 * through a shared custom Shader. The Shader path needs LoadTextures to have run first.
 * LoadTextures reads asset names and identifiers from the model's Tag dictionaries and loads them
 * into two parallel texture lists. In Draw, the Shader path fills either depth-map parameters from
 * the sun or per-pixel lighting parameters from the active camera's buggy, depending on
 * game.RenderDevice. It then binds each mesh's textures by matching texture names.
 */
namespace IxvoRio
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Audio;
    using Microsoft.Xna.Framework.Content;
    using Microsoft.Xna.Framework.GamerServices;
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework.Input;
    using Microsoft.Xna.Framework.Input.Touch;
    using Microsoft.Xna.Framework.Media;

    class ImHuehnerstall : Track
    {
        #region fields
        /// <summary>
        /// One Shader object shared with other code; Draw overwrites its parameters each time, so
        /// values not set here carry over from earlier draws.
        /// </summary>
        Shader shader;

        /// <summary>
        /// The model's Tag cast to a dictionary holding the TextureData, NormaltextureData and
        /// TextureID entries read in LoadTextures.
        /// </summary>
        Dictionary<string, object> tagData;
        Dictionary<string, string> normaltextureData;
        Dictionary<string, string> textureData;
        Dictionary<string, string> textureID;
        ICollection<string> normalkeyData;
        ICollection<string> keyData;
        ICollection<string> keyID;
        /// <summary>
        /// Filled in key enumeration order. Draw uses one index into both lists, so entry i of each
        /// belongs to the same mesh only when both dictionaries enumerate matching keys in the same
        /// order.
        /// </summary>
        List<Texture> textures = new List<Texture>();
        List<Texture> normaltextures = new List<Texture>();

        bool inViewFrustum;
        #endregion

        #region constructors
        public ImHuehnerstall(Game _game, Model _TrackModel, Matrix orientation, Vector3 position, Shader _shader, GameProperties.TRACK _track)
            : base(_game, _TrackModel, orientation, position, _track)
        {
            shader = _shader;
        }
        #endregion

        #region methods
        public override void LoadTextures(ContentManager _content)
        {
            // With no Tag nothing is loaded, and keyData stays null for Draw's later Contains
            // check.
            if (model.Tag != null)
            {
                tagData = model.Tag as Dictionary<string, object>;
                textureData = tagData["TextureData"] as Dictionary<string, string>;
                normaltextureData = tagData["NormaltextureData"] as Dictionary<string, string>;
                textureID = tagData["TextureID"] as Dictionary<string, string>;
                keyData = textureData.Keys;
                normalkeyData = normaltextureData.Keys;
                keyID = textureID.Keys;

                foreach (String i in keyData)
                {
                    Texture texture = _content.Load<Texture>(textureData[i]);
                    // The identifier is stamped onto the texture so Draw can find it again by
                    // comparing Name with textureID[mesh.Name].
                    texture.Name = textureID[i];

                    textures.Add(texture);
                }
                foreach (String i in normalkeyData)
                {
                    Texture texture = _content.Load<Texture>(normaltextureData[i]);
                    // Normal maps also take their name from textureID, looked up by the normal-map
                    // key.
                    texture.Name = textureID[i];


                    normaltextures.Add(texture);
                }
            }
        }
        public override void Update(GameTime gameTime)
        {
            base.Update(gameTime);
        }

        public override void Draw(GameTime gameTime)
        {
            // Absolute bone transforms place each mesh relative to the model root rather than to
            // its parent bone.
            Matrix[] modelTransformations = new Matrix[model.Bones.Count];
            model.CopyAbsoluteBoneTransformsTo(modelTransformations);

            Camera camera = game.Camera;
            Light sunlight = game.Sunlight;

            foreach (ModelMesh mesh in model.Meshes)
            {
                if (!GameProperties.Instance.FIXED_FUNCTION_ACTIVE)
                {
                    foreach (BasicEffect effect in mesh.Effects)
                    {
                        // With XNA's row-vector order, the bone transform applies first, then the
                        // body's rotation, then its translation to the body's position.
                        effect.World = modelTransformations[mesh.ParentBone.Index] * body.Orientation * Matrix.CreateTranslation(body.Position);
                        effect.View = camera.View;
                        effect.Projection = camera.Projection;

                        ApplyEffects(effect);

                        effect.EnableDefaultLighting();
                        effect.PreferPerPixelLighting = true;
                    }
                    mesh.Draw();
                }
                else
                {
                    foreach (ModelMeshPart meshPart in mesh.MeshParts)
                    {
                        Matrix world = modelTransformations[mesh.ParentBone.Index] * body.Orientation * Matrix.CreateTranslation(body.Position);

                        // The TEXTURE pass renders the track from the sun's view and projection
                        // into a depth map with the DepthMap technique.
                        if (game.RenderDevice == GameProperties.RENDERDEVICE.TEXTURE)
                        {
                            shader.world.SetValue(world);

                            shader.lightView.SetValue(sunlight.View);
                            shader.lightProjection.SetValue(sunlight.Projection);
                            shader.lightPosition.SetValue(game.Sunlight.Position);

                            shader.CurrentTechnique = shader.Techniques["DepthMap"];
                        }
                        if (game.RenderDevice == GameProperties.RENDERDEVICE.SCREEN)
                        {

                            shader.world.SetValue(world);

                            shader.cameraView.SetValue(camera.View);
                            shader.projection.SetValue(camera.Projection);

                            // The buggy for this camera's player decides the colours: fixed
                            // purple-tinted values when MilkaShaderActive, otherwise that buggy's
                            // own light colours for the _BL parameters.
                            if (game.Buggies[camera.Player_index].MilkaShaderActive)
                            {
                                shader.ambientLightColor.SetValue(new Vector4(0.87f, 0.36f, 0.87f, 0.5f));
                                shader.diffuseLightColor.SetValue(new Vector4(0.64f, 0.19f, 0.64f, 1.0f));
                                shader.specularLightColor.SetValue(new Vector4(0.6f, 0.08f, 0.6f, 0.3f));
                                shader.diffuseLightColor_BL.SetValue(new Vector4(0.64f, 0.19f, 0.64f, 1.0f));
                                shader.specularLightColor_BL.SetValue(new Vector4(0.6f, 0.08f, 0.6f, 0.3f));
                            }
                            else
                            {
                                shader.ambientLightColor.SetValue(new Vector4(0.1f, 0.1f, 0.1f, 1.0f));
                                shader.diffuseLightColor.SetValue(new Vector4(0.8f, 0.8f, 0.8f, 1.0f));
                                shader.specularLightColor.SetValue(new Vector4(0.07f, 0.07f, 0.01f, 0.3f));
                                shader.diffuseLightColor_BL.SetValue(game.Buggies[camera.Player_index].Light.DiffuseLightColor);
                                shader.specularLightColor_BL.SetValue(game.Buggies[camera.Player_index].Light.SpecularLightColor);
                            }
                            shader.specularPower.SetValue(1.0f);
                            shader.specularIntensity.SetValue(1.0f);

                            shader.lightPosition.SetValue(game.Sunlight.Position);
                            shader.buggieLightPosition.SetValue(game.Buggies[camera.Player_index].Light.Position);

                            shader.CurrentTechnique = shader.Techniques["PerPixelNormalTechnique"];
                        }
                        // Only meshes named in TextureData get textures bound; other meshes keep
                        // whatever textures the shader last held.
                        if (keyData.Contains(mesh.Name))
                        {
                            // Linear search for the texture whose Name equals this mesh's
                            // identifier; the found index also selects the normal map.
                            int i_kD;
                            for (i_kD = 0; i_kD < textures.Count; i_kD++)
                                if (textures[i_kD].Name.Equals(textureID[mesh.Name]))
                                    break;
                            shader.modelTexture.SetValue(textures[i_kD]);
                            shader.normalTexture.SetValue(normaltextures[i_kD]);
                        }
                        // The same shader is assigned to every part, so parameters set for this
                        // part apply when mesh.Draw renders it.
                        meshPart.Effect = shader;
                        // The technique is set again for the screen pass only, so the depth pass
                        // keeps DepthMap.
                        if (game.RenderDevice == GameProperties.RENDERDEVICE.SCREEN)
                            shader.CurrentTechnique = shader.Techniques["PerPixelNormalTechnique"];
                    }
                    mesh.Draw();
                }
                // Runs once per mesh, after that mesh has been drawn.
                base.Draw(gameTime);

            }
        }
        #endregion
    }
}
