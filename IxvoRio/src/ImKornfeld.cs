/*
 * Draws a track model placed by the physics body it inherits from Track, choosing per mesh between
 * BasicEffect lighting and the custom Shader according to the global FIXED_FUNCTION_ACTIVE flag.
 * The constructor only stores the shader. Draw builds each world matrix from the absolute bone
 * transform, then the body orientation, then the body position, and calls base.Draw last.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using JigLibX.Geometry;
using JigLibX.Collision;

namespace IxvoRio
{
    class ImKornfeld : Track
    {
        /// <summary>
        /// Assigned to every mesh part on the shader path, replacing the model's loaded effects;
        /// the assignment stays on the model between frames.
        /// </summary>
        Shader shader;

        public ImKornfeld(Game _game, Model _TrackModel, Matrix orientation, Vector3 position, Shader _shader, GameProperties.TRACK _track)
            : base(_game, _TrackModel, orientation, position, _track)
        {
            shader = _shader;
        }

        public override void LoadTextures(Microsoft.Xna.Framework.Content.ContentManager _content)
        {
            throw new Exception("The method or operation is not implemented.");
        }

        public override void Draw(GameTime gameTime)
        {
            Matrix[] transforms = new Matrix[model.Bones.Count];
            // Absolute transforms put nested meshes relative to the model root rather than to
            // their parent bone.
            model.CopyAbsoluteBoneTransformsTo(transforms);

            Camera camera = ((IxvoRio.Game)base.Game).Camera;

            foreach (ModelMesh mesh in model.Meshes)
            {
                if (GameProperties.Instance.FIXED_FUNCTION_ACTIVE)
                {
                    #region FixedFunction
                    foreach (BasicEffect effect in mesh.Effects)
                    {
                        // With XNA's row-vector order the bone transform applies first, then the
                        // body rotation, then the move to the body position; putting the
                        // translation earlier would rotate the track about the world origin.
                        effect.World = transforms[mesh.ParentBone.Index] * body.Orientation *
                            Matrix.CreateTranslation(body.Position);
                        effect.View = camera.View;
                        effect.Projection = camera.Projection;
                        ApplyEffects(effect);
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
                        Matrix world = transforms[mesh.ParentBone.Index] * body.Orientation *
                                       Matrix.CreateTranslation(body.Position);

                        // Every part of a mesh gets the same world matrix, because the track has
                        // no moving sub-parts.
                        shader.world.SetValue(world);
                        shader.cameraView.SetValue(camera.View);
                        shader.projection.SetValue(camera.Projection);
                        shader.ambientLightColor.SetValue(new Vector4(0.1f, 0.1f, 0.1f, 1));

                        meshPart.Effect = shader;
                    }
                    
                    mesh.Draw();

                    #endregion
                }
            }

            // The base draw runs after all track meshes have been drawn.
            base.Draw(gameTime);
        }
    }
}
