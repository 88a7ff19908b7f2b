// Stand-in for the XNA Framework 3.1: Game and GameWindow. There is no window and no clock:
// Run creates the device, calls Initialize (which initializes the components, then calls
// LoadContent), then runs frames at a fixed simulated step (TargetElapsedTime, 1/60 s) without
// sleeping: next input (see Input/InputScript.cs), Update, Draw, end of frame (TextScreen), until
// Exit() or the end of the input; then UnloadContent. The real times of GameTime equal the
// simulated ones. Run resets the stand-in's static state first, so a process may run several games.
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.GamerServices;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace Microsoft.Xna.Framework
{
    public class GameWindow
    {
        internal GameWindow() { }

        public bool AllowUserResizing { get; set; }

        public event EventHandler ClientSizeChanged;
        public event EventHandler ScreenDeviceNameChanged;
    }

    public class Game : IDisposable
    {
        readonly GameComponentCollection components = new GameComponentCollection();
        readonly GameServiceContainer services = new GameServiceContainer();
        readonly ContentManager content;
        bool initialized;
        bool exitRequested;

        public Game()
        {
            components.Added = ComponentAdded;
            content = new ContentManager(services);
            Window = new GameWindow();
            TargetElapsedTime = TimeSpan.FromTicks(166667);
            InputScript.Reset();
        }

        public GameComponentCollection Components { get { return components; } }
        public GameServiceContainer Services { get { return services; } }
        public ContentManager Content { get { return content; } }
        public GameWindow Window { get; private set; }
        public TimeSpan TargetElapsedTime { get; set; }

        public void Run()
        {
            TextScreen.Reset();
            InputScript.Start(Console.In);
            MediaPlayer.Reset();
            Gamer.SignedInGamers.Clear();
            exitRequested = false;

            GraphicsDeviceManager manager = services.GetService(typeof(IGraphicsDeviceService)) as GraphicsDeviceManager;
            if (manager != null)
                manager.CreateDevice();
            Initialize();

            TimeSpan total = TimeSpan.Zero;
            while (!exitRequested && InputScript.NextFrame())
            {
                TextScreen.Frame++;
                total += TargetElapsedTime;
                GameTime gameTime = new GameTime(total, TargetElapsedTime);
                Update(gameTime);
                if (exitRequested)
                    break;
                Draw(gameTime);
                TextScreen.EndFrame();
            }
            UnloadContent();
        }

        /// <summary>The frame being run ends after its Update; no more frames run.</summary>
        public void Exit()
        {
            exitRequested = true;
        }

        /// <summary>Initializes the components (and those added from now on, when added), then loads content.</summary>
        protected virtual void Initialize()
        {
            initialized = true;
            foreach (IGameComponent component in components.ToList())
                component.Initialize();
            LoadContent();
        }

        protected virtual void LoadContent() { }
        protected virtual void UnloadContent() { }

        protected virtual void Update(GameTime gameTime)
        {
            foreach (IUpdateable component in components.OfType<IUpdateable>().OrderBy(c => c.UpdateOrder).ToList())
                if (component.Enabled)
                    component.Update(gameTime);
        }

        protected virtual void Draw(GameTime gameTime)
        {
            foreach (IDrawable component in components.OfType<IDrawable>().OrderBy(c => c.DrawOrder).ToList())
                if (component.Visible)
                    component.Draw(gameTime);
        }

        void ComponentAdded(IGameComponent component)
        {
            if (initialized)
                component.Initialize();
        }

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing) { }
    }
}
