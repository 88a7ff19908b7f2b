/*
 * Shows the name of the winner of a multiplayer game in which no score made the high-score table.
 * Start goes back to LocalMultiLobby, which rebuilds the joined avatars from the static player
 * count. Back starts a new MultiplayerGameScreen with that same count. LoadContent also reloads
 * the saved high scores into GameSystem.
 */
using SyvaTo;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;

namespace Falling
{
    public class NoHighScoreMulti : GameScreen
    {

        SpriteFont Font;
        string WinnerName;
        public NoHighScoreMulti(string winnerName)
            : base("NoHighScoreMulti")
        {
            this.WinnerName = winnerName;
            LoadContent();
            Engine.CanPause = false;
        }

        public void LoadContent()
        {
            Engine.Services.AddService(typeof(Camera), new SideCamera(this));
            Engine.BackgroundColor = Color.Black;
            Font = Engine.Content.Load<SpriteFont>("Fonts\\EngineFontTwo");
            // This refreshes GameSystem.HighScores from storage when the screen opens. If the file
            // cannot be read, it falls back to the placeholder or newly written entries.
            GameSystem.Load();
            new Screen_Button("[START]", "Lobby", ButtonPosition.Bottom, this);
            new Screen_Button("[BACK]", "Restart", ButtonPosition.MiddleLeft, this);
        }

        public override void Update()
        {
            PlayerIndex player;
            // Both buttons are accepted from any pad. Each handler removes the camera this screen
            // registered before the next screen adds its own.
            if (Engine.Input.IsAnyNewButtonPress(Buttons.Start, out player))
            {
                GameSystem.Selected.Play();
                Engine.Services.RemoveService(typeof(Camera));
                Disable();
                new LocalMultiLobby();
            }

            if (Engine.Input.IsAnyNewButtonPress(Buttons.Back, out player))
            {
                GameSystem.Selected.Play();
                Engine.Services.RemoveService(typeof(Camera));
                Disable();
                // Restarts the game with the player count stored by the lobby, so the same pads
                // play again without rejoining.
                new MultiplayerGameScreen(LocalMultiLobby.numberPlayers);
            }
            base.Update();
        }

        public override void Draw()
        {
            base.Draw();
            Engine.DrawString("No one got a highscore!",new Vector2(200,100));
            Engine.DrawString("But, " + WinnerName, new Vector2(200, 300));
            Engine.DrawString("won the game!", new Vector2(200, 380));
        }
    }
}
