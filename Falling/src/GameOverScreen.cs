/*
 * Shown after a death when GameSystem.SaveHighScore returns false. LoadContent sets up a side
 * camera and a black background. On a new A press, Update plays the select sound and opens the
 * main menu.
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
    public class GameOverScreen : GameScreen
    {
        public GameOverScreen()
            : base("GameOverScreen")
        {
            LoadContent();
        }

        public void LoadContent()
        {
            Engine.Services.AddService(typeof(Camera), new SideCamera(this));
            Engine.BackgroundColor = Color.Black;

            GameSystem.Load();

            new Screen_Enter(this);
        }

        public override void Update()
        {
            PlayerIndex index;
            if (Engine.Input.IsAnyNewButtonPress(Buttons.A, out index))
            {
                // Removing the Camera service first lets the new MainMenuScreen register its own,
                // and this screen is disabled before the menu is built.
                Engine.Services.RemoveService(typeof(Camera));
                GameSystem.Selected.Play();
                this.Disable();
                Engine.CanPause = true;
                new MainMenuScreen();
            }

            base.Update();
        }

        public override void Draw()
        {
            base.Draw();
            Engine.DrawString("Ow no!", new Vector2(200, 50));
            Engine.DrawString("You didn't got", new Vector2(200, 150));
            Engine.DrawString("a highscore", new Vector2(200, 250));
        }
    }
}
