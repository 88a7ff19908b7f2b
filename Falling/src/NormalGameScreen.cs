/*
 * Runs a single-player descent: the avatar falls through rows of immovable blocks while the
 * camera, both side walls and two kill rows above and below move down at a fixed rate. The scene
 * only descends after Start is pressed; Back instead opens the instructions. Each Update lowers
 * the scene, adds a batch of 21 blocks when the lowest block comes near, drops blocks that have
 * passed above, and handles the X energy. Touching a kill row sets Dead and ends the run, and
 * whether the score is saved as a high score picks the next screen. Reaching 100 meters in trial
 * mode ends the run with the trial notice instead.
 */
#region Using Statements

using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Media;
using SyvaTo;
using Microsoft.Xna.Framework.Storage;
using Microsoft.Xna.Framework.GamerServices;
using JigLibX.Collision;

#endregion

namespace Falling
{
    public class NormalGameScreen : GameScreen
    {
        #region Objects

        /// <summary>
        /// Energy from 0 to 100, spent by X and drawn as a bar boost * 3 pixels wide.
        /// </summary>
        protected int boost = 0;

        Texture2D mHealthBar;

        /// <summary>
        /// Blocks still in play; Update culls those that rise out of view and CriarBlocos appends
        /// each new batch.
        /// </summary>
        List<PhysicActor> ActualBlocks = new List<PhysicActor>();

        /// <summary>
        /// Scratch list, because blocks can't be removed from ActualBlocks inside its own foreach;
        /// it is emptied every frame.
        /// </summary>
        List<PhysicActor> Deleting = new List<PhysicActor>();

        AvatarPlayer Player;

        PhysicActor RightWall;

        PhysicActor LeftWall;

        PhysicActor Ground;

        PhysicActor UpKiller;

        PhysicActor DownKiller;

        Physics Physics;

        Input_NormalGame Move;

        /// <summary>
        /// Kept in a field so Update can lower it; the same instance is registered as the Camera
        /// service.
        /// </summary>
        SideCamera Camera;

        Random Random;

        #endregion

        #region Variables

        bool Started = false;

        /// <summary>
        /// Units the camera, walls and killers go down in a 60th of a second; it starts at 0.05 and
        /// is not changed in this file. level goes up by one with each new batch of blocks.
        /// </summary>
        private float velocity = 0.05f;
        
        float Time;

        bool Created = false;

        bool Paused = false;

        bool Dead = false;

        bool TrialMode = false;

        /// <summary>
        /// Position of the last, lowest block of the newest batch. The next batch starts 5 units
        /// below it, and Update compares it with the camera to decide when.
        /// </summary>
        Vector3 LastBoxPosition = new Vector3(0, 0, 0);

        bool Collid = false;

        /// <summary>
        /// Batch counter passed to CriarBlocos, where it picks the block color.
        /// </summary>
        private int level = 0;

        /// <summary>
        /// Loaded by a field initializer, so the content load happens before the constructor body
        /// runs.
        /// </summary>
        SoundEffect DieSound = Engine.Content.Load<SoundEffect>("Falling\\Sounds\\floor");

        IAsyncResult NameResult = null;

        Screen_Button Start_Button;

        Screen_Button Instructions_Button;

        /// <summary>
        /// Keeps the death sound to a single play.
        /// </summary>
        bool SoundPlayed = false;

        #endregion

        /// <summary>
        /// Depth of the run in meters (units the camera went down).
        /// </summary>
        int meters = 0;

        public NormalGameScreen()
            : base("NormalGameScreen")
        {
            // Start begins the run here, so it only pauses once the run has started.
            Engine.CanPause = false;
            LoadContent();
        }

        public void LoadContent()
        {

            Physics = new Physics(this);
            Camera = new SideCamera(this);
            Engine.Services.AddService(typeof(Camera), Camera);

            Player = new AvatarPlayer(this, Engine.Index);
            // The avatar starts 2 units above Ground, which sits at the origin.
            Player.PhysicsObject.Position = new Vector3(0, 2, 0);
            Player.PhysicsObject.Scale = new Vector3(2, 2, 2);
            Player.PhysicsObject.CollisionSkin.callbackFn += new CollisionCallbackFn(Collision);
            Player.Avatar.Scale = new Vector3(2, 2, 2);

            RightWall = new PhysicActor(
                new BoxObject(
                    "Models\\Sbox",
                    new Vector3(1, 25, 10),
                    new Vector3(1, 25, 10),
                    new Vector3(13, 0, 0)),
                this);

            RightWall.Visible = false;

            RightWall.PhysicsObject.Immovable = true;

            LeftWall = new PhysicActor(
                new BoxObject(
                    "Models\\sbox",
                    new Vector3(1, 25, 10),
                    new Vector3(1, 25, 10),
                    new Vector3(-13, 0, 0)),
                this);

            LeftWall.Visible = false;

            LeftWall.PhysicsObject.Immovable = true;

            Ground = new PhysicActor(
                new BoxObject(
                    "Models\\sbox",
                    new Vector3(5, 1, 10),
                    new Vector3(5, 1, 10),
                    new Vector3(0, 0, 0)),
                this);

            Ground.PhysicsObject.Immovable = true;

            // UpKiller sits 10 units above the origin and DownKiller 10 below. Both move with the
            // camera, so resting on a block too long meets the upper row and falling faster than
            // the camera meets the lower one.
            UpKiller = new PhysicActor(
                new BoxObject(
                    "Models\\espinhos",
                    new Vector3(25, 5, 1),
                    new Vector3(1, 1, 1),
                    new Vector3(0, 10, 0)),
                this);

            UpKiller.PhysicsObject.Immovable = true;

            DownKiller = new PhysicActor(
                new BoxObject(
                    "Models\\sbox",
                    new Vector3(25, 1, 1),
                    new Vector3(25, 1, 1),
                    new Vector3(0, -10, 0)),
                this);

            DownKiller.PhysicsObject.Immovable = true;

            Random = new Random();

            // The first batch already exists while the game waits for Start.
            CriarBlocos(0);

            Start_Button = new Screen_Button("[START]", "Start Game", ButtonPosition.Left, this);

            Instructions_Button = new Screen_Button("[BACK]", "Instructions", ButtonPosition.Right, this);

            mHealthBar = Engine.Content.Load<Texture2D>("HealthBar");
        }

        /// <summary>
        /// Every path returns true, so the avatar collides with walls, blocks and kill rows alike;
        /// only the two kill rows end the run, by setting Dead.
        /// </summary>
        bool Collision(CollisionSkin skin0, CollisionSkin skin1)
        {
            if (skin1.Equals(UpKiller.PhysicsObject.CollisionSkin))
            {
                Dead = true;
                return true;
            }

            if (skin1.Equals(DownKiller.PhysicsObject.CollisionSkin))
            {
                Dead = true;
                return true;
            }

            if (skin1.Equals(RightWall.PhysicsObject.CollisionSkin))
            {
                Collid = true;
                return true;
            }

            if (skin1.Equals(LeftWall.PhysicsObject.CollisionSkin))
            {
                Collid = true;
                return true;
            }

            foreach (PhysicActor Block in ActualBlocks)
            {
                if (skin1.Equals(Block.PhysicsObject.CollisionSkin))
                {
                    return true;
                }
            }

            return true;
        }

        /// <summary>
        /// Adds 21 immovable blocks 5 units apart, starting 5 below LastBoxPosition. Each gets a
        /// random x from -10 to 9 and a first-vector x of 4 to 6. At the start LastBoxPosition.Y is
        /// 0, so batch 0 fills y -5 to -105.
        /// </summary>
        public void CriarBlocos(int Level)
        {
            for (int i = 0; i < 21; i++)
            {
                PhysicActor Block = new PhysicActor(
                    new BoxObject(
                        "Models\\CBox",
                        new Vector3(Random.Next(4, 7), 1, 1),
                        new Vector3(Random.Next(-10, 10), i * -5 + LastBoxPosition.Y - 5, 0)),
                    this);

                Block.PhysicsObject.Immovable = true;

                // Levels 9 and 11 and up match no branch, so their blocks get no color set here.
                if (Level == 0)
                {
                    Block.PhysicsObject.Color = Color.GreenYellow;
                }

                if (Level == 1)
                {
                    Block.PhysicsObject.Color = Color.Blue;
                }

                if (Level == 2)
                {
                    Block.PhysicsObject.Color = Color.DarkGoldenrod;
                }

                if (Level == 3)
                {
                    Block.PhysicsObject.Color = Color.CornflowerBlue;
                }

                if (Level == 4)
                {
                    Block.PhysicsObject.Color = Color.SlateGray;
                }

                if (Level == 5)
                {
                    Block.PhysicsObject.Color = Color.Green;
                }

                if (Level == 6)
                {
                    Block.PhysicsObject.Color = Color.ForestGreen;
                }

                if (Level == 7)
                {
                    Block.PhysicsObject.Color = Color.WhiteSmoke;
                }

                if (Level == 8)
                {
                    Block.PhysicsObject.Color = Color.Black;
                }

                if (Level == 10)
                {
                    Block.PhysicsObject.Color = Color.TransparentBlack;
                }

                Block.PhysicsObject.UseColor = true;

                ActualBlocks.Add(Block);

                // Block 20 is the lowest, at the previous LastBoxPosition.Y minus 105.
                if (i == 20)
                {
                    LastBoxPosition = Block.PhysicsObject.Position;
                }
            }
        }

        public override void Update()
        {
            PlayerIndex index;
            // Trial status is read again every frame.
            TrialMode = Guide.IsTrialMode;

            if (!Started)
            {
                if (Engine.Input.IsAnyNewButtonPress(Buttons.Start, out index))
                {
                    Started = true;
                    Start_Button.DisableComponent();
                    Instructions_Button.DisableComponent();
                    Move = new Input_NormalGame(Player);
                    MediaPlayer.Play(GameSystem.GameSong);
                    Engine.CanPause = true;
                }
                else if (Engine.Input.IsAnyNewButtonPress(Buttons.Back, out index))
                {
                    GameSystem.Selected.Play();
                    Engine.Services.RemoveService(typeof(Camera));
                    this.Disable();
                    new InstructionsScreen();
                    // Returning here skips base.Update and the end-of-run check for this disabled
                    // screen.
                    return;
                }
            }
            else
            {
                // Time is this frame's length in 60ths of a second, so the descent keeps its
                // speed at any frame rate. The walls go down too, as they are only 25 units tall.
                Time = (float)Engine.GameTime.ElapsedGameTime.TotalSeconds * 60;
                Vector3 Down = new Vector3(0, velocity * Time, 0);
                Camera.Position -= Down;
                Camera.Target -= Down;
                UpKiller.PhysicsObject.Position -= Down;
                DownKiller.PhysicsObject.Position -= Down;
                RightWall.PhysicsObject.Position -= Down;
                LeftWall.PhysicsObject.Position -= Down;
                // Truncates toward zero, so a camera at y -37.6 gives 37 meters.
                meters = (int)-Camera.Position.Y;

                // The next batch is made while the last one is still 30 units below the camera.
                if (LastBoxPosition.Y > Camera.Position.Y - 30)
                {
                    // With batch 0 ending at y -105, this first runs once the camera is below -75,
                    // and batch 1 then fills -110 to -210.
                    level++;
                    CriarBlocos(level);
                }

                // Blocks above the spikes can't be reached again.
                foreach (PhysicActor Block in ActualBlocks)
                {
                    // With the camera at y -50, blocks above -30 are dropped and disabled.
                    if (Block.PhysicsObject.Position.Y > Camera.Position.Y + 20)
                    {
                        Deleting.Add(Block);
                    }
                }
                foreach (PhysicActor Block in Deleting)
                {
                    ActualBlocks.Remove(Block);
                    Block.DisableComponent();
                }
                Deleting.Clear();

                // Energy fills by one a frame up to 100; X spends 2 a frame to push the avatar up.
                if (Engine.Input.IsButtonHold(Buttons.X, Engine.Index, out index) && boost >= 2)
                {
                    boost -= 2;
                    // The push is added once per frame and is not scaled by Time.
                    Player.PhysicsObject.Body.Velocity += new Vector3(0, 0.3f, 0);
                }
                else if (boost < 100)
                {
                    // With X held and boost below 2, this branch refills instead, so boost cycles
                    // 0, 1, 2 and a push lands every third frame. A full bar gives 50 frames of
                    // push.
                    boost++;
                }
            }

            base.Update();

            // Checked after base.Update on every frame, even before Start. A death wins over the
            // trial limit, so a trial run that dies past 100 meters still goes through the
            // high-score path.
            if (Dead || (TrialMode && meters >= 100))
            {
                if (Dead && !SoundPlayed)
                {
                    DieSound.Play();
                    SoundPlayed = true;
                }
                MediaPlayer.Stop();
                Engine.CanPause = false;
                // The camera service goes before the next screen is built, since each of those
                // screens registers its own.
                Engine.Services.RemoveService(typeof(Camera));
                this.Disable();
                if (!Dead)
                {
                    new EndTrial();
                }
                else if (GameSystem.SaveHighScore(new HighScore(GameSystem.GamerTag, meters)))
                {
                    // SaveHighScore's result picks the screen; the score saved is the meters
                    // reached, under the player's GamerTag.
                    new GotHighScore();
                }
                else
                {
                    new GameOverScreen();
                }
            }
        }

        public override void Draw()
        {
            base.Draw();
            if (Started)
            {
                Engine.DrawString(meters + " Meters", new Vector2(900, 30));
                Engine.SpriteBatch.Begin();
                // A full bar of 100 is 300 pixels wide, drawn at (50, 650).
                Engine.SpriteBatch.Draw(mHealthBar, new Rectangle(50, 650, boost * 3, 30), Color.White);
                Engine.SpriteBatch.End();
            }
        }

        public override void OverrideUpDraw()
        {
            // While the engine is paused this draws the exit prompt and watches for both shoulder
            // buttons.
            if (Engine.Paused)
            {
                Engine.DrawString("Press the LB and RB", new Vector2(200, 500));
                Engine.DrawString("to go to the menu", new Vector2(200, 570));
            }

            PlayerIndex index;
            if (Engine.Paused)
            {
                // LB and RB held down together leave the game, as the prompt says.
                if (Engine.Input.IsAnyNewButtonHold(Buttons.LeftShoulder, Engine.Index, out index) && Engine.Input.IsAnyNewButtonHold(Buttons.RightShoulder, Engine.Index, out index))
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
