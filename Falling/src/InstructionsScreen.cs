/*
 * Shows the controls, reached from the game screen before a run starts. On a new B press it plays
 * the select sound and starts a fresh NormalGameScreen rather than going to the main menu.
 */
#region Using Statements
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using SyvaTo;
#endregion

namespace Falling
{
    public class InstructionsScreen : GameScreen
    {
        public InstructionsScreen()
            : base("InstructionsScreen")
        {
            new Screen_Back(this);
        }

        public override void Update()
        {
            Engine.BackgroundColor = Color.Black;
            PlayerIndex index;
            if (Engine.Input.IsAnyNewButtonPress(Buttons.B, out index))
            {
                GameSystem.Selected.Play();
                this.Disable();
                // No Camera service is added here, so nothing has to be removed before
                // NormalGameScreen registers its camera.
                new NormalGameScreen();
            }

            base.Update();
        }

        public override void Draw()
        {
            base.Draw();
            Engine.DrawButton("[LTHUMB]", new Vector2(100, 50), 0.7f);
            Engine.DrawString("Move", new Vector2(250, 50), Color.White);
            Engine.DrawButton("[X]", new Vector2(100, 300), 1f);
            Engine.DrawString("Energy(Turbo)", new Vector2(250, 300), Color.White);
        }
    }
}
