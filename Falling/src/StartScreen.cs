/*
 * Title screen: a tilted Falling logo stands still in front of a coral background while a prompt
 * asks for Start. Update only records the press and keeps pausing off. Draw performs the switch in
 * that frame: it draws Loading..., turns pausing back on, removes the Camera service, disables the
 * screen and opens a new MainMenuScreen.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using SyvaTo;

namespace Falling
{
    public class StartScreen : GameScreen
    {
        PhysicActor Falling;
        private Physics Physics;
        bool entered;

        public StartScreen()
            : base("StartScreen")
        {
            LoadContent();
        }

        public void LoadContent()
        {
            Physics = new Physics(this);
            Engine.Services.AddService(typeof(Camera), new SideCamera(this));

            this.Falling = new PhysicActor(new BoxObject("Models\\Menu\\Falling",
               new Vector3(10, 1, 10), new Vector3(2), new Vector3(0)), this);
            this.Falling.PhysicsObject.Immovable = true;
            // Tilts the logo 5 degrees in pitch and 15 in roll, with no yaw.
            this.Falling.PhysicsObject.Rotation = Matrix.CreateFromYawPitchRoll(0, MathHelper.ToRadians(5), MathHelper.ToRadians(15));
            Engine.BackgroundColor = Color.Coral;
        }

        public override void Update()
        {
            Engine.CanPause = false;
            PlayerIndex playerIndex;

            if (Engine.Input.IsAnyNewButtonPress(Buttons.Start, out playerIndex))
            {
                GameSystem.Selected.Play();
                entered = true;
            }

           
            base.Update();
        }

        public override void Draw()
        {
            base.Draw();
            // The switch happens after base.Draw, so this frame still draws both the Loading and
            // Start prompts over the title.
            if (entered == true)
            {
                Engine.DrawString("Loading...", new Vector2(150, 300));
                Engine.CanPause = true;
                Engine.Services.RemoveService(typeof(Camera));
                this.Disable();
                new MainMenuScreen();
            }
            Engine.DrawString("Press the Start Button", new Vector2(150, 600));
            
        }
      
    }
}
