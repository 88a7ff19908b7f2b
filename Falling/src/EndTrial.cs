/*
 * Shows the trial notice after a trial-mode run reaches its depth limit. LoadContent registers a
 * side camera, sets a black background and loads the shared game state. Update then waits for a
 * new A press from any pad to return to the main menu.
 */
#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using SyvaTo;
using JigLibX.Physics;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using JigLibX.Collision;
#endregion

namespace Falling
{
    public class EndTrial : GameScreen
    {
        SpriteFont Font;

        public EndTrial()
            : base("EndTrial")
        {
            LoadContent();
        }

        public void LoadContent()
        {
            Engine.Services.AddService(typeof(Camera), new SideCamera(this));
            Engine.BackgroundColor = Color.Black;

            Font = Engine.Content.Load<SpriteFont>("Fonts\\EngineFontTwo");

            GameSystem.Load();

            new Screen_Enter(this);
        }

        public override void Update()
        {
            PlayerIndex index;
            if (Engine.Input.IsAnyNewButtonPress(Buttons.A, out index))
            {
                // The Camera service comes off before MainMenuScreen is built, since that screen's
                // LoadContent registers its own Camera.
                Engine.Services.RemoveService(typeof(Camera));
                this.Disable();
                new MainMenuScreen();
            }

            base.Update();
        }

        public override void Draw()
        {
            base.Draw();
            // Text positions are fixed screen pixels, with no scaling for resolution.
            Engine.DrawString("Trial Mode!", new Vector2(200, 50));
            Engine.DrawString("Just 100 Meters", new Vector2(200, 150));
            Engine.DrawString("Buy the full version", new Vector2(200, 220));
            Engine.DrawString("for only 80 ms points", new Vector2(200, 300));
            Engine.DrawString("Only on XBOX Live", new Vector2(200, 500));
        }
    }
}
