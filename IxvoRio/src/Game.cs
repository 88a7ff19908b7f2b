/*
 * Runs a racing game built on XNA and JigLibX physics as a state machine kept in gamestate. The
 * constructor sets up content, graphics, physics and input. Update moves from NOTSTARTED to TOLOAD
 * after two seconds and calls LoadContent, whose TOLOAD pass loads the shared assets and switches
 * to MENU. callLoadContent starts a track by resetting the lap counter and clock, setting the
 * state and running the matching LoadContent branch; callUnloadContent removes the track again. In
 * a track state each frame steps physics and updates cameras and buggies, and Draw renders a
 * shadow map pass before drawing the scene once per camera.
 */
using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.GamerServices;
using JigLibX;
using JigLibX.Math;
using JigLibX.Geometry;
using JigLibX.Utils;
using JigLibX.Collision;
using JigLibX.Physics;

namespace IxvoRio
{
    public class Game : Microsoft.Xna.Framework.Game
    {
        bool viewFramerate = false;
        bool viewWireframe = false;
        bool viewShadowMap = false;
        bool viewFrustumCullingActive = true;
        /// <summary>
        /// Side length in pixels of the square shadow render target, of its depth buffer and of the
        /// debug overlay rectangle drawn with F4.
        /// </summary>
        const int shadowMapSize = 256;
        RenderTarget2D shadowTarget;
        Texture2D shadowMap;
        DepthStencilBuffer shadowStencilBuffer;
        static float depthBias = 100.0f;
        float fps;
        GraphicsDevice device;

        Text framerate;
        Viewport defaultViewport;
        /// <summary>
        /// Keyboard state saved at the end of the previous UpdateTrack call. A key toggles only on
        /// the frame it goes from up to down, so holding it toggles once.
        /// </summary>
        KeyboardState oldKeyboardState = new KeyboardState();
        Vector2 clockPosition = new Vector2(50, 25);
        Shader standardshader;
        /// <summary>
        /// Set to TEXTURE during the shadow pass and to SCREEN during each scene pass. RenderDevice
        /// exposes it, so drawing code can ask which pass is running.
        /// </summary>
        GameProperties.RENDERDEVICE renderDevice;

        GraphicsDeviceManager graphics;
        ContentManager content;
        PhysicsSystem physicSystem;
        DebugPhysics debugPhysics;
        Light sunlight;
        Model buggieModel;
        Model buggie2Model;
        Model wheelModel;
        Model eierModel;
        Model ei_weiss_Model;
        Model mistgabel_Model;
        Model lightBox;
        SkyBox skyBox;
        Menu menu;
        GameProperties.INPUTDEVICE inputDevice;
        GameProperties.GAMESTATES gamestate;
        GameProperties.PLAYERS players;
        Camera camera;
        LapCounter lapCounter;
        /// <summary>
        /// Index 0 is player one and index 1 is player two. UpdateTrack and UpdateCameraChaseTarget
        /// pair buggies[i] with cameras[i], so this list needs at least as many entries as cameras.
        /// </summary>
        List<Buggie> buggies;
        Track track;
        /// <summary>
        /// Sized to ITEMCOUNT but filled for KORBHSPOSITIONS.Length entries. The loop that adds
        /// them to Components walks the whole array, so every slot has to be filled.
        /// </summary>
        Item[] korbList;
        /// <summary>
        /// Items launched by shotItem. Each one is appended here and added to Components.
        /// </summary>
        List<Item> activeItemList;
        /// <summary>
        /// Code of the item currently held. It is GameProperties.ITEMS.NONE when nothing is held,
        /// and shotItem acts on codes 1 to 4.
        /// </summary>
        int activeItem;
        SpriteBatch spriteBatch;
        Clock clock;
        /// <summary>
        /// One camera per racing player. It holds one entry, or two while the menu selects two
        /// players.
        /// </summary>
        List<Camera> cameras;
        Audio musik;

        #region Getter und Setter
        public bool ViewFramerate
        {
            set { this.viewFramerate = value; }
            get { return viewFramerate; }
        }

        public bool ViewFrustumCullingActive
        {
            set { this.viewFrustumCullingActive = value; }
            get { return viewFrustumCullingActive; }
        }

        /// <summary>
        /// Tells drawing code whether the current draw call renders the shadow texture or the
        /// visible screen.
        /// </summary>
        public GameProperties.RENDERDEVICE RenderDevice
        {
            get { return this.renderDevice; }
        }

        public GraphicsDevice Graphics
        {
            get { return graphics.GraphicsDevice; }
        }

        public ContentManager ContentManager
        {
            get { return content; }
        }

        public PhysicsSystem PhysicsSystem
        {
            get { return physicSystem; }
        }

        public DebugPhysics DebugPhysics
        {
            get { return debugPhysics; }
        }

        public Light Sunlight
        {
            get { return this.sunlight; }
        }

        public Menu Menu
        {
            set { this.menu = value; }
            get { return this.menu; }
        }

        public GameProperties.GAMESTATES Gamestate 
        {
            set{this.gamestate = value;}
            get{return this.gamestate;}
        }

        public GameProperties.PLAYERS Players
        {
            get
            {
                return this.players;
            }
            set
            {
                this.players = value;
            }
        }

        public Camera Camera
        {
            get { return this.camera; }
        }

        /// <summary>
        /// Can still hold a second buggie in one-player mode, because switching back to one player
        /// only removes it from Components.
        /// </summary>
        public List<Buggie> Buggies
        {
            get { return this.buggies; }
        }

        public int ActiveItem
        {
            get { return this.activeItem; }
        }

        public Clock Clock
        {
            get { return this.clock; }
        }

        public Audio Musik
        {
            get { return this.musik; }
        }

        #endregion

        public Game()
        {
            content = new ContentManager(Services);
            content.RootDirectory = "Content";
            graphics = new GraphicsDeviceManager(this);
            Components.Add(new GfxManager(this, graphics));
            renderDevice = GameProperties.RENDERDEVICE.SCREEN;


            Window.AllowUserResizing = true;
            Window.ClientSizeChanged += new EventHandler(Resize);
            Window.ScreenDeviceNameChanged += new EventHandler(ScreenChange);

            physicSystem = new PhysicsSystem();
            // Builds a collision grid of 32 by 32 by 32 cells, each 30 units on a side, so it
            // spans 960 units along each axis.
            physicSystem.CollisionSystem = new CollisionSystemGrid(32, 32, 32, 30, 30, 30);
            // With freezing off, resting bodies keep being simulated instead of being put to
            // sleep.
            physicSystem.EnableFreezing = false;
            physicSystem.SolverType = PhysicsSystem.Solver.Normal;
            physicSystem.CollisionSystem.UseSweepTests = false;

            debugPhysics = new DebugPhysics(this);
            // Physics debug drawing starts off. F5 in UpdateTrack toggles it.
            debugPhysics.Enabled = false;
            debugPhysics.DrawOrder = 1;
            Components.Add(debugPhysics);

            // The input device is picked once here from whether gamepad one is connected, and is
            // never checked again. It is passed to every Buggie and to the Menu.
            if (GamePad.GetState(PlayerIndex.One).IsConnected)
            {
                System.Console.WriteLine("Using Gamepad");
                inputDevice = GameProperties.INPUTDEVICE.GAMEPAD;
            }
            else
            {
                System.Console.WriteLine("Using Keyboard");
                inputDevice = GameProperties.INPUTDEVICE.KEYBOARD;
            }
        }

        protected override void LoadContent()
        {
            // The track branches use buggies, korbList, standardshader and the loaded models, so
            // the TOLOAD pass of the default branch must have run before any of them.
            switch (gamestate)
            {
                case GameProperties.GAMESTATES.IMHUEHNERSTALL:
                    // The second buggie is created only once: when two players are chosen and it
                    // does not exist yet. Later races reuse it. On this track it starts at
                    // BUGGIE2_INIT_POSITION, while the other tracks use BUGGIE_INIT_POSITION.
                    if (players == GameProperties.PLAYERS.PLAYER2 && buggies.Count == 1)
                    {
                        System.Console.WriteLine();
                        buggies.Add(new Buggie(this, buggie2Model, wheelModel, lightBox, inputDevice, Matrix.Identity, GameProperties.Instance.BUGGIE2_INIT_POSITION, standardshader, PlayerIndex.Two));
                        buggies[1].LoadTextures(content);
                        Components.Add(buggies[1]);
                    }

                    // A new track component is built on every entry. UnloadContent removes it and
                    // its physics mesh when the track is left.
                    track = new ImHuehnerstall(this, content.Load<Model>("Models\\imHuehnerstall"), Matrix.Identity, Vector3.Zero, standardshader,GameProperties.TRACK.IMHUEHNERSTALL);
                    track.LoadTextures(content);
                    Components.Add(track);

                    // Moves the existing baskets to this track's positions instead of creating new
                    // ones, so korbList must have at least KORBHSPOSITIONS.Length entries.
                    for (int i = 0; i < GameProperties.Instance.KORBHSPOSITIONS.Length; i++)
                    {
                        korbList[i].PhysicsBody.Position = GameProperties.Instance.KORBHSPOSITIONS[i];
                    }
                    break;

                case GameProperties.GAMESTATES.INDERSAUEREI:
                    if (players == GameProperties.PLAYERS.PLAYER2 && buggies.Count == 1)
                    {

                        buggies.Add(new Buggie(this, buggie2Model, wheelModel, lightBox, inputDevice, Matrix.Identity, GameProperties.Instance.BUGGIE_INIT_POSITION, standardshader, PlayerIndex.Two));
                        buggies[1].LoadTextures(content);
                        Components.Add(buggies[1]);
                    }

                    track = new InderSauerei(this, content.Load<Model>("Models\\indersauerei"), Matrix.Identity, Vector3.Zero, standardshader,GameProperties.TRACK.INDERSAUEREI);
                    track.LoadTextures(content);
                    Components.Add(track);

                    // Same repositioning for this track, driven by KORBPOSITIONS_IDS. korbList
                    // must be at least that long.
                    for (int i = 0; i < GameProperties.Instance.KORBPOSITIONS_IDS.Length; i++)
                    {
                        korbList[i].PhysicsBody.Position = GameProperties.Instance.KORBPOSITIONS_IDS[i];
                    }
                    break;

                //Um die Ladezeit in den anderen Levels zu sparen.
                case GameProperties.GAMESTATES.IMKORNFELD:
                    if (players == GameProperties.PLAYERS.PLAYER2 && buggies.Count == 1)
                    {
                        buggies.Add(new Buggie(this, buggie2Model, wheelModel, lightBox, inputDevice, Matrix.Identity, GameProperties.Instance.BUGGIE_INIT_POSITION, standardshader, PlayerIndex.Two));
                        buggies[1].LoadTextures(content);
                        Components.Add(buggies[1]);
                    }
                    // Loads the same model and track type as INDERSAUEREI and leaves the baskets
                    // where they are. Update only prints a message in this state, and Draw shows
                    // the loading screen.
                    track = new InderSauerei(this, content.Load<Model>("Models\\indersauerei"), Matrix.Identity, Vector3.Zero, standardshader,GameProperties.TRACK.INDERSAUEREI);
                    track.LoadTextures(content);
                    Components.Add(track);
                    break;

                default:
                    // Reached both on the first LoadContent call and on the TOLOAD call. Each of
                    // them creates the device references, shadow target, sprite batch and
                    // framerate text anew.
                    device = graphics.GraphicsDevice;

                    defaultViewport = device.Viewport;
                    // LessEqual lets a pixel at exactly the stored depth still be drawn.
                    device.RenderState.DepthBufferFunction = CompareFunction.LessEqual;

                    // The shadow target has one mip level. A separate depth buffer of the same
                    // size is created so the shadow pass can swap it in for the main one, whose
                    // size follows the back buffer.
                    shadowTarget = new RenderTarget2D(device,
                                                      shadowMapSize, shadowMapSize,
                                                      1, SurfaceFormat.Color);
                    shadowStencilBuffer = new DepthStencilBuffer(device,
                                                                 shadowMapSize, shadowMapSize,
                                                                 device.DepthStencilBuffer.Format);

                    // initialize the font for the framerate in the upper right corner of the screen
                    spriteBatch = new SpriteBatch(this.Graphics);
                    // Placed 250 pixels left of PREFERREDBACKPUFFERWIDTH and 25 down. It uses the
                    // preferred width, not the current viewport, so resizing the window does not
                    // move it.
                    framerate = new Text(" ", spriteBatch, content.Load<SpriteFont>("Arial"), new Vector2(GameProperties.Instance.PREFERREDBACKPUFFERWIDTH - 250, 25));

                    // The TOLOAD pass loads every shared asset once and then switches to MENU. Any
                    // other state that reaches this point takes the else branch, which builds the
                    // menu and music.
                    if (gamestate == GameProperties.GAMESTATES.TOLOAD)
                    {
                        // the box which shows the position of the light
                        lightBox = content.Load<Model>("Models\\lighttest");

                        sunlight = new Light(this, lightBox);
                        Components.Add(sunlight);

                        standardshader = new Shader(this.Graphics, content.Load<Effect>("Shaders\\perPixelShader"), this);

                        buggieModel = content.Load<Model>("Models\\buggie");
                        buggie2Model = content.Load<Model>("Models\\buggie_wk");
                        wheelModel = content.Load<Model>("Models\\wheel");
                        // The buggie list is created here with player one at index 0. The track
                        // branches add player two later.
                        buggies = new List<Buggie>();

                        buggies.Add(new Buggie(this, buggieModel, wheelModel, lightBox, inputDevice, Matrix.Identity, GameProperties.Instance.BUGGIE_INIT_POSITION, standardshader, PlayerIndex.One));
                        buggies[0].LoadTextures(content);
                        Components.Add(buggies[0]);

                        eierModel = content.Load<Model>("Models\\ei");
                        ei_weiss_Model = content.Load<Model>("Models\\ei_weiss");
                        mistgabel_Model = content.Load<Model>("Models\\mistgabel");

                        lapCounter = new LapCounter(this, content.Load<Model>("Models\\startZielCounter"), GameProperties.Instance.LAPCOUNTER_TRACK_HS, spriteBatch, content.Load<SpriteFont>("Arial"));

                        // Each race starts without a held item.
                        activeItem = GameProperties.ITEMS.NONE;
                        korbList = new Item[GameProperties.Instance.ITEMCOUNT];
                        for (int i = 0; i < GameProperties.Instance.KORBHSPOSITIONS.Length; i++)
                        {
                            korbList[i] = new Item(this, content.Load<Model>("Models\\korb"), GameProperties.Instance.KORBHSPOSITIONS[i], standardshader, "korb");
                            korbList[i].LoadTextures(content);
                        }

                        activeItemList = new List<Item>();

                        // Every basket becomes a component, so they all update and draw through
                        // base.Update and base.Draw.
                        for (int i = 0; i < korbList.Length; i++)
                            Components.Add(korbList[i]);

                        clock = new Clock(spriteBatch,content.Load<SpriteFont>("Arial"),clockPosition);

                        // Only camera 0 exists at first. Update in MENU adds camera 1 when two
                        // players are selected.
                        cameras = new List<Camera>();
                        cameras.Add(new Camera(this.graphics, 0, this));
                        this.camera = cameras[0];
                        skyBox = new SkyBox(this, "Models\\skybox", "Shaders\\skybox", "Textures\\DefaultSkybox");
                        Components.Add(this.skyBox);
                        
                        // With a single camera, this reads only buggies[0].
                        UpdateCameraChaseTarget();
                        
                        camera.Reset();

                        // From here on Update no longer sees NOTSTARTED, and the next Draw shows
                        // the menu.
                        gamestate = GameProperties.GAMESTATES.MENU;
                    }
                    else
                    {
                        // Menu and music are created on the LoadContent call that happens before
                        // TOLOAD. Draw's default branch calls menu.DrawLoadingScreen, so the menu
                        // must exist before the first frame is drawn.
                        this.menu = new Menu(this, inputDevice);
                        this.musik = new Audio(this);
                        Components.Add(this.musik);
                        this.musik.playCue();
                        this.musik.setLoop(true);
                    }
                    break;
            }
        }

        /// <summary>
        /// Which resources are released depends on the state being left. Leaving MENU unloads
        /// everything from the content manager. Leaving a track, or the results after it, removes
        /// only that track's physics mesh and component; buggies and baskets stay.
        /// </summary>
        protected override void UnloadContent()
        {
            //Die schon geladenen Models werden freigegeben. Auch das aktive Level wird geloescht
            switch (gamestate)
            {
                // States not listed here, such as TOLOAD, HILFE or CREDITS, unload nothing.
                case GameProperties.GAMESTATES.MENU:
                    content.Unload();
                    base.UnloadContent();
                    break;
                case GameProperties.GAMESTATES.RESULTS:
                case GameProperties.GAMESTATES.IMHUEHNERSTALL:
                    track.removePhysicMesh();
                    Components.Remove(track);
                    break;
                case GameProperties.GAMESTATES.IMKORNFELD:
                    track.removePhysicMesh();
                    Components.Remove(track);
                    break;
                case GameProperties.GAMESTATES.INDERSAUEREI:
                    track.removePhysicMesh();
                    Components.Remove(track);
                    break;
            }
        }

        private void ScreenChange(object sender, EventArgs ea)
        {
        }

        public void Resize(object sender, EventArgs ea)
        {
            // This is how the graphics device gets a new Viewport for us when we call Present.
            defaultViewport = graphics.GraphicsDevice.Viewport;
            // Before the loading pass there are no cameras yet; they take the viewport then.
            if (cameras == null)
                return;

            // SelectedPlayer 1 means two players, and cameras[1] must already exist, which the
            // MENU branch of Update ensures. The camera field always ends up at cameras[0].
            if (menu.SelectedPlayer == 1)
            {
                camera = cameras[1];
                camera.SetScreen(defaultViewport,menu.SelectedPlayer,GameProperties.PLAYERS.PLAYER2);
            }
            camera = cameras[0];
            camera.SetScreen(defaultViewport,menu.SelectedPlayer,GameProperties.PLAYERS.PLAYER1);

        }


        protected override void Update(GameTime gameTime)
        {
            switch (gamestate)
            {
                // TotalRealTime.Seconds is only the seconds part of the TimeSpan (0 to 59), not
                // the total. At 2.3 s of real time it reads 2, so loading starts.
                case GameProperties.GAMESTATES.NOTSTARTED:
                    if (gameTime.TotalRealTime.Seconds >= 2)
                    {
                        gamestate = GameProperties.GAMESTATES.TOLOAD;
                        LoadContent();
                    }
                    break;
                case GameProperties.GAMESTATES.MENU:
                    menu.Update();
                    // The full viewport is restored so the menu covers the whole window after a
                    // split-screen race.
                    device.Viewport = defaultViewport;

                    // SelectedPlayer 0 means one player and 1 means two players. This runs on
                    // every menu frame, so the camera layout follows the current choice.
                    switch (menu.SelectedPlayer)
                    {
                        case 0:
                            // The second buggie is only removed from Components and stays in the
                            // buggies list; a later two-player selection adds it back.
                            if (buggies.Count == 2)
                                Components.Remove(buggies[1]);

                            // The second camera is discarded here and created again if two players
                            // are picked later.
                            if (cameras.Count == 2)
                                cameras.Remove(cameras[1]);

                            this.camera = cameras[0];
                            cameras[0].SetScreen(defaultViewport, menu.SelectedPlayer, GameProperties.PLAYERS.PLAYER1);
                            break;
                        case 1:
                            if (cameras.Count < 2)
                            {
                                cameras.Add(new Camera(this.graphics, 1, this));
                            }
                            // The second buggie is added back only if it exists. Before the first
                            // two-player race it is created by the track branch of LoadContent
                            // instead.
                            if (buggies.Count == 2 && !Components.Contains(buggies[1]))
                                Components.Add(buggies[1]);

                            cameras[0].SetScreen(this.defaultViewport, menu.SelectedPlayer, GameProperties.PLAYERS.PLAYER1);
                            cameras[1].SetScreen(this.defaultViewport, menu.SelectedPlayer, GameProperties.PLAYERS.PLAYER2);
                            break;
                    }
                    break;
                case GameProperties.GAMESTATES.RESULTS:
                    // Reads the current key state without edge detection. The RESULTS case of
                    // UnloadContent removes the track before the menu returns.
                    if (Keyboard.GetState().IsKeyDown(Keys.Escape))
                    {
                        this.callUnloadContent();
                        gamestate = GameProperties.GAMESTATES.MENU;
                    }
                    break;
                case GameProperties.GAMESTATES.IMHUEHNERSTALL:
                    // Each track writes its own depthBias value to the shader on every frame
                    // before updating.
                    standardshader.depthBias.SetValue(68.0f);
                    this.UpdateTrack(gameTime);
                    break;
                case GameProperties.GAMESTATES.IMKORNFELD:
                    System.Console.WriteLine("Dieses Level gibts noch nicht");
                    break;
                case GameProperties.GAMESTATES.INDERSAUEREI:
                    standardshader.depthBias.SetValue(94f);
                    this.UpdateTrack(gameTime);
                    break;
            }
            base.Update(gameTime);
        }

        /// <summary>
        /// Copies position, forward direction and up vector from each buggie's physics body to the
        /// camera with the same index.
        /// </summary>
        void UpdateCameraChaseTarget()
        {
            for (int i = 0; i < cameras.Count; i++)
            {
                cameras[i].ChasePosition = buggies[i].PhysicsBody.Position;
                cameras[i].ChaseDirection = buggies[i].PhysicsBody.Orientation.Forward;
                cameras[i].Up = buggies[i].PhysicsBody.Orientation.Up;
            }
            
        }

        void UpdateTrack(GameTime gameTime)
        {
             // Update the physics simulation
            this.physicSystem.Integrate(1.0f / 60.0f);

           // Cameras update before UpdateCameraChaseTarget runs below, so each camera works with
           // the chase values set on the previous frame.
           for (int i = 0; i < cameras.Count; i++)
                cameras[i].Update(gameTime);
            // Only the buggies of the players racing, one per camera.
            for (int i = 0; i < cameras.Count; i++)
            {
                // Only buggies with a camera are updated, so an idle second buggie in one-player
                // mode is skipped here.
                buggies[i].Update(gameTime);
                lapCounter.Update(gameTime, buggies[i]);
            }

            this.UpdateCameraChaseTarget();

            clock.updateClock(gameTime);


            // This snapshot is what gets stored as oldKeyboardState at the end. The checks below
            // read a fresh state but compare it against the stored one.
            KeyboardState keyState = Keyboard.GetState();

            // press escape key to exit program
            if (Keyboard.GetState().IsKeyDown(Keys.Escape) && oldKeyboardState.IsKeyUp(Keys.Escape))
            {
                this.callUnloadContent();
                this.gamestate = GameProperties.GAMESTATES.MENU;
            }

            // press F2 to toggle the display of the framerate
            if (Keyboard.GetState().IsKeyDown(Keys.F2) && oldKeyboardState.IsKeyUp(Keys.F2))
            {
                viewFramerate = !viewFramerate;
                System.Console.WriteLine("Framerate: " + viewFramerate);
            }

            // press F3 to toggle wireframe rendering
            if (Keyboard.GetState().IsKeyDown(Keys.F3) && oldKeyboardState.IsKeyUp(Keys.F3))
            {
                viewWireframe = !viewWireframe;
                if (viewWireframe)
                {
                    device.RenderState.FillMode = FillMode.WireFrame;
                    System.Console.WriteLine("Wireframe: " + viewWireframe);
                }
                else
                {
                    device.RenderState.FillMode = FillMode.Solid;
                    System.Console.WriteLine("Wireframe: " + viewWireframe);
                }
            }

            // press F4 to toggle the display of the shadowMap
            if (Keyboard.GetState().IsKeyDown(Keys.F4) && oldKeyboardState.IsKeyUp(Keys.F4))
            {
                // The shadow map overlay is drawn at the end of RenderTrack, in the top-left 256
                // by 256 pixels.
                viewShadowMap = !viewShadowMap;
                System.Console.WriteLine("ShadowMap: " + viewShadowMap);
            }

            // press F5 to activate rendering of the physic bounding boxes
            if (Keyboard.GetState().IsKeyDown(Keys.F5) && oldKeyboardState.IsKeyUp(Keys.F5))
            {
                debugPhysics.Enabled = !debugPhysics.Enabled;
                System.Console.WriteLine("Bounding Boxes Physic: " + debugPhysics.Enabled);
            }

            // F8 flips the flag that ViewFrustumCullingActive exposes.
            if (keyState.IsKeyDown(Keys.F8) && oldKeyboardState.IsKeyUp(Keys.F8))
            {
                viewFrustumCullingActive = !viewFrustumCullingActive;
                System.Console.WriteLine("viewFrustumCullingActive: " + viewFrustumCullingActive);
            }

            this.oldKeyboardState = keyState;

            // Debug vertex data is cleared at the end of every track update, whether or not F5
            // drawing is on.
            debugPhysics.ClearVertexData();
        }

        protected override void Draw(GameTime gameTime)
        {
            if (viewFramerate)
            {
                // ElapsedGameTime.Milliseconds is an integer, so a 16 ms frame shows 62.5. A frame
                // under 1 ms gives float Infinity, since float division by zero does not throw.
                fps = 1000f / (gameTime.ElapsedGameTime.Milliseconds);
                framerate.TextString = fps.ToString();
            }
            else
            {
                // The text is emptied rather than skipped, because framerate.draw is called on
                // every frame.
                framerate.TextString = "";
            }

            // States without their own case, such as IMKORNFELD, NOTSTARTED or TOLOAD, show the
            // loading screen.
            switch (this.gamestate)
            {
                case GameProperties.GAMESTATES.MENU:
                    menu.DrawMenu();
                    break;
                case GameProperties.GAMESTATES.HILFE:
                    menu.DrawLoadingScreen();
                    break;
                case GameProperties.GAMESTATES.CREDITS:
                    menu.DrawCreditsScreen();
                    break;
                case GameProperties.GAMESTATES.RESULTS:
                    menu.DrawResult(clock);
                    break;
                case GameProperties.GAMESTATES.INDERSAUEREI:
                    this.RenderTrack(gameTime);
                    break;
                case GameProperties.GAMESTATES.IMHUEHNERSTALL:
                    this.RenderTrack(gameTime);
                    break;
                default:
                    menu.DrawLoadingScreen();
                    break;
            }
            // After a two-player frame the viewport is still the last camera's, so the text is
            // drawn relative to that viewport.
            framerate.draw();
        }

        void RenderTrack( GameTime gameTime)
        {
             // first, we render the shadow map into a rendertexture
             device.SetRenderTarget(0, shadowTarget);
             // The shadow pass must run first, because RenderScreen binds shadowMap to the shader.
             this.RenderTexture(gameTime);
             // RenderTexture has already set the render target back to null, which resolves it, so
             // GetTexture returns this frame's image.
             this.shadowMap = shadowTarget.GetTexture();

             // then we render the normal scene which uses the shadow map
            //für Vollbild
            switch (menu.SelectedPlayer)
            {
                case 0:
                    // In one-player mode the camera field keeps cameras[0], as set by the menu,
                    // and the scene is drawn once over the full viewport.
                    this.device.Viewport = this.defaultViewport;
                    this.RenderScreen(gameTime);
                    break;
                case 1:
                    this.device.Viewport = this.defaultViewport;
                    // Clearing the full viewport first leaves any area outside both camera
                    // viewports white.
                    device.Clear(Color.White);
                    foreach (Camera cam in cameras)
                    {
                        // The camera field is switched so that RenderScreen, and anything reading
                        // the Camera property, sees the camera of the viewport being drawn. After
                        // the loop it stays on the last camera.
                        camera = cam;
                        this.device.Viewport = cam.Viewport;
                        this.RenderScreen(gameTime);
                    }
                    break;
            }

            if (viewShadowMap)
            {
                Rectangle shadowMapRectangle = new Rectangle(0, 0, shadowMapSize, shadowMapSize);
                // SaveStateMode.SaveState restores the device render states after the overlay, so
                // the 3D states set for the scene survive.
                spriteBatch.Begin(SpriteBlendMode.None, SpriteSortMode.Immediate, SaveStateMode.SaveState);
                spriteBatch.Draw(shadowMap, shadowMapRectangle, Color.White);
                spriteBatch.End();
            }

        }

        void RenderTexture(GameTime gameTime)
        {
            // The main depth buffer is kept here and put back after the pass. The 256-pixel target
            // needs a depth buffer of matching size while it is bound.
            DepthStencilBuffer mainStencilBuffer = device.DepthStencilBuffer;
            device.DepthStencilBuffer = shadowStencilBuffer;
            device.Clear(Color.White);
            // While base.Draw runs below, every drawable component renders into the shadow target
            // with renderDevice set to TEXTURE.
            renderDevice = GameProperties.RENDERDEVICE.TEXTURE;

            // Clear the render target to white or everything will end up in shadow. This is opposite from
            // what you'd expect.
            device.Clear(ClearOptions.Target | ClearOptions.DepthBuffer, Color.White, 1.0f, 0);

            base.Draw(gameTime);

            // The main depth buffer is restored before the render target is unbound, so the back
            // buffer is paired with its own depth buffer again.
            device.DepthStencilBuffer = mainStencilBuffer;
            device.SetRenderTarget(0, null);
        }

        void RenderScreen(GameTime gameTime)
        {
            renderDevice = GameProperties.RENDERDEVICE.SCREEN;

            // Clear affects only the current viewport, so in split screen each camera clears its
            // own area.
            device.Clear(ClearOptions.Target | ClearOptions.DepthBuffer, Color.White, 1.0f, 0);
            // Binds the shadow map produced earlier in this frame's RenderTrack call.
            standardshader.depthTexture.SetValue(shadowMap);

            // Components draw first, and the HUD goes on top. In two-player mode all of this runs
            // once per camera, so the lap counter, clock and item HUD appear in each viewport.
            base.Draw(gameTime);
            lapCounter.Draw(camera,camera.Player_index);
            clock.draw();
            menu.DrawHUD(activeItem);
 
        }

        public void callLoadContent(GameProperties.GAMESTATES _newGameState)
        {
            // Each race counts its laps and times from zero.
            lapCounter = new LapCounter(this, content.Load<Model>("Models\\startZielCounter"), GameProperties.Instance.LAPCOUNTER_TRACK_HS, spriteBatch, content.Load<SpriteFont>("Arial"));
            clock = new Clock(spriteBatch, content.Load<SpriteFont>("Arial"), clockPosition);
            // The state is set before LoadContent because LoadContent picks its branch from
            // gamestate.
            this.gamestate = _newGameState;
            this.LoadContent();
        }
        /// <summary>
        /// Public wrapper around the protected UnloadContent. Its branch depends on gamestate at
        /// call time, so callers change the state only afterwards, as Update does.
        /// </summary>
        public void callUnloadContent()
        {
            this.UnloadContent();
        }

        /// <summary>
        /// Stores the held item code that shotItem reads and that RenderScreen passes to the HUD.
        /// </summary>
        public void setActiveItem(int _item)
        {
            this.activeItem = _item;
        }

        public void shotItem(GameTime _gameTime, PlayerIndex _player)
        {
            // PlayerIndex.One becomes 0 and PlayerIndex.Two becomes 1, which index buggies.
            int player = (int)_player;
            int item = activeItem;
            // The held item is cleared before the switch, so an unknown code is used up as well.
            activeItem = GameProperties.ITEMS.NONE;

            switch (item)
            {
                case 1:
                    musik.playEffect(GameProperties.SOUNDEFFECTS.EG);
                    // The item spawns 10 units above the shooter with the same X and Z. Its
                    // textures load before it joins Components, and it stays in activeItemList.
                    activeItemList.Add(new Item(this, this.eierModel, new Vector3(buggies[player].Body.Position.X, buggies[player].Body.Position.Y + 10f, buggies[player].Body.Position.Z), this.standardshader, "ei"));
                    activeItemList[activeItemList.Count - 1].LoadTextures(this.content);
                    Components.Add(this.activeItemList[activeItemList.Count - 1]);

                    break;
                case 2:
                    musik.playEffect(GameProperties.SOUNDEFFECTS.CAT2);
                    activeItemList.Add(new Item(this, this.ei_weiss_Model, new Vector3(buggies[player].Body.Position.X, buggies[player].Body.Position.Y + 10f, buggies[player].Body.Position.Z), this.standardshader, "ei_weiss"));
                    activeItemList[activeItemList.Count - 1].LoadTextures(this.content);
                    Components.Add(this.activeItemList[activeItemList.Count - 1]);
                    break;
                case 3:
                    musik.playEffect(GameProperties.SOUNDEFFECTS.COW);
                    activeItemList.Add(new Item(this, this.mistgabel_Model, new Vector3(buggies[player].Body.Position.X, buggies[player].Body.Position.Y + 10f, buggies[player].Body.Position.Z), this.standardshader, "mistgabel"));
                    activeItemList[activeItemList.Count - 1].LoadTextures(this.content);
                    Components.Add(this.activeItemList[activeItemList.Count - 1]);
                    break;
                case 4:
                    musik.playEffect(GameProperties.SOUNDEFFECTS.LILA);
                    System.Console.WriteLine("Tetra Pak eigesetzt");
                    // This item spawns nothing. It calls a shader-switching method on the shooting
                    // buggie with the current game time.
                    buggies[player].activateMilkaShader(_gameTime);

                    break;
                default:
                    break;
            }
        }
    }
}
