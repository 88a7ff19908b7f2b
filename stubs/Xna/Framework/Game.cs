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
        readonly Game game;

        internal GameWindow(Game game)
        {
            this.game = game;
            Title = "";
        }

        public string Title { get; set; }
        public bool AllowUserResizing { get; set; }

        public Rectangle ClientBounds
        {
            get
            {
                GraphicsDevice device = game.GraphicsDevice;
                return device == null ? new Rectangle(0, 0, 800, 600)
                    : new Rectangle(0, 0, device.PresentationParameters.BackBufferWidth, device.PresentationParameters.BackBufferHeight);
            }
        }

        public event EventHandler ClientSizeChanged;
        public event EventHandler ScreenDeviceNameChanged;
    }

    public class Game : IDisposable
    {
        readonly GameComponentCollection components = new GameComponentCollection();
        readonly GameServiceContainer services = new GameServiceContainer();
        readonly ContentManager content;
        bool initializing;
        bool exitRequested;

        public Game()
        {
            components.Added = ComponentAdded;
            content = new ContentManager(services);
            Window = new GameWindow(this);
            IsFixedTimeStep = true;
            TargetElapsedTime = TimeSpan.FromTicks(166667);
            InputScript.Reset();
        }

        public GameComponentCollection Components { get { return components; } }
        public GameServiceContainer Services { get { return services; } }
        public ContentManager Content { get { return content; } }
        public GameWindow Window { get; private set; }
        public bool IsMouseVisible { get; set; }
        public bool IsFixedTimeStep { get; set; }
        public TimeSpan TargetElapsedTime { get; set; }
        public bool IsActive { get { return true; } }

        public GraphicsDevice GraphicsDevice
        {
            get
            {
                IGraphicsDeviceService service = (IGraphicsDeviceService)services.GetService(typeof(IGraphicsDeviceService));
                return service == null ? null : service.GraphicsDevice;
            }
        }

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
                GameTime gameTime = new GameTime(total, TargetElapsedTime, total, TargetElapsedTime);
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
            initializing = true;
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
            if (initializing)
                component.Initialize();
        }

        public void Dispose()
        {
            Dispose(true);
        }

        protected virtual void Dispose(bool disposing) { }
    }
}
