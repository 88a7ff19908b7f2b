/*
 * Loads a skinned model, starts one of its animation clips, advances that clip each update by the
 * engine's frame time, and draws every mesh at Position with the view and projection of the Camera
 * service. Update reads Engine.GameTime, so it needs Engine.Update to have run first.
 */
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using XNAnimation;
using XNAnimation.Effects;

namespace SyvaTo
{
    /// <summary>
    /// A skinned model that plays its first animation clip, looping, and draws at Position with
    /// the Camera service.
    /// </summary>
    public class BoneActor
    {
        public SkinnedModel SkinnedModel;
        public AnimationController AnimationController;

        public Vector3 Position;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="ModelName">Skinned model to load</param>
        public BoneActor(String ModelName)
        {
            SkinnedModel = Engine.Content.Load<SkinnedModel>(ModelName);
            AnimationController = new AnimationController(SkinnedModel.SkeletonBones);
            foreach (AnimationClip Clip in SkinnedModel.AnimationClips.Values)
            {
                // Only the first clip the dictionary yields is started; a model with no clips
                // starts none.
                AnimationController.StartClip(Clip);
                break;
            }
        }

        public void Update()
        {
            // Identity root transform: the model's placement comes only from Position in Draw.
            AnimationController.Update(Engine.GameTime.ElapsedGameTime, Matrix.Identity);
        }

        public void Draw()
        {
            Camera Camera = Engine.Services.GetService<Camera>();

            foreach (ModelMesh Mesh in SkinnedModel.Model.Meshes)
            {
                // The foreach cast throws for any mesh effect that is not a
                // SkinnedModelBasicEffect.
                foreach (SkinnedModelBasicEffect Effect in Mesh.Effects)
                {
                    // Translation only; the model is never rotated or scaled here.
                    Effect.World = Matrix.CreateTranslation(Position);
                    Effect.Bones = AnimationController.SkinnedBoneTransforms;
                    Effect.View = Camera.View;
                    Effect.Projection = Camera.Projection;
                }
                Mesh.Draw();
            }
        }
    }
}
