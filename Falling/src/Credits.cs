/*
 * Credits screen: the constructor paints the background black, loads a serialized scene from
 * FallingCredits.lar under the title's Content folder and adds a back prompt. Pressing B on any
 * pad tears down the screen registered as editorScreen and the Camera service, then opens a new
 * MainMenuScreen.
 */
using SyvaTo;
using JigLibX;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Media;
using System.Diagnostics;

namespace Falling
{
    public class Credits : GameScreen
    {
        public Credits()
            : base("CreditsScreen")
        {
            Engine.BackgroundColor = Color.Black;
            Debug.WriteLine(Engine.GameScreens.Count.ToString());
            Serializer.Load(System.IO.Path.Combine(Microsoft.Xna.Framework.Storage.StorageContainer.TitleLocation, "Content", "FallingCredits.lar"));
            new Screen_Back(this);
            Debug.WriteLine(Engine.GameScreens["editorScreen"].Components[2].GetType().ToString());

        }

        public override void Update()
        {
            PlayerIndex playerIndex;

            if (Engine.Input.IsAnyNewButtonPress(Buttons.B, out playerIndex))
            {
                GameSystem.Selected.Play();
                // The screen is looked up by name here and in the constructor's debug line, so a
                // screen named editorScreen must be registered by then.
                Engine.GameScreens["editorScreen"].Disable();
                Engine.Services.RemoveService(typeof(Camera));
                this.Disable();
                new MainMenuScreen();

            }
            base.Update();
        }
    }
}
