using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace IxvoRio
{
    /// <summary>
    /// Physics debug view (F5): the boxes handed to DrawAabb during a frame are gathered as lines
    /// and drawn with the current camera while Enabled. The game clears them once per race update.
    /// </summary>
    public class DebugPhysics : DrawableGameComponent
    {
        List<VertexPositionColor> vertexData = new List<VertexPositionColor>();
        BasicEffect effect;
        VertexDeclaration vertexDeclaration;

        public DebugPhysics(Game _game)
            : base(_game)
        {
        }

        protected override void LoadContent()
        {
            GraphicsDevice device = ((Game)base.Game).Graphics;
            effect = new BasicEffect(device, null);
            effect.VertexColorEnabled = true;
            vertexDeclaration = new VertexDeclaration(device, VertexPositionColor.VertexElements);
            base.LoadContent();
        }

        /// <summary>
        /// Adds the twelve edges of the axis-aligned box from min to max.
        /// </summary>
        public void DrawAabb(Vector3 min, Vector3 max, Color color)
        {
            if (!Enabled)
                return;
            Vector3[] c = new Vector3[8];
            for (int i = 0; i < 8; i++)
                c[i] = new Vector3((i & 1) == 0 ? min.X : max.X, (i & 2) == 0 ? min.Y : max.Y, (i & 4) == 0 ? min.Z : max.Z);
            // corners that differ in one bit share an edge
            for (int i = 0; i < 8; i++)
                for (int bit = 1; bit < 8; bit <<= 1)
                    if ((i & bit) == 0)
                    {
                        vertexData.Add(new VertexPositionColor(c[i], color));
                        vertexData.Add(new VertexPositionColor(c[i | bit], color));
                    }
        }

        public void ClearVertexData()
        {
            vertexData.Clear();
        }

        public override void Draw(GameTime gameTime)
        {
            if (!Enabled || vertexData.Count == 0)
                return;
            Game game = (Game)base.Game;
            game.Graphics.VertexDeclaration = vertexDeclaration;
            effect.World = Matrix.Identity;
            effect.View = game.Camera.View;
            effect.Projection = game.Camera.Projection;
            effect.Begin();
            foreach (EffectPass pass in effect.CurrentTechnique.Passes)
            {
                pass.Begin();
                game.Graphics.DrawUserPrimitives(PrimitiveType.LineList, vertexData.ToArray(), 0, vertexData.Count / 2);
                pass.End();
            }
            effect.End();
            base.Draw(gameTime);
        }
    }
}
