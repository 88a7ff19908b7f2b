/*
 * High score screen: the player's avatar floats inside a box of four invisible, immovable walls.
 * Touching the Exit model and then pressing A, or pressing B at any time, returns to the main
 * menu. The list is drawn from GameSystem.HighScores, which LoadContent reloads. The collision
 * callback and Update share the selection field: physics sets it on contact with Exit, and Update
 * reads it and then clears it every frame.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using JigLibX.Collision;
using SyvaTo;

namespace Falling
{
    public class HighScoresMenuScreen : GameScreen
    {
        AvatarPlayer Player;
        PhysicActor Exit;
        private Physics Physics;
        /// <summary>
        /// A value of 3 means the avatar is touching Exit; any other value means nothing is
        /// selected.
        /// </summary>
        private int selection;
        private Input_MainMenu Move;
        SpriteFont Font;
        private PhysicActor leftWall;
        private PhysicActor rightWall;
        private PhysicActor upWall;
        private PhysicActor downWall;

        public HighScoresMenuScreen()
            : base("HighScoresMenuScreen")
        {
            LoadContent();
        }

        public void LoadContent()
        {
            Physics = new Physics(this);
            Engine.Services.AddService(typeof(Camera), new SideCamera(this));

            Player = new AvatarPlayer(this, Engine.Index);
            Player.PhysicsObject.Scale = new Vector3(2, 2, 2);
            // Without gravity the avatar stays wherever Input_MainMenu moves it, held in by the
            // walls below.
            Player.PhysicsObject.Body.ApplyGravity = false;
            Player.Avatar.Rotation = new Vector3(0, MathHelper.ToRadians(180), 0);
            Player.PhysicsObject.CollisionSkin.callbackFn +=
               new JigLibX.Collision.CollisionCallbackFn(Collision);
            Player.Avatar.Scale = new Vector3(2, 2, 2);

            // The walls are centred at y = 8, y = -8, x = -14 and x = 14. Two 40-wide bars close
            // the top and bottom, and two 20-tall bars close the sides.
            upWall = new PhysicActor(new BoxObject("Models\\sbox",
              new Vector3(40, 1, 1), new Vector3(0, 8, 0)), this);
            upWall.Visible = false;
            upWall.PhysicsObject.Immovable = true;

            downWall = new PhysicActor(new BoxObject("Models\\sbox",
             new Vector3(40, 1, 1), new Vector3(0, -8, 0)), this);
            downWall.Visible = false;
            downWall.PhysicsObject.Immovable = true;

            leftWall = new PhysicActor(new BoxObject("Models\\sbox",
              new Vector3(1, 20, 1), new Vector3(-14, 0, 0)), this);
            leftWall.Visible = false;
            leftWall.PhysicsObject.Immovable = true;

            rightWall = new PhysicActor(new BoxObject("Models\\sbox",
             new Vector3(1, 20, 1), new Vector3(14, 0, 0)), this);
            rightWall.Visible = false;
            rightWall.PhysicsObject.Immovable = true;

            Exit = new PhysicActor(new BoxObject("Models\\Menu\\Exit",
              new Vector3(10, 1, 10), new Vector3(1), new Vector3(7, 7, -2)), this);
            Exit.PhysicsObject.Immovable = true;

            Move = new Input_MainMenu(Player);

            Engine.BackgroundColor = Color.Coral;

            Font = Engine.Content.Load<SpriteFont>("Fonts\\EngineFontTwo");
        
            new Screen_Back(this);

            GameSystem.Load();
        }

        private bool Collision(JigLibX.Collision.CollisionSkin skin0, JigLibX.Collision.CollisionSkin skin1)
        {
            if (skin1.Equals(this.Exit.PhysicsObject.CollisionSkin))
            {
                this.selection = 3;
                // Returning false makes JigLibX ignore this contact, so the avatar passes into the
                // Exit model instead of being pushed back.
                return false;
            }
            else
                return true;
        }

        public override void Update()
        {
            // The avatar is pinned to z = 0 every frame so it stays in the plane the menu is laid
            // out in.
            Player.PhysicsObject.Body.Position = new Vector3(Player.PhysicsObject.Body.Position.X, Player.PhysicsObject.Body.Position.Y, 0);
            PlayerIndex playerIndex;
            if (Engine.Input.IsAnyNewButtonPress(Buttons.B, out playerIndex))
            {
                GameSystem.Selected.Play();
                Engine.Services.RemoveService(typeof(Camera));
                this.Disable();
                new MainMenuScreen();
            }
            if (Engine.Input.IsAnyNewButtonPress(Buttons.A, out playerIndex))
            {
                // A counts only while the latest collision pass has reported contact with Exit.
                if (this.selection == 3)
                {
                    GameSystem.Selected.Play();
                    Engine.Services.RemoveService(typeof(Camera));
                    this.Disable();
                    new MainMenuScreen();
                }
            }
            // Selection is cleared after the checks, so the callback must set it again before the
            // next Update for A to work.
            this.selection = 0;
            base.Update();
        }

        public override void Draw()
        {
            base.Draw();
            Engine.DrawString("HighScores", new Vector2(200, 10));
            for (int i = 0; i < GameSystem.HighScores.Count; i++)
            {
                Engine.DrawString(GameSystem.HighScores[i].Name, new Vector2(50, i * 60 + 100), Color.White, Font);
                Engine.DrawString(GameSystem.HighScores[i].Points.ToString(), new Vector2(1100, i * 60 + 100), Color.White, Font);
                // Drawing stops after the twelfth entry (index 11). Rows sit 60 pixels apart from
                // y = 100, so the last row drawn is at y = 760.
                if (i == 11)
                    break;
            }
        }
    }
}
