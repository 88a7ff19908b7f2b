/*
 * Wraps a SpriteFade as a screen component so that the screen's update and draw passes reach it.
 * Each pass runs the sprite's own step before the base Component's.
 */
using Microsoft.Xna.Framework;
using JigLibX.Physics;
using JigLibX.Collision;
using SyvaTo;

namespace SyvaTo
{
    public class SpriteFadePlayer : Component
    {
        public SpriteFade Sprite;

        public SpriteFadePlayer(SpriteFade Sprite, GameScreen Parent)
            : base(GenerateRandomName(), Parent)
        {
            this.Sprite = Sprite;
        }

        public override void Update()
        {
            Sprite.Update();
            base.Update();
        }

        public override void Draw()
        {
            Sprite.Draw();
            base.Draw();
        }

    }
}
