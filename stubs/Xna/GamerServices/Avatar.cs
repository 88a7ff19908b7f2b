// Stand-in for the XNA Framework 3.1: avatars. A description is a byte array (valid when it has
// one); a renderer keeps the values set on it and draws nothing.
using System.Collections.Generic;

namespace Microsoft.Xna.Framework.GamerServices
{
    public struct AvatarExpression
    {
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
    }

    public class AvatarRenderer
    {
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

        public void Draw(IList<Matrix> bones, AvatarExpression expression) { }
    }
}
