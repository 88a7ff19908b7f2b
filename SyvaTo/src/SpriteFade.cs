/*
 * A texture sprite whose alpha pulses. Update counts down a delay, and each time it runs out it
 * steps the alpha by 3, reverses direction at 0 or 255 and counts each reversal in FadedTimes.
 * Draw renders the texture at the screen's top-left at its own size, in its own SpriteBatch pass.
 */
using System;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
namespace SyvaTo
{
    public class SpriteFade : Sprite
    {
        private int AlphaValue = 1;
        public int FadedTimes;
        private int FadeIncrement = 3;
        private double FadeDelay = 0.035;

        public SpriteFade(String TextureName, Vector2 Position,double velocity)
            : base(TextureName,Position)
        {
            this.FadeDelay = velocity;
            // Velocity is the delay reloaded after each step; the two-argument constructor leaves
            // it at 0, so after the first 0.035 seconds a step happens on every Update.
            Velocity = velocity;
        }


        public SpriteFade(String TextureName, Vector2 Position)
            : base(TextureName, Position)
        {

        }

        private double Velocity;
        public override void Update()
        {
            this.FadeDelay -= Engine.GameTime.ElapsedGameTime.TotalSeconds;

            if (this.FadeDelay <= 0)
            {
                this.FadeDelay = Velocity;
                AlphaValue += this.FadeIncrement;
                // Alpha starts at 1 and rises 1, 4, …, 253, 256, where the direction reverses;
                // Draw clamps the value to 0..255.
                if (AlphaValue >= 255 || AlphaValue <= 0)
                {
                    this.FadeIncrement *= -1;
                    this.FadedTimes++;
                }
            }
        }

        public override void Draw()
        {
            Engine.SpriteBatch.Begin();
            Engine.SpriteBatch.Draw(Texture,
                new Rectangle(0,0,this.Texture.Width,this.Texture.Height) , 
                new Color(255, 255, 255, (byte)MathHelper.Clamp(AlphaValue, 0, 255)));

            Engine.SpriteBatch.End();
        }
    }
}
