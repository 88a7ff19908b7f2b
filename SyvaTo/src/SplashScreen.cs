using Microsoft.Xna.Framework;

namespace SyvaTo
{
    /// <summary>
    /// Shows a logo fading in and out once, then leaves the screen list.
    /// </summary>
    public class SplashScreen : GameScreen
    {
        SpriteFadePlayer Logo;
        bool Finished = false;

        public SplashScreen(string TextureName)
            : base("SplashScreen")
        {
            Logo = new SpriteFadePlayer(new SpriteFade(TextureName, Vector2.Zero), this);
        }

        public override void Update()
        {
            base.Update();
            // The fade turns at full alpha and again at none, so two turns make one in and out.
            if (!Finished && Logo.Sprite.FadedTimes >= 2)
            {
                Finished = true;
                this.Disable();
            }
        }

        public bool IsFinished()
        {
            return Finished;
        }
    }
}
