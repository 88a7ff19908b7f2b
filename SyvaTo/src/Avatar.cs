using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using SyvaTo.AvatarCustom;

namespace SyvaTo
{
    /// <summary>
    /// A gamer's avatar placed in the world. It draws only when it has a renderer, which
    /// AvatarPlayer gives it for a signed-in gamer.
    /// </summary>
    public class Avatar
    {
        public AvatarDescription AvatarDescription;
        public AvatarRenderer AvatarRenderer;

        public Vector3 Position;

        /// <summary>
        /// Pitch in X, yaw in Y and roll in Z, in radians
        /// </summary>
        public Vector3 Rotation;

        public Vector3 Scale = Vector3.One;

        /// <summary>
        /// One animation for each AvatarAnimation value, by its name
        /// </summary>
        public AvatarAnimationCollection Animations = new AvatarAnimationCollection();

        /// <summary>
        /// The animation playing
        /// </summary>
        public AvatarAnimationEx Animation;

        public Matrix RotationMatrix
        {
            get { return Matrix.CreateFromYawPitchRoll(Rotation.Y, Rotation.X, Rotation.Z); }
        }

        public Avatar()
        {
            foreach (AvatarAnimation Value in Enum.GetValues(typeof(AvatarAnimation)))
            {
                Animations.Add(new AvatarAnimationEx(Value.ToString()));
            }
            Animation = Animations[AvatarAnimation.Idle.ToString()];
        }

        /// <summary>
        /// Plays an animation from its start, unless it is already playing.
        /// </summary>
        public void Play(AvatarAnimation Animation)
        {
            AvatarAnimationEx Next = Animations[Animation.ToString()];
            if (Next != this.Animation)
            {
                this.Animation = Next;
                Next.Reset();
            }
        }

        public void Update()
        {
            Animation.Update(Engine.GameTime.ElapsedGameTime);
        }

        public void Draw()
        {
            if (AvatarRenderer == null)
                return;

            Camera Camera = Engine.Services.GetService<Camera>();
            AvatarRenderer.World = Matrix.CreateScale(Scale) * RotationMatrix * Matrix.CreateTranslation(Position);
            AvatarRenderer.View = Camera.View;
            AvatarRenderer.Projection = Camera.Projection;
            AvatarRenderer.Draw(Animation.BoneTransforms, Animation.Expression);
        }
    }
}
