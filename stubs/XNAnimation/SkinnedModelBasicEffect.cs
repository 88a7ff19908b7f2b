// Stand-in for the XNAnimation skinned-animation library: the effect of a skinned mesh. It keeps
// the values set on it and draws nothing.
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace XNAnimation.Effects
{
    public class SkinnedModelBasicEffect : Effect
    {
        protected SkinnedModelBasicEffect(GraphicsDevice graphicsDevice, Effect clone)
            : base(graphicsDevice, clone)
        {
        }

        public Matrix World { get; set; }
        public Matrix View { get; set; }
        public Matrix Projection { get; set; }
        public Matrix[] Bones { get; set; }
    }
}
