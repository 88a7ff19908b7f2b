/*
 * Game class that sets up a 1280x720 multisampled back buffer, the gamer services component and
 * the engine. It then shows a splash screen and, once that reports finished, a single StartScreen.
 * Every Update also keeps a storage device selected, reopening the selector whenever none is
 * connected. The async callback hands the chosen device to GameSystem and loads its data. Sign-in
 * events keep GameSystem.GamerTag in step with the signed-in profile.
 */
using System;
using System.Xml.Serialization;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Storage;
using JigLibX.Collision;
using SyvaTo;

namespace Falling
{
    public class Game1 : Microsoft.Xna.Framework.Game
    {
        GraphicsDeviceManager graphics;
        private IAsyncResult result;
        private StorageDevice Device;
        private bool Loaded;
        private bool l = false;
        /// <summary>
        /// Set while a selector request is in flight, so Update never opens a second one before
        /// StorageCallback clears it.
        /// </summary>
        private bool storagePending = false;
        public GamerServicesComponent GamerServices;
        private SplashScreen Screen;
        private StorageDevice storageDevice = null;
        private bool Created;

        public Game1()
        {
           GamerServices = new GamerServicesComponent(this);
           Components.Add(GamerServices);
            graphics = new GraphicsDeviceManager(this);
            graphics.PreferMultiSampling = true;
            graphics.PreferredBackBufferHeight = 720;
            graphics.PreferredBackBufferWidth = 1280;
            Content.RootDirectory = "Content";
            SignedInGamer.SignedIn += new EventHandler<SignedInEventArgs>(SignedInGamer_SignedIn);
            SignedInGamer.SignedOut += new EventHandler<SignedOutEventArgs>(SignedInGamer_SignedOut);


        }
          private void SignedInGamer_SignedIn(object sender, SignedInEventArgs e)
        {
            GameSystem.GamerTag = e.Gamer.Gamertag;
        }

        private void SignedInGamer_SignedOut(object sender, SignedOutEventArgs e)
        {
          
            GameSystem.GamerTag = "Player01";

        }

        protected override void Initialize()
        {
            // Engine setup has to come first because base.Initialize calls LoadContent, which
            // already creates a screen through the engine.
            Engine.SetupEngine(graphics);
            base.Initialize();
        }

        protected override void LoadContent()
        {
          
             GameSystem.Game = this;
            Engine.CanPause = false;
            Screen = new SplashScreen("Logo");
            }

        protected override void UnloadContent()
        {
         
        }

        protected override void Update(GameTime gameTime)
        {
            // A selector is requested only when the guide isn't showing, no request is pending and
            // no device is connected. If the device is unplugged, the selector comes back on a
            // later frame.
            if (!Guide.IsVisible && !storagePending && (storageDevice == null || !storageDevice.IsConnected))
            {
                try
                {
                    storagePending = true;
                    Guide.BeginShowStorageDeviceSelector(StorageCallback, null);
                }
                catch
                {
                    // If the call throws, the flag is cleared so the next frame can try again.
                    storagePending = false;
                    storageDevice = null;
                }
            }

            Engine.Update(gameTime);
           
             if (Screen.IsFinished())
             {
                     // Created keeps the start screen from being built again on later frames while
                     // the splash screen stays finished.
                     if (Created == false)
                     {
                          new StartScreen();
                          Created = true;
                     }
             }

            base.Update(gameTime);
        }

        private void StorageCallback(IAsyncResult result)
        {
            storageDevice = Guide.EndShowStorageDeviceSelector(result);
            GameSystem.Device = storageDevice;
            // Load runs before the connection check below, so it sees the device exactly as the
            // selector returned it.
            GameSystem.Load();
            if (storageDevice == null || !storageDevice.IsConnected)
                storageDevice = null;

            storagePending = false;
        }

        protected override void Draw(GameTime gameTime)
        {
            Engine.Draw();
            base.Draw(gameTime);
        }
    }
}
