/*
 * Result screen after a local multiplayer round whose winner made the high score table: it shows
 * the winner's name with a congratulation and offers two exits. Start returns to a new
 * LocalMultiLobby, and Back starts a fresh MultiplayerGameScreen with the lobby's player count.
 * Both exits play the select sound, remove the Camera service this screen registered and turn
 * pausing back on.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using JigLibX.Collision;
using SyvaTo;

namespace Falling
{
    public class GotHighScoreMulti : GameScreen
    {
        SpriteFont Font;
        string WinnerName;

        public GotHighScoreMulti(string winnerName)
            : base("GotHighScoreMulti")
        {
            WinnerName = winnerName;
            LoadContent();
        }

        public void LoadContent()
        {
            // The camera is registered here and removed on either exit, so the next screen can add
            // its own Camera service.
            Engine.Services.AddService(typeof(Camera), new SideCamera(this));
            Engine.BackgroundColor = Color.Black;
            Font = Engine.Content.Load<SpriteFont>("Fonts\\EngineFontTwo");
            GameSystem.Load();
            new Screen_Button("[START]", "Lobby", ButtonPosition.Top, this);
            new Screen_Button("[BACK]", "Restart", ButtonPosition.Bottom, this);
        }

        public override void Update()
        {
            PlayerIndex playerIndex;

            if (Engine.Input.IsAnyNewButtonPress(Buttons.Start, out playerIndex))
            {
                GameSystem.Selected.Play();
                Engine.Services.RemoveService(typeof(Camera));
                this.Disable();
                Engine.CanPause = true;
                new LocalMultiLobby();
            }
            if (Engine.Input.IsAnyNewButtonPress(Buttons.Back, out playerIndex))
            {
                GameSystem.Selected.Play();
                Engine.Services.RemoveService(typeof(Camera));
                this.Disable();
                 Engine.CanPause = true;
                // The player count comes from the static LocalMultiLobby.numberPlayers, so the
                // rematch uses whatever count the lobby last set.
                new MultiplayerGameScreen(LocalMultiLobby.numberPlayers);
            }
            base.Update();
        }

        public override void Draw()
        {
            base.Draw();
            Engine.DrawString("Congratulations!", new Vector2(200, 50));
            Engine.DrawString(WinnerName, new Vector2(200, 150));
            Engine.DrawString("got a highscore", new Vector2(200, 230));
            Engine.DrawString("Check it out in", new Vector2(200, 400));
            Engine.DrawString("the highscores menu", new Vector2(200, 480));
        }
    }
}
