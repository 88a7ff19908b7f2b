// Stand-in for the XNAnimation skinned-animation library: the skinned model, its skeleton, its
// clips and the controller that plays a clip. It keeps time but computes no poses: every bone
// transform is the identity.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;

namespace XNAnimation
{
    public class SkinnedModelBone
    {
    }

    public class SkinnedModelBoneCollection : ReadOnlyCollection<SkinnedModelBone>
    {
        internal SkinnedModelBoneCollection(IList<SkinnedModelBone> bones) : base(bones) { }
    }

    public class AnimationClip
    {
        public TimeSpan Duration { get; internal set; }
    }

    public class AnimationClipDictionary : ReadOnlyDictionary<string, AnimationClip>
    {
        internal AnimationClipDictionary(IDictionary<string, AnimationClip> clips) : base(clips) { }
    }

    /// <summary>
    /// Made by ContentManager.Load: a blank model (the content stand-in's placeholder) with no
    /// skeleton bones and no clips.
    /// </summary>
    public class SkinnedModel
    {
        SkinnedModel()
        {
            Model = new ContentManager(null).Load<Model>("SkinnedModel");
        }

        public Model Model { get; internal set; }
        public SkinnedModelBoneCollection SkeletonBones { get; } = new SkinnedModelBoneCollection(new List<SkinnedModelBone>());
        public AnimationClipDictionary AnimationClips { get; } = new AnimationClipDictionary(new Dictionary<string, AnimationClip>());
    }

    /// <summary>
    /// Plays one clip on a skeleton, looping.
    /// </summary>
    public class AnimationController
    {
        public AnimationController(SkinnedModelBoneCollection skeleton)
        {
            SkinnedBoneTransforms = new Matrix[skeleton.Count];
            for (int i = 0; i < SkinnedBoneTransforms.Length; i++)
                SkinnedBoneTransforms[i] = Matrix.Identity;
        }

        public AnimationClip AnimationClip { get; private set; }
        public TimeSpan Time { get; private set; }
        public Matrix[] SkinnedBoneTransforms { get; private set; }

        public void StartClip(AnimationClip clip)
        {
            AnimationClip = clip;
            Time = TimeSpan.Zero;
        }

        public void Update(TimeSpan elapsedTime, Matrix parent)
        {
            if (AnimationClip == null)
                return;
            Time += elapsedTime;
            if (AnimationClip.Duration > TimeSpan.Zero)
                Time = TimeSpan.FromTicks(Time.Ticks % AnimationClip.Duration.Ticks);
        }
    }
}
