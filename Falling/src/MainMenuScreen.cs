/*
 * Runs the main menu as a small physics scene: the player's avatar floats with gravity off inside
 * four invisible, immovable walls, and each menu entry is an immovable box model. A collision
 * callback on the avatar's skin stores which entry it is touching in selection. Update acts on
 * that value when A is newly pressed, then clears it. Every choice that opens another screen plays
 * the select sound, removes the Camera service, disables this screen and builds the next one. The
 * buy entry exists only in trial mode.
 */
#region Using Statements
using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using SyvaTo;
using JigLibX.Physics;
using Microsoft.Xna.Framework.Media;
using Microsoft.Xna.Framework.GamerServices;
using JigLibX.Collision;

#endregion

namespace Falling
{
    public class MainMenuScreen : GameScreen
    {
        AvatarPlayer Player;

        PhysicActor SinglePlayer;

        PhysicActor Multiplayer;

        PhysicActor HighScores;

        PhysicActor Credits;

        PhysicActor BuyGame;

        PhysicActor Exit;

        PhysicActor leftWall;

        PhysicActor rightWall;

        PhysicActor upWall;

        PhysicActor downWall;

        PhysicActor Falling;

        Physics Physics;

        /// <summary>
        /// Menu choice set by Collision: 0 none, 1 single player, 2 multiplayer, 3 exit, 4 high
        /// scores, 5 credits, 6 buy. Update clears it every frame, so A only acts on an entry
        /// touched since the last clear.
        /// </summary>
        int selection = 0;

        Input_MainMenu Move;

        /// <summary>
        /// Set when multiplayer is chosen in trial mode and never cleared here, so the warning
        /// stays drawn until the screen is left.
        /// </summary>
        bool TrialMode = false;
        
        public bool Initialized = false;


        public MainMenuScreen()
            : base("MainMenuScreen")
        {
            LoadContent();
            if (MediaPlayer.State == MediaState.Stopped)
            {
            }
        }

        public void LoadContent()
        {
            Physics = new Physics(this);
            Engine.Services.AddService(typeof(Camera), new SideCamera(this));

            Player = new AvatarPlayer(this, Engine.Index);
            Player.PhysicsObject.Scale = new Vector3(2, 2, 2);
            // Without gravity the avatar stays wherever input and collisions leave it, so it can
            // hover over any entry.
            Player.PhysicsObject.Body.ApplyGravity = false;
            Player.Avatar.Rotation = new Vector3(0, MathHelper.ToRadians(180), 0);
            Player.PhysicsObject.CollisionSkin.callbackFn += new CollisionCallbackFn(Collision);
            Player.Avatar.Scale = new Vector3(2, 2, 2);

            // The four hidden walls at y = 8 and -8 and at x = 14 and -14 box the avatar in.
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

            SinglePlayer = new PhysicActor(new BoxObject("Models\\Menu\\singleplayer",new Vector3(10,2,10), new Vector3(1,1,1), new Vector3(7,5,-2)),this);
            SinglePlayer.PhysicsObject.Immovable = true;

            Multiplayer = new PhysicActor(new BoxObject("Models\\Menu\\Multiplayer", new Vector3(10, 2, 10), new Vector3(1, 1, 1), new Vector3(7, 1.5f, -2)), this);
            Multiplayer.PhysicsObject.Immovable = true;

            // BuyGame is created only in trial mode and stays null otherwise, so Collision reads
            // it only under the same check.
            if (Guide.IsTrialMode)
            {
                BuyGame = new PhysicActor(new BoxObject("Models\\Menu\\Buy", new Vector3(10, 2, 10), new Vector3(1, 1, 1), new Vector3(-8, -3.3f, -2)), this);
                BuyGame.PhysicsObject.Immovable = true;
            }

            Credits = new PhysicActor(new BoxObject("Models\\Menu\\Credits", new Vector3(10, 2, 10), new Vector3(1, 1, 1), new Vector3(-8, -5.5f, -2)), this);
            Credits.PhysicsObject.Immovable = true;

            HighScores = new PhysicActor(new BoxObject("Models\\Menu\\Highscores", new Vector3(10, 2, 10), new Vector3(1, 1, 1), new Vector3(6, -2, -2)), this);
            HighScores.PhysicsObject.Immovable = true;

            Exit = new PhysicActor(new BoxObject("Models\\Menu\\Exit", new Vector3(10, 2, 10), new Vector3(1, 1, 1), new Vector3(7, -7, -2)), this);
            Exit.PhysicsObject.Immovable = true;

            Falling = new PhysicActor(new BoxObject("Models\\Menu\\Falling", new Vector3(10, 1, 10), new Vector3(1.5f,1.5f,1.5f), new Vector3(-7, 1.5f, -2)), this);
            Falling.PhysicsObject.Immovable = true;
            // Tilts the title box 5 degrees in pitch and 15 in roll.
            Falling.PhysicsObject.Rotation = Matrix.CreateFromYawPitchRoll(0, MathHelper.ToRadians(5), MathHelper.ToRadians(15));

            Move = new Input_MainMenu(Player);
            new Screen_Enter(this);
            new Screen_Move(this);

            Engine.BackgroundColor = Color.Coral;
            // Pausing is off on the menu; the single player, multiplayer, exit, high scores and
            // credits paths each turn it back on.
            Engine.CanPause = false;

            Initialized = true;
        }

        /// <summary>
        /// In JigLibX, returning false skips the physical response, so the avatar passes through an
        /// entry while the entry is recorded, and the first matching skin wins. The walls match
        /// nothing and return true, so they stop the avatar. The title box is passable only outside
        /// trial mode.
        /// </summary>
        bool Collision(CollisionSkin skin0, CollisionSkin skin1)
        {
            if (skin1.Equals(SinglePlayer.PhysicsObject.CollisionSkin))
            {
                selection = 1;
                return false;
            }

            if (skin1.Equals(Multiplayer.PhysicsObject.CollisionSkin))
            {
                selection = 2;
                return false;
            }

            if (skin1.Equals(Exit.PhysicsObject.CollisionSkin))
            {
                selection = 3;
                return false;
            }

            if (skin1.Equals(HighScores.PhysicsObject.CollisionSkin))
            {
                selection = 4;
                return false;
            }

            if (skin1.Equals(Credits.PhysicsObject.CollisionSkin))
            {
                selection = 5;
                return false;
            }

            if (Guide.IsTrialMode)
            {
                if (skin1.Equals(BuyGame.PhysicsObject.CollisionSkin))
                {
                    selection = 6;
                    return false;
                }
            }
            else
            {
                if (skin1.Equals(Falling.PhysicsObject.CollisionSkin))
                {
                    return false;
                }
            }

            return true;
        }

        public override void Update()
        {
            // Resets the body to z = 0 every frame, keeping the avatar at that depth whatever
            // collision responses do.
            Player.PhysicsObject.Body.Position = new Vector3(Player.PhysicsObject.Body.Position.X, Player.PhysicsObject.Body.Position.Y, 0);

            PlayerIndex index;
            if (Engine.Input.IsAnyNewButtonPress(Buttons.A, out index))
            {
                // Single player and high scores also stop the menu music before switching screens.
                if (selection == 1)
                {
                    Engine.CanPause = true;
                    MediaPlayer.Stop();
                    GameSystem.Selected.Play();
                    Engine.Services.RemoveService(typeof(Camera));
                    this.Disable();
                    new NormalGameScreen();
                }

                else if (selection == 2)
                {
                    // In trial mode the multiplayer entry only raises the on-screen warning and
                    // stays on this screen.
                    if (!Guide.IsTrialMode)
                    {
                        Engine.CanPause = true;
                        GameSystem.Selected.Play();
                        Engine.Services.RemoveService(typeof(Camera));
                        this.Disable();
                        new LocalMultiLobby();
                    }
                    else
                    {
                        Engine.CanPause = true;
                        TrialMode = true;
                    }
                }

                else if (selection == 3)
                {
                    Engine.CanPause = true;
                    GameSystem.Selected.Play();
                    // Exit ends the game directly, without disabling the screen or removing the
                    // camera.
                    GameSystem.Game.Exit();
                }

                else if (selection == 4)
                {
                    Engine.CanPause = true;
                    MediaPlayer.Stop();
                    GameSystem.Selected.Play();
                    Engine.Services.RemoveService(typeof(Camera));
                    this.Disable();
                    new HighScoresMenuScreen();
                }

                else if (selection == 5)
                {
                    Engine.CanPause = true;
                    GameSystem.Selected.Play();
                    Engine.Services.RemoveService(typeof(Camera));
                    this.Disable();
                    new Credits();
                }

                else if (selection == 6)
                {
                    if (Guide.IsTrialMode)
                    {
                        // Any exception from opening the marketplace is swallowed, leaving the
                        // menu as it was.
                        try
                        {
                            GameSystem.Selected.Play();
                            Microsoft.Xna.Framework.GamerServices.Guide.ShowMarketplace(Engine.Index);
                        }
                        catch { }
                    }
                }
            }

            // Cleared after the A check so a contact from an earlier frame can't trigger an entry
            // on a later press.
            selection = 0;

            base.Update();
        }

        public override void Draw()
        {

            base.Draw();

            if(TrialMode)
                Engine.DrawString("No Multiplayer in Trial Mode", new Vector2(10, 300));
        }

    }
}
