/*
 * Shown after a death when GameSystem.SaveHighScore accepts the run's score. It sets up a side
 * camera and a black background and draws a congratulation. On a new A press from any pad it plays
 * the select sound and opens the main menu.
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
    public class GotHighScore : GameScreen
    {
        SpriteFont Font;

        public GotHighScore()
            : base("GotHighScore")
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
            // IsAnyNewButtonPress reacts to the first frame of a press on any pad, and the
            // matching index is not used.
            if (Engine.Input.IsAnyNewButtonPress(Buttons.A, out index))
            {
                GameSystem.Selected.Play();
                // The Camera service must be gone before MainMenuScreen is constructed, because
                // that screen's LoadContent adds a Camera of its own.
                Engine.Services.RemoveService(typeof(Camera));
                this.Disable();
                Engine.CanPause = true;
                new MainMenuScreen();
            }

            base.Update();
        }

        public override void Draw()
        {
            base.Draw();
            Engine.DrawString("Congratulations!", new Vector2(200, 50));
            Engine.DrawString("You Got a HighScore", new Vector2(200, 150));
            Engine.DrawString("Check it out in", new Vector2(200, 220));
            Engine.DrawString("the highscores menu", new Vector2(200, 300));
        }
    }
}
