/*
 * Holds a string, a screen position and a colour, and draws the string with a shared SpriteBatch
 * and font. Each draw call wraps itself in its own Begin and End pair, so it can be called outside
 * any other sprite batch.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace IxvoRio
{
    class Text
    {
        SpriteBatch spriteBatch;
        SpriteFont spriteFont;
        string textString;
        Vector2 textPosition;
        Color textColor;

        public string TextString
        {
            get { return textString; }
            set { textString = value; }
        }

        public Vector2 TextPosition
        {
            get { return textPosition; }
            set { textPosition = value; }
        }

        public Color TextColor
        {
            get { return textColor; }
            set { textColor = value; }
        }

        public Text(string _text, SpriteBatch _spriteBatch, SpriteFont _spriteFont, Vector2 _position)
        {
            this.spriteBatch = _spriteBatch;
            this.spriteFont = _spriteFont;
            this.textString = _text;
            // The colour defaults to black until TextColor is set.
            this.textColor = Color.Black;
            this.textPosition = _position;
        }

        public void draw()
        {                     
            // SaveState restores the device state after End, so 3D drawing that follows keeps its
            // own settings. Immediate mode sends the string to the device at once.
            spriteBatch.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.Immediate, SaveStateMode.SaveState);

            spriteBatch.DrawString(spriteFont, textString, textPosition, textColor);

            spriteBatch.End();
        }
    }
}
