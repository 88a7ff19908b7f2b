using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.GamerServices;

namespace SyvaTo.AvatarCustom
{
    /// <summary>
    /// A named avatar animation. It holds no keyframes, so its bones keep the rest pose while its
    /// clock runs.
    /// </summary>
    public class AvatarAnimationEx
    {
        public string AnimationName;

        /// <summary>
        /// Time since the animation started
        /// </summary>
        public TimeSpan CurrentPosition = TimeSpan.Zero;

        /// <summary>
        /// One transform for each of the 71 avatar bones
        /// </summary>
        public List<Matrix> BoneTransforms = new List<Matrix>();

        public AvatarExpression Expression = new AvatarExpression();

        public AvatarAnimationEx(string AnimationName)
        {
            this.AnimationName = AnimationName;
            for (int i = 0; i < 71; i++)
            {
                BoneTransforms.Add(Matrix.Identity);
            }
        }

        public void Update(TimeSpan Elapsed)
        {
            CurrentPosition += Elapsed;
        }

        public void Reset()
        {
            CurrentPosition = TimeSpan.Zero;
        }
    }
}
