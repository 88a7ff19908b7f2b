// Stand-in for the XNA Framework 3.1: avatars. A description is a byte array (valid when it has
// one); a renderer keeps the values set on it and draws nothing; an animation advances its position
// over a fixed length of one second and gives the 71 bones as identity transforms.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Microsoft.Xna.Framework.GamerServices
{
    public enum AvatarAnimationPreset
    {
        Celebrate, Clap, Wave,
        Stand0, Stand1, Stand2, Stand3, Stand4, Stand5, Stand6, Stand7,
        FemaleAngry, FemaleConfused, FemaleCry, FemaleIdleCheckNails, FemaleIdleFixShoe, FemaleIdleLookAround,
        FemaleIdleShiftWeight, FemaleLaugh, FemaleShocked, FemaleYawn,
        MaleAngry, MaleConfused, MaleCry, MaleIdleCheckHand, MaleIdleLookAround, MaleIdleShiftWeight,
        MaleIdleStretch, MaleLaugh, MaleSurprised, MaleYawn,
    }

    public enum AvatarEye { Neutral, Angry, Blink, Confused, Happy, Laughing, LookDown, LookLeft, LookRight, LookUp, Sad, Shocked, Sleeping, Yawning }
    public enum AvatarEyebrow { Neutral, Angry, Confused, Raised, Sad }
    public enum AvatarMouth { Neutral, Angry, Confused, Happy, Laughing, PhoneticAi, PhoneticDth, PhoneticEe, PhoneticFv, PhoneticL, PhoneticO, PhoneticW, Sad, Shocked }
    public enum AvatarRendererState { Loading, Ready, Unavailable }

    public struct AvatarExpression
    {
        public AvatarEye LeftEye { get; set; }
        public AvatarEye RightEye { get; set; }
        public AvatarEyebrow LeftEyebrow { get; set; }
        public AvatarEyebrow RightEyebrow { get; set; }
        public AvatarMouth Mouth { get; set; }
    }

    public class AvatarDescription
    {
        public AvatarDescription(byte[] data)
        {
            Description = data;
        }

        public byte[] Description { get; private set; }
        public bool IsValid { get { return Description != null; } }

        public static AvatarDescription CreateRandom()
        {
            return new AvatarDescription(new byte[0]);
        }

        /// <summary>Completes at once with the gamer's avatar (a random one for other gamers).</summary>
        public static IAsyncResult BeginGetFromGamer(Gamer gamer, AsyncCallback callback, object state)
        {
            SignedInGamer signedIn = gamer as SignedInGamer;
            return CompletedResult.Complete(signedIn != null ? signedIn.Avatar : CreateRandom(), callback, state);
        }

        public static AvatarDescription EndGetFromGamer(IAsyncResult result)
        {
            return (AvatarDescription)((CompletedResult)result).Result;
        }
    }

    public class AvatarRenderer : IDisposable
    {
        public const int BoneCount = 71;

        public AvatarRenderer(AvatarDescription avatarDescription)
            : this(avatarDescription, true)
        {
        }

        public AvatarRenderer(AvatarDescription avatarDescription, bool useLoadingEffect)
        {
            World = View = Projection = Matrix.Identity;
        }

        public Matrix World { get; set; }
        public Matrix View { get; set; }
        public Matrix Projection { get; set; }
        public Vector3 AmbientLightColor { get; set; }
        public Vector3 LightColor { get; set; }
        public Vector3 LightDirection { get; set; }
        public AvatarRendererState State { get { return AvatarRendererState.Ready; } }
        public bool IsDisposed { get; private set; }
        public ReadOnlyCollection<Matrix> BindPose { get { return AvatarAnimation.Identities(); } }

        /// <summary>Every bone hangs from the root (bone 0), which has no parent (-1).</summary>
        public ReadOnlyCollection<int> ParentBones
        {
            get
            {
                int[] parents = new int[BoneCount];
                parents[0] = -1;
                return new ReadOnlyCollection<int>(parents);
            }
        }

        public void Draw(IList<Matrix> bones, AvatarExpression expression) { }

        public void Dispose()
        {
            IsDisposed = true;
        }
    }

    public class AvatarAnimation : IDisposable
    {
        TimeSpan position;

        public AvatarAnimation(AvatarAnimationPreset animationPreset)
        {
            Length = TimeSpan.FromSeconds(1);
        }

        public TimeSpan Length { get; private set; }
        public AvatarExpression Expression { get { return new AvatarExpression(); } }
        public ReadOnlyCollection<Matrix> BoneTransforms { get { return Identities(); } }
        public bool IsDisposed { get; private set; }

        public TimeSpan CurrentPosition
        {
            get { return position; }
            set { position = value; }
        }

        /// <summary>Moves the position on; with loop it wraps past the end, else it stops at the end.</summary>
        public void Update(TimeSpan elapsedAnimationTime, bool loop)
        {
            position += elapsedAnimationTime;
            if (position >= Length)
                position = loop ? TimeSpan.FromTicks(position.Ticks % Length.Ticks) : Length;
        }

        public void Dispose()
        {
            IsDisposed = true;
        }

        internal static ReadOnlyCollection<Matrix> Identities()
        {
            Matrix[] bones = new Matrix[AvatarRenderer.BoneCount];
            for (int i = 0; i < bones.Length; i++)
                bones[i] = Matrix.Identity;
            return new ReadOnlyCollection<Matrix>(bones);
        }
    }
}
