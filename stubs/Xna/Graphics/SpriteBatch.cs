// Stand-in for the XNA Framework 3.1: SpriteBatch and SpriteFont. Nothing is drawn: Draw does
// nothing, and DrawString hands its text to the text screen (TextScreen), which prints each
// frame's strings. A SpriteFont measures text with a fixed advance per character.
using System;

namespace Microsoft.Xna.Framework.Graphics
{
    public class SpriteFont
    {
        /// <summary>Width of every character, in pixels.</summary>
        const float Advance = 16f;

        internal SpriteFont()
        {
            LineSpacing = 32;
        }

        public int LineSpacing { get; set; }

        /// <summary>Width: characters of the longest line times the advance; height: lines times LineSpacing.</summary>
        public Vector2 MeasureString(string text)
        {
            if (text.Length == 0)
                return Vector2.Zero;
            string[] lines = text.Replace("\r", "").Split('\n');
            int longest = 0;
            foreach (string line in lines)
                longest = Math.Max(longest, line.Length);
            return new Vector2(longest * Advance, lines.Length * LineSpacing);
        }
    }

    public class SpriteBatch : GraphicsResource
    {
        public SpriteBatch(GraphicsDevice graphicsDevice)
        {
            GraphicsDevice = graphicsDevice;
        }

        public void Begin() { }
        public void Begin(SpriteBlendMode blendMode) { }
        public void Begin(SpriteBlendMode blendMode, SpriteSortMode sortMode, SaveStateMode stateMode) { }
        public void End() { }

        public void Draw(Texture2D texture, Vector2 position, Color color) { }
        public void Draw(Texture2D texture, Rectangle destinationRectangle, Color color) { }

        public void DrawString(SpriteFont spriteFont, string text, Vector2 position, Color color)
        {
            TextScreen.Text(text);
        }

        public void DrawString(SpriteFont spriteFont, string text, Vector2 position, Color color, float rotation, Vector2 origin, float scale, SpriteEffects effects, float layerDepth)
        {
            TextScreen.Text(text);
        }
    }
}
