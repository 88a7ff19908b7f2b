/*
 * Builds the local multiplayer lobby. Gamepads join one at a time by pressing Start, and the
 * screen starts a multiplayer game once at least two have joined. Each joined pad gets an avatar
 * that is scaled up, faces the camera, has no gravity, and is driven by its own menu input. The
 * avatars move inside four invisible, immovable boxes that fence the play area. The joined count
 * is kept in the static numberPlayers, which the game screen and NoHighScoreMulti read.
 * LoadContent rebuilds an avatar for every pad already counted, so coming back to the lobby
 * restores the same players. B returns to the main menu, and X starts the game.
 */
using SyvaTo;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using System.Collections.Generic;

namespace Falling
{
    public class LocalMultiLobby : GameScreen
    {
        PhysicActor Falling;

        Physics Physics;

        int selection;
        Input_MultiplayerMenu Move;

        PhysicActor leftWall;
        PhysicActor rightWall;
        PhysicActor upWall;
        PhysicActor downWall;

        /// <summary>
        /// Static so the count outlives this screen: MultiplayerGameScreen is built from it, and
        /// NoHighScoreMulti reuses it to restart. Nothing in this class ever lowers it.
        /// </summary>
        public static int numberPlayers = 0;

        /// <summary>
        /// Holds one entry per joined pad, in join order. Update uses it to pin each avatar to the
        /// Z = 0 plane.
        /// </summary>
        List<AvatarPlayer> Players = new List<AvatarPlayer>();

        public LocalMultiLobby()
            : base("LocalMultiLobby")
        {
            LoadContent();
            Engine.CanPause = false;
        }

        public void LoadContent()
        {
            // Each screen here registers its own SideCamera in LoadContent and removes the Camera
            // service before switching screens, so the next screen can register a new one.
            Physics = new Physics(this);

            Engine.Services.AddService(typeof(Camera), new SideCamera(this));
            Engine.CanPause = false;

            // Invisible walls: the top and bottom boxes are 40 wide at y = ±8, and the left and
            // right boxes are 20 tall at x = ±14. Together they enclose the area the avatars float
            // in.
            upWall = new PhysicActor(new BoxObject("Models\\sbox", new Vector3(40, 1, 1), new Vector3(0, 8, 0)), this);
            upWall.Visible = false;
            upWall.PhysicsObject.Immovable = true;
            downWall = new PhysicActor(new BoxObject("Models\\sbox", new Vector3(40, 1, 1), new Vector3(0, -8, 0)), this);
            downWall.Visible = false;
            downWall.PhysicsObject.Immovable = true;
            leftWall = new PhysicActor(new BoxObject("Models\\sbox", new Vector3(1, 20, 1), new Vector3(-14, 0, 0)), this);
            leftWall.Visible = false;
            leftWall.PhysicsObject.Immovable = true;
            rightWall = new PhysicActor(new BoxObject("Models\\sbox", new Vector3(1, 20, 1), new Vector3(14, 0, 0)), this);
            rightWall.Visible = false;
            rightWall.PhysicsObject.Immovable = true;

            // The title model is immovable and tilted 5° in pitch and 15° in roll.
            Falling = new PhysicActor(new BoxObject("Models\\Menu\\Falling", new Vector3(10, 1, 10), new Vector3(1.5f), new Vector3(-7, 2, -2)), this);
            Falling.PhysicsObject.Immovable = true;
            Falling.PhysicsObject.Rotation = Matrix.CreateFromYawPitchRoll(0, MathHelper.ToRadians(5), MathHelper.ToRadians(15));
            new Screen_Back(this);
            Engine.BackgroundColor = Color.Coral;

            // Each nested count check recreates avatars only for pads already counted. For
            // example, a count of 3 rebuilds pads One, Two and Three, but not Four.
            if (numberPlayers > 0)
            {
                AvatarPlayer player1 = new AvatarPlayer(this, PlayerIndex.One);
                player1.PhysicsObject.Scale = new Vector3(2f,2f,2f);
                // Gravity is off so the avatars float in the lobby instead of falling onto the
                // bottom wall. The 180° yaw turns each avatar to face the side camera.
                player1.PhysicsObject.Body.ApplyGravity = false;
                player1.Avatar.Rotation = new Vector3(0, MathHelper.ToRadians(180), 0);
                player1.Avatar.Scale = new Vector3(2f, 2f, 2f);
                player1.Input = new Input_MultiplayerMenu(player1);
                Players.Add(player1);
            }

            if (numberPlayers > 1)
            {
                AvatarPlayer player2 = new AvatarPlayer(this, PlayerIndex.Two);
                player2.PhysicsObject.Scale = new Vector3(2f, 2f, 2f);
                player2.PhysicsObject.Body.ApplyGravity = false;
                player2.Avatar.Rotation = new Vector3(0, MathHelper.ToRadians(180), 0);
                player2.Avatar.Scale = new Vector3(2f, 2f, 2f);
                player2.Input = new Input_MultiplayerMenu(player2);
                Players.Add(player2);
            }
            if (numberPlayers > 2)
            {
                AvatarPlayer player3 = new AvatarPlayer(this, PlayerIndex.Three);
                player3.PhysicsObject.Scale = new Vector3(2f, 2f, 2f);
                player3.PhysicsObject.Body.ApplyGravity = false;
                player3.Avatar.Rotation = new Vector3(0, MathHelper.ToRadians(180), 0);
                player3.Avatar.Scale = new Vector3(2f, 2f, 2f);
                player3.Input = new Input_MultiplayerMenu(player3);
                Players.Add(player3);
            }
            if (numberPlayers > 3)
            {
                AvatarPlayer player4 = new AvatarPlayer(this, PlayerIndex.Four);
                player4.PhysicsObject.Scale = new Vector3(2f, 2f, 2f);
                player4.PhysicsObject.Body.ApplyGravity = false;
                player4.Avatar.Rotation = new Vector3(0, MathHelper.ToRadians(180), 0);
                player4.Avatar.Scale = new Vector3(2f, 2f, 2f);
                player4.Input = new Input_MultiplayerMenu(player4);
                Players.Add(player4);
            }

        }

        public override void Update()
        {
            for (int count = 0; count < Players.Count; count++)
            {
                // Z is reset to 0 every frame so physics contact can never push an avatar out of
                // the 2D plane. X and Y stay free.
                Players[count].PhysicsObject.Body.Position = new Vector3(Players[count].PhysicsObject.Body.Position.X, Players[count].PhysicsObject.Body.Position.Y, 0);
            }
            PlayerIndex player;
            #region Controlling Players
            // A pad can join only when the count equals its index minus one. Pads must join in
            // order, so Start on pad Two does nothing until pad One has joined. A repeated Start
            // from an already joined pad is ignored.
            if (Engine.Input.IsNewButtonPress(Buttons.Start, PlayerIndex.One, out player))
            {
                if (numberPlayers == 0)
                {
                    GameSystem.Selected.Play();
                   AvatarPlayer player1 = new AvatarPlayer(this, PlayerIndex.One);
                    player1.PhysicsObject.Scale = new Vector3(2f,2f,2f);
                    player1.PhysicsObject.Body.ApplyGravity = false;
                    player1.Avatar.Rotation = new Vector3(0, MathHelper.ToRadians(180), 0);
                    player1.Avatar.Scale = new Vector3(2f, 2f, 2f);
                    player1.Input = new Input_MultiplayerMenu(player1);
                    numberPlayers = 1;
                Players.Add(player1);
                }
            }
            if (Engine.Input.IsNewButtonPress(Buttons.Start, PlayerIndex.Two, out player))
            {
                if (numberPlayers == 1)
                {
                    GameSystem.Selected.Play();
                    AvatarPlayer player2 = new AvatarPlayer(this, PlayerIndex.Two);
                    player2.PhysicsObject.Scale = new Vector3(2f, 2f, 2f);
                    player2.PhysicsObject.Body.ApplyGravity = false;
                    player2.Avatar.Rotation = new Vector3(0, MathHelper.ToRadians(180), 0);
                    player2.Avatar.Scale = new Vector3(2f, 2f, 2f);
                    player2.Input = new Input_MultiplayerMenu(player2);
                    numberPlayers = 2;
                Players.Add(player2);
                }
            }
            if (Engine.Input.IsNewButtonPress(Buttons.Start, PlayerIndex.Three, out player))
            {
                if (numberPlayers == 2)
                {
                    GameSystem.Selected.Play();
                    AvatarPlayer player3 = new AvatarPlayer(this, PlayerIndex.Three);
                    player3.PhysicsObject.Scale = new Vector3(2f, 2f, 2f);
                    player3.PhysicsObject.Body.ApplyGravity = false;
                    player3.Avatar.Rotation = new Vector3(0, MathHelper.ToRadians(180), 0);
                    player3.Avatar.Scale = new Vector3(2f, 2f, 2f);
                    player3.Input = new Input_MultiplayerMenu(player3);
                    numberPlayers = 3;
                Players.Add(player3);
                }
            }
            if (Engine.Input.IsNewButtonPress(Buttons.Start, PlayerIndex.Four, out player))
            {
                if (numberPlayers == 3)
                {
                    GameSystem.Selected.Play();
                    AvatarPlayer player4 = new AvatarPlayer(this, PlayerIndex.Four);
                    player4.PhysicsObject.Scale = new Vector3(2f, 2f, 2f);
                    player4.PhysicsObject.Body.ApplyGravity = false;
                    player4.Avatar.Rotation = new Vector3(0, MathHelper.ToRadians(180), 0);
                    player4.Avatar.Scale = new Vector3(2f, 2f, 2f);
                    player4.Input = new Input_MultiplayerMenu(player4);
                    numberPlayers = 4;
                Players.Add(player4);
                }
            }
            #endregion

            // Leaving with B keeps numberPlayers unchanged, so the next lobby rebuilt through
            // LoadContent shows the same players again.
            if (Engine.Input.IsAnyNewButtonPress(Buttons.B, out player))
            {
                GameSystem.Selected.Play();
                Engine.Services.RemoveService(typeof(Camera));
                Disable();
                new MainMenuScreen();
            }

            // X from any pad starts the game, but only once at least two players have joined. The
            // game is sized by the current count.
            if (numberPlayers >= 2)
            {
            if (Engine.Input.IsAnyNewButtonPress(Buttons.X, out player))
            {
                GameSystem.Selected.Play();
                Engine.Services.RemoveService(typeof(Camera));
                Disable();
                new MultiplayerGameScreen(numberPlayers);
            }
            }

            base.Update();

        }

        public override void Draw()
        {
            base.Draw();

                // The join prompt shows only while a slot is free. It names the next pad in order,
                // matching the rule in Update that only the next pad can join.
                if (numberPlayers < 4)
                {
                    Engine.DrawString("Join: Press", new Vector2(150, 50));
                    Engine.DrawButton("[START]", new Vector2(650, 50), 1f);
                    if (numberPlayers == 0)
                    {
                        Engine.DrawString("in the First GamePad", new Vector2(150, 120));
                    }

                    if (numberPlayers == 1)
                    {
                        Engine.DrawString("in the Second GamePad", new Vector2(150, 120));
                    }

                    if (numberPlayers == 2)
                    {
                        Engine.DrawString("in the Third GamePad", new Vector2(150, 120));
                    }

                    if (numberPlayers == 3)
                    {
                        Engine.DrawString("in the Fourth GamePad", new Vector2(150, 120));
                    }
                }

                // One player gets a "need more" message, and two or more get the start prompt.
                // With no players, neither line is shown.
                if (numberPlayers == 1)
                {
                    Engine.DrawString("Need 1 More Player", new Vector2(150, 600));
                }

                if (numberPlayers >= 2)
                {
                    Engine.DrawString("Press", new Vector2(150, 600));
                    Engine.DrawButton("[X]", new Vector2(400, 600), 1f);
                    Engine.DrawString("to start", new Vector2(500, 600));
                }
            
        }
    }
}
