using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace SyvaTo
{
    /// <summary>
    /// The engine: holds the device, content, services, input and the running screens, and
    /// updates and draws those screens each frame.
    /// </summary>
    public static class Engine
    {
        /// <summary>
        /// Set by SetupEngine; components can't be added before.
        /// </summary>
        public static bool Initialized;

        public static GraphicsDevice GraphicsDevice;
        public static SpriteBatch SpriteBatch;
        public static IEContentManager Content;
        public static IEServiceContainer Services = new IEServiceContainer();

        /// <summary>
        /// Running screens, in the order they were made.
        /// </summary>
        public static GameScreenCollection GameScreens = new GameScreenCollection();

        public static GameTime GameTime;
        public static float AspectRatio;
        public static Color BackgroundColor = Color.Black;
        public static SpriteFont Font;
        public static SpriteFont FontKootenay;
        public static InputState Input = new InputState();

        /// <summary>
        /// The pad of the player that plays alone (menus, single player); its Start pauses.
        /// </summary>
        public static PlayerIndex Index = PlayerIndex.One;

        /// <summary>
        /// While true, Start toggles Paused.
        /// </summary>
        public static bool CanPause;

        /// <summary>
        /// While true the screens are drawn but not updated; only OverrideUpDraw runs.
        /// </summary>
        public static bool Paused;

        /// <summary>
        /// Starts the engine for a game; call it again for a new game.
        /// </summary>
        /// <param name="Graphics">The game's graphics device manager, its device already made</param>
        public static void SetupEngine(GraphicsDeviceManager Graphics)
        {
            GraphicsDevice = Graphics.GraphicsDevice;
            Services = new IEServiceContainer();
            Services.AddService(typeof(IGraphicsDeviceService), Graphics);
            Content = new IEContentManager(Services);
            Content.RootDirectory = "Content";
            SpriteBatch = new SpriteBatch(GraphicsDevice);
            Font = Content.Load<SpriteFont>("Fonts\\EngineFont");
            FontKootenay = Content.Load<SpriteFont>("Fonts\\Kootenay");
            AspectRatio = (float)GraphicsDevice.Viewport.Width / GraphicsDevice.Viewport.Height;
            Input = new InputState();
            GameScreens = new GameScreenCollection();
            GameTime = null;
            BackgroundColor = Color.Black;
            Index = PlayerIndex.One;
            CanPause = false;
            Paused = false;
            Initialized = true;
        }

        /// <summary>
        /// Drops every screen and service (but the graphics device) and unpauses.
        /// </summary>
        public static void Reset()
        {
            foreach (GameScreen Screen in GameScreens.ToArray())
            {
                Screen.Disable();
            }
            GameScreens.Clear();
            Services.Clear();
            Paused = false;
        }

        /// <summary>
        /// Updates the input, toggles the pause with Start and updates the screens unless paused.
        /// Screens made during this update run from the next frame on.
        /// </summary>
        public static void Update(GameTime gameTime)
        {
            GameTime = gameTime;
            Input.Update();

            PlayerIndex Player;
            if (CanPause && Input.IsNewButtonPress(Buttons.Start, Index, out Player))
            {
                Paused = !Paused;
            }

            if (!Paused)
            {
                foreach (GameScreen Screen in GameScreens.ToArray())
                {
                    if (GameScreens.Contains(Screen))
                        Screen.Update();
                }
            }
        }

        /// <summary>
        /// Clears to BackgroundColor, draws the screens, then runs their OverrideUpDraw (also while
        /// paused).
        /// </summary>
        public static void Draw()
        {
            GraphicsDevice.Clear(BackgroundColor);

            foreach (GameScreen Screen in GameScreens.ToArray())
            {
                if (GameScreens.Contains(Screen))
                    Screen.Draw();
            }
            foreach (GameScreen Screen in GameScreens.ToArray())
            {
                if (GameScreens.Contains(Screen))
                    Screen.OverrideUpDraw();
            }
        }

        /// <summary>
        /// Pauses the screens
        /// </summary>
        /// <param name="Music">Pause the music too</param>
        public static void Pause(bool Music)
        {
            Paused = true;
            if (Music)
                MediaPlayer.Pause();
        }

        /// <summary>
        /// Lets the screens run again
        /// </summary>
        /// <param name="Music">Resume the music too</param>
        public static void Play(bool Music)
        {
            Paused = false;
            if (Music)
                MediaPlayer.Resume();
        }

        /// <summary>
        /// Draws white text with the engine font.
        /// </summary>
        public static void DrawString(String Text, Vector2 Position)
        {
            DrawString(Font, Text, Position, Color.White, 0, 1, true);
        }

        /// <summary>
        /// Draws text with the engine font.
        /// </summary>
        public static void DrawString(String Text, Vector2 Position, Color Color)
        {
            DrawString(Font, Text, Position, Color, 0, 1, true);
        }

        /// <summary>
        /// Draws text with the given font.
        /// </summary>
        public static void DrawString(String Text, Vector2 Position, Color Color, SpriteFont Font)
        {
            DrawString(Font, Text, Position, Color, 0, 1, true);
        }

        /// <summary>
        /// Draws text in its own sprite batch, so it can be called between other batches.
        /// Shadowed adds no second copy of the text: each text is drawn once.
        /// </summary>
        public static void DrawString(SpriteFont Font, String Text, Vector2 Position, Color Color, float Rotation, float Scale, bool Shadowed)
        {
            SpriteBatch.Begin();
            SpriteBatch.DrawString(Font, Text, Position, Color, Rotation, Vector2.Zero, Scale, SpriteEffects.None, 0);
            SpriteBatch.End();
        }

        /// <summary>
        /// Draws a texture at its own size in its own sprite batch.
        /// </summary>
        public static void DrawTex(Texture2D Texture, Vector2 Position)
        {
            SpriteBatch.Begin();
            SpriteBatch.Draw(Texture, Position, Color.White);
            SpriteBatch.End();
        }

        /// <summary>
        /// Draws a pad button hint, such as "[A]" or "[START]", as its name.
        /// </summary>
        /// <param name="Button">Button name in brackets</param>
        /// <param name="Position">Position</param>
        /// <param name="Scale">Scale</param>
        public static void DrawButton(String Button, Vector2 Position, float Scale)
        {
            DrawString(Font, Button, Position, Color.White, 0, Scale, false);
        }
    }

    /// <summary>
    /// The running screens, by position or by Name (the first screen with that name).
    /// </summary>
    public class GameScreenCollection : List<GameScreen>
    {
        public GameScreen this[String Name]
        {
            get
            {
                GameScreen Screen = Find(s => s.Name == Name);
                if (Screen == null)
                    throw new KeyNotFoundException("No screen named " + Name);
                return Screen;
            }
        }
    }
}
