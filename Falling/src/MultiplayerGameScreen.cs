/*
 * Local multiplayer round of a falling game. The screen waits for Start, then moves the camera,
 * walls and both killers down at a fixed rate every frame while players drop through rows of
 * platforms. Platform batches are generated ahead of the camera and discarded once they scroll far
 * enough above it. Per-pad collision callbacks take a player out on contact with a killer, and
 * Update then removes that avatar from the scene. When one player remains, the camera's depth
 * becomes the winner's score and the screen hands off to a high score or no-high-score screen.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;
using JigLibX.Geometry;
using JigLibX.Collision;
using JigLibX.Physics;
using Microsoft.Xna.Framework.GamerServices;
using SyvaTo;

namespace Falling
{
    /// <summary>
    /// Play screen for up to four local players. Platforms, walls, spike ceiling and kill floor are
    /// all immovable physics actors, and the players are the only bodies the physics moves; the
    /// walls and killers are carried down with the camera.
    /// </summary>
    public class MultiplayerGameScreen : GameScreen
    {
        private int numberPlayers;
        /// <summary>
        /// Players still in the round, in pad order at first. TakeOut removes entries, and Update
        /// disables any AvatarPlayer component not found here.
        /// </summary>
        private List<AvatarPlayer> Players = new List<AvatarPlayer>();
        private PhysicActor RightWall;
        private PhysicActor LeftWall;
        private PhysicActor Ground;
        /// <summary>
        /// Platforms currently in the scene. Deleting collects the ones to drop, so ActualBlocks
        /// isn't modified while it is being enumerated.
        /// </summary>
        List<PhysicActor> ActualBlocks = new List<PhysicActor>();
        List<PhysicActor> Deleting = new List<PhysicActor>();
        private PhysicActor UpKiller;
        private PhysicActor DownKiller;
        private Physics Physics;
        private Input_NormalGame Move;
        private SideCamera Camera;
        private bool Started = false;
        private Random Random;
        /// <summary>
        /// Descent per 60th of a second: 0.05 units a frame at 60 fps, which is 3 units a second.
        /// </summary>
        float velocity = 0.05f;
        private float Time;
        private bool Created;
        private bool Dead;
        /// <summary>
        /// Position of the lowest platform made so far; the next batch starts 5 units below it.
        /// </summary>
        Microsoft.Xna.Framework.Vector3 LastBoxPosition = new Microsoft.Xna.Framework.Vector3(0, 0, 0);
        /// <summary>
        /// Batch counter passed to CriarBlocos, where it picks the colour of each new batch.
        /// </summary>
        int level = 0;
        protected int boost;
        private Texture2D mHealthBar;
        /// <summary>
        /// Field initializers run before the base GameScreen constructor, so Engine.Content must
        /// already be able to load this sound when the screen is created.
        /// </summary>
        SoundEffect DieSound = Engine.Content.Load<SoundEffect>("Falling\\Sounds\\floor");
        private string WinnerName;
        private Screen_Button Start_Button;
        public MultiplayerGameScreen(int numberPlayers)
            : base("MultiplayerGameScreen")
        {
            // Start begins the round here, so it only pauses once the round has started. The
            // shoulder-button exit in OverrideUpDraw only runs while Engine.Paused is set.
            Engine.CanPause = false; 
            this.numberPlayers = numberPlayers;
            LoadContent();
        }
        public void LoadContent()
        {
            Physics = new Physics(this);
            Camera = new SideCamera(this);
            Engine.Services.AddService(typeof(Camera), Camera);

            // The walls sit at x = 13 and x = -13, each 1 wide, 25 tall and 10 deep, and move down
            // with the camera once the round starts. They are hidden but still collide.
            RightWall = new PhysicActor(new BoxObject("Models\\Sbox",
              new Vector3(1, 25, 10), new Vector3(1, 25, 10), new Vector3(13, 0, 0)), this);


            RightWall.PhysicsObject.Immovable = true;

            RightWall.Visible = false;

            LeftWall = new PhysicActor(new BoxObject("Models\\sbox",
            new Vector3(1, 25, 10), new Vector3(1, 25, 10), new Vector3(-13, 0, 0)), this);

            LeftWall.PhysicsObject.Immovable = true;

            LeftWall.Visible = false;
          
            // Starting platform under the spawn points. It is not added to ActualBlocks, so the
            // cleanup pass never disables it.
            Ground = new PhysicActor(new BoxObject("Models\\sbox",
                 new Vector3(5, 1, 10), new Vector3(5, 1, 10), new Vector3(0, 0, 0)), this);
            Ground.PhysicsObject.Immovable = true;

            // The spike ceiling at y = 10 and the kill floor at y = -10 start 20 units apart and
            // keep that gap as both move down with the camera. Touching either one takes a player
            // out.
            UpKiller = new PhysicActor(new BoxObject("Models\\espinhos",
           new Vector3(25, 4, 1), new Vector3(1, 1, 1), new Vector3(0, 10, 0)), this);
            UpKiller.PhysicsObject.Immovable = true;

            DownKiller = new PhysicActor(new BoxObject("Models\\sbox",
                new Vector3(25, 1, 1), new Vector3(25, 1, 1), new Vector3(0, -10, 0)), this);
            DownKiller.PhysicsObject.Immovable = true;

            Random = new Random();

            // The first batch, at level 0, runs from y = -5 down to y = -105 because
            // LastBoxPosition starts at the origin.
            CriarBlocos(0);


            mHealthBar = Engine.Content.Load<Texture2D>("HealthBar");

            ///// Avatares ///// 
            if (numberPlayers >= 1)
            {
                // Players spawn at x = -2, -1, 1 and 2 at y = 2, above Ground. Each pad gets its
                // own collision callback so a hit can be tied to its index.
                AvatarPlayer Player1;
                Player1 = new AvatarPlayer(this, PlayerIndex.One);
                Player1.PhysicsObject.Position = new Vector3(-2, 2, 0);
                Player1.PhysicsObject.Scale = new Vector3(2, 2, 2);
                Player1.PhysicsObject.CollisionSkin.callbackFn +=
                     new CollisionCallbackFn(this.CollisionOne);
                Player1.Avatar.Scale = new Vector3(2, 2, 2);
                this.Players.Add(Player1);
            }
            if (numberPlayers >= 2)
            {
                AvatarPlayer Player2;
                Player2 = new AvatarPlayer(this, PlayerIndex.Two);
                Player2.PhysicsObject.Position = new Vector3(-1, 2, 0);
                Player2.PhysicsObject.Scale = new Vector3(2, 2, 2);
                Player2.PhysicsObject.CollisionSkin.callbackFn +=
                     new CollisionCallbackFn(this.CollisionTwo);
                Player2.Avatar.Scale = new Vector3(2, 2, 2);
                this.Players.Add(Player2);
            }
            if (numberPlayers >= 3)
            {
                AvatarPlayer Player3;
                Player3 = new AvatarPlayer(this, PlayerIndex.Three);
                Player3.PhysicsObject.Position = new Vector3(1, 2, 0);
                Player3.PhysicsObject.Scale = new Vector3(2, 2, 2);
                Player3.PhysicsObject.CollisionSkin.callbackFn +=
                      new CollisionCallbackFn(this.CollisionThree);
                Player3.Avatar.Scale = new Vector3(2, 2, 2);
                this.Players.Add(Player3);
            }
            if (numberPlayers >= 4)
            {
                AvatarPlayer Player4;
                Player4 = new AvatarPlayer(this, PlayerIndex.Four);
                Player4.PhysicsObject.Position = new Vector3(2, 2, 0);
                Player4.PhysicsObject.Scale = new Vector3(2, 2, 2);
                Player4.PhysicsObject.CollisionSkin.callbackFn +=
                    new CollisionCallbackFn(this.CollisionFour);
                Player4.Avatar.Scale = new Vector3(2, 2, 2);
                this.Players.Add(Player4);
            }
            // Prompt that Initialize disables when the round begins.
            Start_Button = new Screen_Button("[START]", "Start Game", ButtonPosition.Top, this);
        }
    
        /// <summary>
        /// Takes the pad's player out of the round once: DieSound plays, and Update removes its
        /// avatar and body. The last player left is never taken out, so it wins the round.
        /// </summary>
        private void TakeOut(PlayerIndex index)
        {
            // Find returns null once the player has been removed, so contacts with a killer on
            // later frames play no sound and change nothing.
            AvatarPlayer player = this.Players.Find(p => p.Index == index);
            if (player != null && this.Players.Count > 1)
            {
                DieSound.Play();
                this.Players.Remove(player);
            }
        }

        private bool CollisionOne(CollisionSkin skin0, CollisionSkin skin1)
        {
            // All four callbacks return true in every branch, so a killer contact still gets a
            // normal collision response; only the take-out differs.
            if (skin1.Equals(this.UpKiller.PhysicsObject.CollisionSkin))
            {
                TakeOut(PlayerIndex.One);
                return true;

            }
            else if (skin1.Equals(this.DownKiller.PhysicsObject.CollisionSkin))
            {
                TakeOut(PlayerIndex.One);
                return true;
            }
            else
                return true;
        }
        /// <summary>
        /// Same rules as CollisionOne, for the second player.
        /// </summary>
        private bool CollisionTwo(CollisionSkin skin0, CollisionSkin skin1)
        {
            if (skin1.Equals(this.UpKiller.PhysicsObject.CollisionSkin))
            {
                TakeOut(PlayerIndex.Two);
                return true;

            }
            else if (skin1.Equals(this.DownKiller.PhysicsObject.CollisionSkin))
            {
                TakeOut(PlayerIndex.Two);
                return true;
            }
            else
                return true;
        }
        /// <summary>
        /// Same rules as CollisionOne, for the third player.
        /// </summary>
        private bool CollisionThree(CollisionSkin skin0, CollisionSkin skin1)
        {
            if (skin1.Equals(this.UpKiller.PhysicsObject.CollisionSkin))
            {
                TakeOut(PlayerIndex.Three);
                return true;

            }
            else if (skin1.Equals(this.DownKiller.PhysicsObject.CollisionSkin))
            {
                TakeOut(PlayerIndex.Three);
                return true;
            }
            else
                return true;
        }
        /// <summary>
        /// Same rules as CollisionOne, for the fourth player.
        /// </summary>
        private bool CollisionFour(CollisionSkin skin0, CollisionSkin skin1)
        {
            if (skin1.Equals(this.UpKiller.PhysicsObject.CollisionSkin))
            {
                TakeOut(PlayerIndex.Four);
                return true;

            }
            else if (skin1.Equals(this.DownKiller.PhysicsObject.CollisionSkin))
            {
                TakeOut(PlayerIndex.Four);
                return true;
            }
            else
                return true;
        }
        public void Initialize()
        {
            // Players is indexed by position, so this relies on the list still holding one avatar
            // per pad in pad order, as LoadContent left it. It runs once, on the Start press.
            if (numberPlayers >= 1)
            {
                this.Players[0].Input = new Input_MultiplayerGame(this.Players[0]);
            }
            if (numberPlayers >= 2)
            {
                this.Players[1].Input = new Input_MultiplayerGame(this.Players[1]);
            }
            if (numberPlayers >= 3)
            {
                this.Players[2].Input = new Input_MultiplayerGame(this.Players[2]);
            }
            if (numberPlayers >= 4)
            {
                this.Players[3].Input = new Input_MultiplayerGame(this.Players[3]);
            }

            this.Start_Button.DisableComponent();
        }
        public void CriarBlocos(int Level)
        {
            // Each batch has 21 platforms, 5 units apart, at y = LastBoxPosition.Y - 5 - 5i.
            // Random.Next(4, 7) gives a width of 4 to 6 and Random.Next(-10, 10) gives x from -10
            // to 9, since the upper bound is exclusive.
            for (int i = 0; i < 21; i++)
            {
                PhysicActor box = new PhysicActor(new BoxObject("Models\\CBox"
                    , new Vector3(Random.Next(4, 7), 1, 1),
                    new Vector3(Random.Next(-10, 10), i * -5 + LastBoxPosition.Y - 5, 0)), this);
                box.PhysicsObject.Immovable = true;
                // Levels 0 to 8 and level 10 get a fixed colour. Level 9 and levels above 10 match
                // no branch and keep the BoxObject's own colour while UseColor is still set.
                if (Level == 0)
                {
                    box.PhysicsObject.Color = Color.GreenYellow;
                }
                if (Level == 1)
                {
                    box.PhysicsObject.Color = Color.Blue;
                }
                if (Level == 2)
                {
                    box.PhysicsObject.Color = Color.DarkGoldenrod;
                }
                if (Level == 3)
                {
                    box.PhysicsObject.Color = Color.CornflowerBlue;
                }
                if (Level == 4)
                {
                    box.PhysicsObject.Color = Color.SlateGray;
                }
                if (Level == 5)
                {
                    box.PhysicsObject.Color = Color.Green;
                }
                if (Level == 6)
                {
                    box.PhysicsObject.Color = Color.ForestGreen;
                }
                if (Level == 7)
                {
                    box.PhysicsObject.Color = Color.WhiteSmoke;
                }
                if (Level == 8)
                {
                    box.PhysicsObject.Color = Color.Black;

                }
                if (Level == 10)
                {
                    box.PhysicsObject.Color = Color.TransparentBlack;
                }

                box.PhysicsObject.UseColor = true;
                ActualBlocks.Add(box);
                // The last box, i = 20, is the lowest of the batch and becomes the starting point
                // for the next one.
                if (i == 20)
                {
                    LastBoxPosition = box.PhysicsObject.Position;
                }
            }
        }
        public override void Update()
        {
            PlayerIndex index;
            // Before Start, only the Start check runs here. Scrolling, generation and cleanup
            // happen only while Started is set, but the take-out removal and win check below run
            // every frame.
            if (!Started)
            {
                // Start on any pad begins the round: inputs are assigned, music starts and pausing
                // is allowed from then on.
                if (Engine.Input.IsAnyNewButtonPress(Buttons.Start, out index))
                {
                    Started = true;
                    Initialize();
                    MediaPlayer.Play(GameSystem.GameSong);
                    Engine.CanPause = true;
                }
            }
            else
            {
                // The same descent as NormalGameScreen: velocity units a 60th of a second.
                Time = (float)Engine.GameTime.ElapsedGameTime.TotalSeconds * 60;
                // Example: a 1/30 s frame gives Time = 2, so everything moves down 0.1 units.
                Vector3 Down = new Vector3(0, velocity * Time, 0);
                Camera.Position -= Down;
                Camera.Target -= Down;
                UpKiller.PhysicsObject.Position -= Down;
                DownKiller.PhysicsObject.Position -= Down;
                RightWall.PhysicsObject.Position -= Down;
                LeftWall.PhysicsObject.Position -= Down;

                // A new batch is made once the camera is within 30 units above the lowest
                // platform. With the lowest at -105, that happens when the camera goes below y =
                // -75. At most one batch is added per frame.
                if (LastBoxPosition.Y > Camera.Position.Y - 30)
                {
                    level++;
                    CriarBlocos(level);
                }

                foreach (PhysicActor Block in ActualBlocks)
                {
                    // Platforms more than 20 units above the camera have scrolled past and are
                    // dropped.
                    if (Block.PhysicsObject.Position.Y > Camera.Position.Y + 20)
                    {
                        Deleting.Add(Block);
                    }
                }
                foreach (PhysicActor Block in Deleting)
                {
                    ActualBlocks.Remove(Block);
                    // The platform is disabled as well as removed, so it leaves the scene and not
                    // only the list.
                    Block.DisableComponent();
                }
                Deleting.Clear();
            }

            base.Update();

            // Players taken out by the collision callbacks leave the screen and the physics.
            foreach (Component Component in new List<Component>(this.Components))
            {
                // The loop walks a copy of Components, so it stays valid if disabling a component
                // changes that collection.
                AvatarPlayer Player = Component as AvatarPlayer;
                if (Player != null && !this.Players.Contains(Player))
                {
                    Player.PhysicsObject.DisableObject();
                    Player.DisableComponent();
                }
            }

            // This is checked only after the round has started. For example, PlayerIndex.Three
            // yields "Player 3", which is replaced by the gamertag if that pad is signed in.
            if (Started && this.Players.Count == 1)
            {
                index = this.Players[0].Index;
                WinnerName = "Player " + ((int)index + 1);
                if (Gamer.SignedInGamers[index] != null)
                {
                    WinnerName = Gamer.SignedInGamers[index].Gamertag;
                }
                MediaPlayer.Stop();
                Engine.CanPause = false;
                Engine.Services.RemoveService(typeof(Camera));
                this.Disable();
                // The score is the camera's depth truncated to an int, so a camera at y = -123.7
                // records 123. SaveHighScore's result picks which result screen follows.
                if (GameSystem.SaveHighScore(new HighScore(WinnerName, (int)-Camera.Position.Y)))
                {
                    new GotHighScoreMulti(WinnerName);
                }
                else
                {
                    new NoHighScoreMulti(WinnerName);
                }
            }
        }

        public override void Draw()
        {
            base.Draw();
            if (Started)
            {
                // Same depth value the winner's score is taken from.
                Engine.DrawString((int)-Camera.Position.Y + " Meters", new Vector2(900, 30));
            }
        }

        public override void OverrideUpDraw()
        {
            foreach (AvatarPlayer player in Players)
            {
                Engine.DrawString("1", new Vector2(300, 400));

            }

            // Only player one's shoulder buttons, both held down, leave the match.
            if (Engine.Paused)
            {
                Engine.DrawString("Press the LB and RB", new Vector2(200, 500));
                Engine.DrawString("to go to the menu", new Vector2(200, 570));

                PlayerIndex playerIndex;

                if (Engine.Input.IsButtonHold(Buttons.RightShoulder, PlayerIndex.One, out playerIndex) &&
                    Engine.Input.IsButtonHold(Buttons.LeftShoulder, PlayerIndex.One, out playerIndex))
                {
                    MediaPlayer.Stop();
                    Engine.Play(false);
                    Engine.Services.RemoveService(typeof(Camera));
                    this.Disable();
                    new MainMenuScreen();
                   
                }
            }

            base.OverrideUpDraw();
        }

    }
}
