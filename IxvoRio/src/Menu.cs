/*
 * Builds and runs the front end of the game: the main menu, the loading, credits and results
 * screens, and a HUD icon for a collectable. The constructor loads every texture and font through
 * the game's ContentManager and creates the SpriteBatches, so each Draw method depends on
 * construction having finished. Update switches on the game's current Gamestate. In MENU it reads
 * either the first gamepad or the keyboard, chosen by inputDevice, and compares each frame's state
 * with the stored previous one so that a held button acts only once. The selection lives in
 * selectedGroup, selectedPlayer and selectedTrack and is copied into the MenuItem Selected flags
 * that DrawMenu renders. Confirming sets game.Players and calls game.callLoadContent with a track
 * state.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace IxvoRio
{
    /// <summary>
    /// Holds the menu and HUD resources together with the selection state that Update and DrawMenu
    /// share.
    /// </summary>
    public class Menu
    {
        private SpriteBatch menuSprite;
        private SpriteBatch loadingSprite;
        /// <summary>
        /// Separate batch for the HUD. DrawHUD never clears the device, so this icon is drawn on
        /// top of whatever the frame already holds.
        /// </summary>
        private SpriteBatch hudSprite;
        private SpriteBatch resultSprite;
        private GraphicsDevice graphics;
        private ContentManager content;
        private Game game;
        /// <summary>
        /// Set once in the constructor. It decides whether Update polls GamePad PlayerIndex.One or
        /// the keyboard, and it never polls both.
        /// </summary>
        private GameProperties.INPUTDEVICE inputDevice;
        private SpriteFont font;
        /// <summary>
        /// Gamepad state from the previous frame. A button counts as pressed only when it is down
        /// now and was up here, which turns a held button into a single press.
        /// </summary>
        private GamePadState oldGamePadState;
        /// <summary>
        /// Keyboard counterpart of oldGamePadState, used by the same down-now-and-up-before test.
        /// </summary>
        private KeyboardState oldState;

        private Texture2D loadingScreen;
        private Texture2D credits;
        private Texture2D resultsHS;
        private Text loadingString;
        private Text resultString;

        //hud
        private Texture2D hudTetrapak;
        private Texture2D hudEibraun;
        private Texture2D hudMistgabel;
        private Texture2D hudEi;

        //Menu
        private MenuItem[] menuItem = new MenuItem[(int)GameProperties.MENUITEMS.MENUITEM_COUNT];
        /// <summary>
        /// False while the player-count row (items 0 and 1) is active, true while the track row
        /// (items 2 to 4) is active. Up or Down toggles it, and DrawMenu colors the heading of the
        /// active row red.
        /// </summary>
        private bool selectedGroup = false;
        /// <summary>
        /// 0 for one player and 1 for two. It always matches which of menuItem[0] and menuItem[1]
        /// has Selected set.
        /// </summary>
        private int selectedPlayer = 0;
        /// <summary>
        /// Holds the menuItem index of the chosen track (2, 3 or 4), not a 0-based track number. It
        /// starts at 2 because menuItem[2] is created selected.
        /// </summary>
        private int selectedTrack = 2;
        /// <summary>
        /// Direction of the last Left/Right press: 1 for left, 0 for right. In the track row it
        /// decides whether the selection steps backward or forward.
        /// </summary>
        private int side = 0;
        /// <summary>
        /// Top-left position handed to the clock when DrawResult draws the results.
        /// </summary>
        private Vector2 clockPosition = new Vector2(50, 25);

        /// <summary>
        /// One menu entry: an icon at a fixed position with a text label beside it. The icon and
        /// the label color both switch on the Selected flag.
        /// </summary>
        public class MenuItem
        {
            Rectangle icon_range;
            Vector2 icon_position;
            Texture2D icon;
            Texture2D non_active_icon;
            string name = string.Empty;
            string text = string.Empty;
            /// <summary>
            /// The label is drawn in baseColor while unselected and in selectedColor while
            /// selected.
            /// </summary>
            Color baseColor = Color.Black;
            Color selectedColor = Color.Red;
            bool selected = false;

            /// <summary>
            /// Draw shows _texture while the item is selected and _not_active_texture otherwise.
            /// </summary>
            public MenuItem(Texture2D _texture, Texture2D _not_active_texture, string _name, string _text, Vector2 _position, Rectangle _icon, bool _selected)
            {
                SetMenuItems(_name, _text, _position, _icon, _selected);
                non_active_icon = _not_active_texture;
                icon = _texture;
            }

            /// <summary>
            /// Constructor for a button that uses the same texture
            /// for the active and the inactive state
            /// </summary>
            public MenuItem(Texture2D _texture, string _name, string _text, Vector2 _position, Rectangle _icon, bool _selected)
            {
                SetMenuItems(_name, _text, _position, _icon, _selected);
                // Both states point at the same texture, so for these items only the label color
                // shows the selection.
                non_active_icon = _texture;
                icon = _texture;
            }

            public bool Selected
            {
                get { return selected; }
                set { selected = value; }
            }

            public string Name
            {
                get { return name; }
            }

            ///<summary>
            ///Sets name, text, position, icon range and selection state of the item
            ///</summary>
            private void SetMenuItems(string _name, string _text, Vector2 _position, Rectangle _icon, bool _selected)
            {
                this.name = _name;
                this.text = _text;
                icon_position = _position;
                selected = _selected;
                icon_range = _icon;
            }

            /// <summary>
            /// Must be called inside a batch the caller has already begun. The label sits 40 px
            /// right of and 5 px below the icon's top-left corner; an icon at (150, 550), for
            /// example, gets its text at (190, 555).
            /// </summary>
            public void Draw(SpriteBatch _menuSprite, SpriteFont _font)
            {
                if (selected == true)
                {
                    _menuSprite.Draw(icon, icon_position, Color.White);
                    _menuSprite.DrawString(_font, text, new Vector2(icon_position.X + 40, icon_position.Y + 5), selectedColor);
                }
                else
                {
                    _menuSprite.Draw(non_active_icon, icon_position, Color.White);
                    _menuSprite.DrawString(_font, text, new Vector2(icon_position.X + 40, icon_position.Y + 5), baseColor);
                }
            }
        }

        /// <summary>
        /// Takes the graphics device and content manager from the game, then builds every screen.
        /// CreateLoadingScreen must run before CreateResults, because resultString is built with
        /// the loadingSprite batch that CreateLoadingScreen assigns.
        /// </summary>
        public Menu(Game _game, GameProperties.INPUTDEVICE _inputDevice)
        {
            game = _game;
            graphics = _game.Graphics;
            content = _game.ContentManager;
            inputDevice = _inputDevice;
            CreateLoadingScreen();
            CreateMenu();
            CreateHUD();
            CreateResults();

            // Seeds the previous keyboard state so that keys already held at construction are not
            // taken as new presses on the first Update.
            oldState = Keyboard.GetState();
        }

        ///<summary>
        ///Creates Menu: Menu items and icons
        ///</summary>
        private void CreateMenu()
        {
            // Fills fixed slots: 0 and 1 are the player counts, 2 to 4 the tracks, and 5 to 8 the
            // button hints. Update and DrawMenu rely on these indices, and DrawMenu draws every
            // slot below MENUITEM_COUNT, so each of those slots must be filled here.
            menuSprite = new SpriteBatch(graphics);

            //Player icons
            menuItem[0] = new MenuItem(
                                    content.Load<Texture2D>(@"Textures\UI\icon_1"),
                                    content.Load<Texture2D>(@"Textures\UI\icon_4"),
                                    "SinglePlayer",
                                    " ",
                                    new Vector2(100, 80),
                                    new Rectangle(0,0,256,256),
                                    true);
            // Starts unselected because selectedPlayer starts at 0.
            menuItem[1] = new MenuItem(
                                        content.Load<Texture2D>(@"Textures\UI\icon_2"),
                                        content.Load<Texture2D>(@"Textures\UI\icon_5"),
                                        "TwoPlayer",
                                        " ",
                                        new Vector2(450, 80),
                                        new Rectangle(512, 512, 768, 768),
                                        false);

            //Track icons
            menuItem[2] = new MenuItem(
                                       content.Load<Texture2D>(@"Textures\UI\icon_hs"),
                                       content.Load<Texture2D>(@"Textures\UI\icon_hs_gray"),
                                       "",
                                       " ",//first Track
                                       new Vector2(100, 320),
                                       new Rectangle(0, 0, 128, 128),
                                       true);
            // Only menuItem[2] starts selected, matching the initial selectedTrack of 2. The three
            // track items are spread across the row at x 100, 320 and 540.
            menuItem[3] = new MenuItem(
                                       content.Load<Texture2D>(@"Textures\UI\icon_is"),
                                       content.Load<Texture2D>(@"Textures\UI\icon_is_gray"),
                                       "",
                                       " ",//second Track
                                       new Vector2(320, 320),
                                       new Rectangle(512, 512, 768, 768),
                                       false);
            menuItem[4] = new MenuItem(
                                       content.Load<Texture2D>(@"Textures\UI\icon_ik"),
                                       content.Load<Texture2D>(@"Textures\UI\icon_ik_gray"),
                                       "",
                                       " ",//third Track
                                       new Vector2(540, 320),
                                       new Rectangle(512, 512, 768, 768),
                                       false);

            //Helpsection
            menuItem[5] = new MenuItem(
                                        content.Load<Texture2D>(@"Textures\UI\button_X"),
                                        "Credits",
                                        "Credits",
                                        new Vector2(150, 550),
                                        new Rectangle(0, 0, 32, 32),
                                        false);
            // The hint items use the single-texture constructor, and Update never changes their
            // Selected flag, so their labels always stay in baseColor.
            menuItem[6] = new MenuItem(
                                        content.Load<Texture2D>(@"Textures\UI\button_B"),
                                        "Hilfe",
                                        "Hilfe",
                                        new Vector2(260, 550),
                                        new Rectangle(0, 0, 32, 32),
                                        false);
            menuItem[7] = new MenuItem(
                                        content.Load<Texture2D>(@"Textures\UI\button_select"),
                                        "Exit Game",
                                        "Beenden",
                                        new Vector2(360, 550),
                                        new Rectangle(0, 0, 32, 32),
                                        false);
            // Hint for the A button, which the gamepad branch of Update treats as confirm.
            menuItem[8] = new MenuItem(
                                        content.Load<Texture2D>(@"Textures\UI\button_A"),
                                        "Weiter",
                                        "Weiter",
                                        new Vector2(490, 550),
                                        new Rectangle(0, 0, 32, 32),
                                        false);


            // Shared by the title, the row headings and every MenuItem label in DrawMenu.
            font = game.ContentManager.Load<SpriteFont>("Arial");
        }

        /// <summary>
        /// Loads the four collectable icons that DrawHUD chooses between by item number.
        /// </summary>
        private void CreateHUD()
        {

            hudSprite = new SpriteBatch(graphics);

            //Collectable Items icons
            hudEibraun = content.Load<Texture2D>(@"Textures\UI\ei_braun_item_128x128");
            hudEi = content.Load<Texture2D>(@"Textures\UI\ei_weiss_item_128x128");
            hudMistgabel = content.Load<Texture2D>(@"Textures\UI\mistgabel_item_128x128");
            hudTetrapak = content.Load<Texture2D>(@"Textures\UI\milka_item_128x128");
        }

        private void CreateLoadingScreen()
        {
            loadingSprite = new SpriteBatch(graphics);

            loadingScreen = content.Load<Texture2D>(@"Textures\UI\ladebildschirm_1024x512");
            // Placed 30 px above the bottom of the preferred back buffer height, at the left edge.
            loadingString = new Text("Text",
                                      loadingSprite,
                                      content.Load<SpriteFont>("Arial"),
                                      new Vector2(10, GameProperties.Instance.PREFFERREDBACKPUFFERHEIGHT - 30));

            loadingSprite = new SpriteBatch(graphics);

            // Drawn by DrawCreditsScreen through the same batch as the loading image.
            credits = content.Load<Texture2D>(@"Textures\UI\credits_1024x512");
        }

        private void CreateResults()
        {
            resultSprite = new SpriteBatch(graphics);
            resultsHS = content.Load<Texture2D>(@"Textures\UI\hsausschnitt_512x512");

            // Drawn through loadingSprite rather than resultSprite, at the same bottom-left spot
            // as loadingString.
            resultString = new Text("Text",
                                      loadingSprite,
                                      content.Load<SpriteFont>("Arial"),
                                      new Vector2(10, GameProperties.Instance.PREFFERREDBACKPUFFERHEIGHT - 30));


        }

        /// <summary>
        /// Clears to white and draws the loading image at the top-left inside its own Begin/End
        /// pair, so it must not be called while another batch on the device is open.
        /// </summary>
        public void DrawLoadingScreen()
        {
            graphics.Clear(Color.White);

            // With SaveStateMode.SaveState, End restores the render states that sprite drawing
            // changed, so later rendering in the same frame does not inherit them.
            loadingSprite.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.FrontToBack, SaveStateMode.SaveState);

            loadingSprite.Draw(loadingScreen,
                                new Vector2(0, 0),
                                Color.White);

            loadingSprite.End();
        }

        /// <summary>
        /// Same pattern as DrawLoadingScreen but shows the credits image.
        /// </summary>
        public void DrawCreditsScreen()
        {
            graphics.Clear(Color.White);

            loadingSprite.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.FrontToBack, SaveStateMode.SaveState);

            loadingSprite.Draw(credits,
                                new Vector2(0, 0),
                                Color.White);

            loadingSprite.End();
        }

        public void DrawMenu()
        {
            // The menu clears the whole screen first, so it is a full-frame draw and not an
            // overlay.
            graphics.Clear(Color.White);
            menuSprite.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.FrontToBack, SaveStateMode.SaveState);

            // After the title and all items, the heading of the active row, chosen by
            // selectedGroup, is drawn red and the other heading black. The player heading at (320,
            // 80) sits between the two player icons. The track heading at (350, 300) sits just
            // above the track row at y 320.
            menuSprite.DrawString(font, "IxvoRio", new Vector2(300, 30), Color.Black);

            //Draws Menu items
            for (int i = 0; i < (int)GameProperties.MENUITEMS.MENUITEM_COUNT; i++)
                menuItem[i].Draw(menuSprite, font);

            //draw Text
            if (!selectedGroup)
            {
                //Anzahl Spieler
                menuSprite.DrawString(font, "Anzahl Spieler", new Vector2(320, 80), Color.Red);

                //Strecke
                menuSprite.DrawString(font, "Strecke", new Vector2(350, 300), Color.Black);
            }
            else
            {
                //Anzahl Spieler
                menuSprite.DrawString(font, "Anzahl Spieler", new Vector2(320, 80), Color.Black);

                //Strecke
                menuSprite.DrawString(font, "Strecke", new Vector2(350, 300), Color.Red);
            }

            menuSprite.End();
        }

        /// <summary>
        /// Maps _item to an icon: 1 draws hudEibraun, 2 hudEi, 3 hudMistgabel and 4 hudTetrapak. A
        /// value of 0 or any other number draws nothing but still runs an empty Begin/End. The
        /// screen is not cleared first.
        /// </summary>
        public void DrawHUD(int _item)
        {
            hudSprite.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.FrontToBack, SaveStateMode.SaveState);

            switch (_item)
            {
                case 0:
                    break;
                case 1:
                    // Right-aligned at y 25: x is the back buffer width minus an icon's width
                    // minus ITEM_X_OFFSET. For example, a width of 1024, a 128 px icon and an
                    // offset of 20 give x 876.
                    hudSprite.Draw(hudEibraun,
                                new Vector2((GameProperties.Instance.PREFERREDBACKPUFFERWIDTH - hudEi.Width - GameProperties.Instance.ITEM_X_OFFSET), 25)
                                , new Color(255, 255, 255, 255));
                    break;
                case 2:
                    hudSprite.Draw(hudEi,
                                new Vector2((GameProperties.Instance.PREFERREDBACKPUFFERWIDTH - hudTetrapak.Width - GameProperties.Instance.ITEM_X_OFFSET), 25)
                                , new Color(255, 255, 255, 255));
                    break;
                case 3:
                    hudSprite.Draw(hudMistgabel,
                                new Vector2((GameProperties.Instance.PREFERREDBACKPUFFERWIDTH - hudTetrapak.Width - GameProperties.Instance.ITEM_X_OFFSET), 25)
                                , new Color(255, 255, 255, 255));
                    break;
                case 4:
                    hudSprite.Draw(hudTetrapak,
                                new Vector2((GameProperties.Instance.PREFERREDBACKPUFFERWIDTH - hudTetrapak.Width - GameProperties.Instance.ITEM_X_OFFSET), 25)
                                , new Color(255, 255, 255, 255));
                    break;
            }

            hudSprite.End();
        }

        /// <summary>
        /// Clears the screen and draws the results picture at (250, 0). The clock then draws its
        /// results at clockPosition, and the status line is drawn last. The picture's batch is
        /// ended before the clock call, so drawResults receives resultSprite closed.
        /// </summary>
        public void DrawResult(Clock _clock)
        {
            game.Graphics.Clear(Color.White);
            resultSprite.Begin(SpriteBlendMode.AlphaBlend, SpriteSortMode.FrontToBack, SaveStateMode.SaveState);
            resultSprite.Draw(resultsHS, new Vector2(250, 0), Color.White);
            resultSprite.End();

            // The font is loaded on each call. ContentManager caches loaded assets by name, so
            // repeated calls return the same font.
            _clock.drawResults(resultSprite, game.ContentManager.Load<SpriteFont>("Arial"), clockPosition);

            // The text is set here because resultString was created with a placeholder string.
            resultString.TextString = "Sauerei wird vorbereitet...";
            resultString.draw();



        }

        /// <summary>
        /// Handles input only in the MENU, HILFE and CREDITS states; any other state does nothing
        /// here. Each state reads just one device, chosen by inputDevice.
        /// </summary>
        public void Update()
        {
            switch (game.Gamestate)
            {
                case GameProperties.GAMESTATES.MENU:
                    if (inputDevice == GameProperties.INPUTDEVICE.GAMEPAD)
                    {
                        // Only the first controller is read.
                        GamePadState gamePadState = GamePad.GetState(PlayerIndex.One);

                        // These checks are separate ifs, not else-if, so several can fire in one
                        // frame. If B and X are both newly pressed, Gamestate ends as CREDITS
                        // because that assignment runs later.
                        if (gamePadState.IsButtonDown(Buttons.B) && oldGamePadState.IsButtonUp(Buttons.B))
                        {
                            game.Gamestate = GameProperties.GAMESTATES.HILFE;
                        }

                        if (gamePadState.IsButtonDown(Buttons.X) && oldGamePadState.IsButtonUp(Buttons.X))
                        {
                            game.Gamestate = GameProperties.GAMESTATES.CREDITS;
                        }

                        // Back exits the game.
                        if (gamePadState.IsButtonDown(Buttons.Back) && oldGamePadState.IsButtonUp(Buttons.Back))
                        {
                            game.Exit();
                        }

                        //Select players or track
                        if ((gamePadState.IsButtonDown(Buttons.DPadLeft) && oldGamePadState.IsButtonUp(Buttons.DPadLeft))
                            || (gamePadState.IsButtonDown(Buttons.DPadRight) && oldGamePadState.IsButtonUp(Buttons.DPadRight)))
                        {
                            // This tests only whether the button is down, not whether the press is
                            // new. If both directions are held, the later Right check wins and
                            // side ends at 0.
                            if (gamePadState.IsButtonDown(Buttons.DPadLeft))
                            {
                                side = 1;
                            }
                            if (gamePadState.IsButtonDown(Buttons.DPadRight))
                            {
                                side = 0;
                            }
                            // In the player row, Left and Right do the same thing. There are only
                            // two items, so any press toggles between them.
                            if (!selectedGroup)
                            {
                                switch (selectedPlayer)
                                {
                                    case 0:
                                        selectedPlayer = 1;
                                        menuItem[0].Selected = false;
                                        menuItem[1].Selected = true;
                                        break;
                                    case 1:
                                        selectedPlayer = 0;
                                        menuItem[0].Selected = true;
                                        menuItem[1].Selected = false;
                                        break;
                                }
                            }
                            else
                            {
                                // With side 0 (Right) the track steps forward 2→3→4→2, and with
                                // side 1 (Left) it steps backward 2→4→3→2. Each step clears the
                                // old item's Selected and sets the new one, so exactly one track
                                // item stays marked.
                                if (side == 0)
                                {
                                switch (selectedTrack)
                                {
                                    case 2:
                                        selectedTrack = 3;
                                        menuItem[2].Selected = false;
                                        menuItem[3].Selected = true;
                                        break;
                                    case 3:
                                        selectedTrack = 4;
                                        menuItem[3].Selected = false;
                                        menuItem[4].Selected = true;
                                        break;
                                    case 4:
                                        selectedTrack = 2;
                                        menuItem[4].Selected = false;
                                        menuItem[2].Selected = true;
                                        break;
                                }
                                }
                                else
                                {
                                    // For example, with selectedTrack at 3, a Left press sets it
                                    // to 2 and moves the highlight from menuItem[3] to
                                    // menuItem[2].
                                    switch (selectedTrack)
                                    {
                                        case 2:
                                            selectedTrack = 4;
                                            menuItem[2].Selected = false;
                                            menuItem[4].Selected = true;
                                            break;
                                        case 3:
                                            selectedTrack = 2;
                                            menuItem[3].Selected = false;
                                            menuItem[2].Selected = true;
                                            break;
                                        case 4:
                                            selectedTrack = 3;
                                            menuItem[4].Selected = false;
                                            menuItem[3].Selected = true;
                                            break;
                                    }
                                }
                            }
                        }

                        //Entering submenu Track selection
                        if ((gamePadState.IsButtonDown(Buttons.DPadUp) && oldGamePadState.IsButtonUp(Buttons.DPadUp))
                            || (gamePadState.IsButtonDown(Buttons.DPadDown) && oldGamePadState.IsButtonUp(Buttons.DPadDown)))
                        {
                            // Up and Down both toggle, because there are only two rows. The item
                            // highlights in both rows stay as they were.
                            selectedGroup = !selectedGroup;
                        }

                        // A confirms: it sets the player count from selectedPlayer, then loads the
                        // track whose menu index is selectedTrack. Players is assigned before
                        // callLoadContent in the same frame.
                        if (gamePadState.IsButtonDown(Buttons.A) && oldGamePadState.IsButtonUp(Buttons.A))
                        {
                            switch (selectedPlayer)
                            {
                                case 0:
                                    game.Players = GameProperties.PLAYERS.PLAYER1;
                                    break;
                                case 1:
                                    game.Players = GameProperties.PLAYERS.PLAYER2;
                                    break;
                            }
                            switch (selectedTrack)
                            {
                                case 2:
                                    game.callLoadContent(GameProperties.GAMESTATES.IMHUEHNERSTALL);
                                    break;
                                case 3:
                                    game.callLoadContent(GameProperties.GAMESTATES.INDERSAUEREI);
                                    break;
                                case 4:
                                    game.callLoadContent(GameProperties.GAMESTATES.IMKORNFELD);
                                    break;
                            }
                        }

                        // Stored after all checks, so every edge test in this frame compared
                        // against the previous frame.
                        oldGamePadState = gamePadState;
                    }
                    else
                    {
                        // Same menu logic as the gamepad branch, using Up/Down, Left/Right and
                        // Enter. This branch has no keys for help, credits or exit.
                        KeyboardState keyboardState = Keyboard.GetState();

                        //Entering submenu Track selection
                        if ((keyboardState.IsKeyDown(Keys.Up) && oldState.IsKeyUp(Keys.Up)) 
                            || (keyboardState.IsKeyDown(Keys.Down) && oldState.IsKeyUp(Keys.Down)))
                        {
                            // Unlike the gamepad branch, the row toggle runs before Left/Right.
                            // Pressing Down and Right in the same frame therefore moves the
                            // selection inside the row that has just become active.
                            selectedGroup = !selectedGroup;
                        }

                        //Select players
                        if ((keyboardState.IsKeyDown(Keys.Left) && oldState.IsKeyUp(Keys.Left))
                            || (keyboardState.IsKeyDown(Keys.Right) && oldState.IsKeyUp(Keys.Right)))
                        {
                            // Both directions are tested for new presses. If Left and Right are
                            // newly pressed together, side ends at 0 because the Right check runs
                            // last.
                            if (keyboardState.IsKeyDown(Keys.Left) && oldState.IsKeyUp(Keys.Left))
                            {
                                side = 1;
                            }
                            if (keyboardState.IsKeyDown(Keys.Right) && oldState.IsKeyUp(Keys.Right))
                            {
                                side = 0;
                            }
                            if (!selectedGroup)
                            {
                                switch (selectedPlayer)
                                {
                                    case 0:
                                        selectedPlayer = 1;
                                        menuItem[0].Selected = false;
                                        menuItem[1].Selected = true;
                                        break;
                                    case 1:
                                        selectedPlayer = 0;
                                        menuItem[0].Selected = true;
                                        menuItem[1].Selected = false;
                                        break;
                                }
                            }
                            else
                            {
                                // Same wrap-around stepping as the gamepad branch: forward for
                                // side 0, backward for side 1.
                                if (side == 0)
                                {
                                    switch (selectedTrack)
                                    {
                                        case 2:
                                            selectedTrack = 3;
                                            menuItem[2].Selected = false;
                                            menuItem[3].Selected = true;
                                            break;
                                        case 3:
                                            selectedTrack = 4;
                                            menuItem[3].Selected = false;
                                            menuItem[4].Selected = true;
                                            break;
                                        case 4:
                                            selectedTrack = 2;
                                            menuItem[4].Selected = false;
                                            menuItem[2].Selected = true;
                                            break;
                                    }
                                }
                                else
                                {
                                    switch (selectedTrack)
                                    {
                                        case 2:
                                            selectedTrack = 4;
                                            menuItem[2].Selected = false;
                                            menuItem[4].Selected = true;
                                            break;
                                        case 3:
                                            selectedTrack = 2;
                                            menuItem[3].Selected = false;
                                            menuItem[2].Selected = true;
                                            break;
                                        case 4:
                                            selectedTrack = 3;
                                            menuItem[4].Selected = false;
                                            menuItem[3].Selected = true;
                                            break;
                                    }
                                }
                            }
                        }

                        //go to game
                        if (keyboardState.IsKeyDown(Keys.Enter) && oldState.IsKeyUp(Keys.Enter))
                        {
                            // Enter confirms the same way A does on the gamepad: the player count
                            // is set first, then the track is loaded.
                            switch (selectedPlayer)
                            {
                                case 0:
                                    game.Players = GameProperties.PLAYERS.PLAYER1;
                                    break;
                                case 1:
                                    game.Players = GameProperties.PLAYERS.PLAYER2;
                                    break;
                            }
                            switch (selectedTrack)
                            {
                                case 2:
                                    game.callLoadContent(GameProperties.GAMESTATES.IMHUEHNERSTALL);
                                    break;
                                case 3:
                                    game.callLoadContent(GameProperties.GAMESTATES.INDERSAUEREI);
                                    break;
                                case 4:
                                    game.callLoadContent(GameProperties.GAMESTATES.IMKORNFELD);
                                    break;
                            }
                        }
                        // Stored last so that the next frame's edge tests compare against this
                        // frame.
                        oldState = keyboardState;
                    }
                    break;
                // Help and credits handle only gamepad Back, which exits. oldGamePadState is not
                // written here, so Back counts as new whenever it is down and was up on the last
                // MENU frame.
                case GameProperties.GAMESTATES.HILFE:
                    if (inputDevice == GameProperties.INPUTDEVICE.GAMEPAD)
                    {
                        GamePadState gamePadState = GamePad.GetState(PlayerIndex.One);
                        if (gamePadState.IsButtonDown(Buttons.Back) && oldGamePadState.IsButtonUp(Buttons.Back))
                        {
                            game.Exit();
                        }
                    }
                    break;
                case GameProperties.GAMESTATES.CREDITS:
                    if (inputDevice == GameProperties.INPUTDEVICE.GAMEPAD)
                    {
                        GamePadState gamePadState = GamePad.GetState(PlayerIndex.One);
                        if (gamePadState.IsButtonDown(Buttons.Back) && oldGamePadState.IsButtonUp(Buttons.Back))
                        {
                            game.Exit();
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Setting this changes what the next MENU Update treats as the previous frame. A button
        /// stored here as down will not count as a new press.
        /// </summary>
        public GamePadState OldGamePadState
        {
            get { return oldGamePadState; }
            set { oldGamePadState = value; }
        }

        /// <summary>
        /// 0 for one player and 1 for two, as changed by Left/Right in the player row.
        /// </summary>
        public int SelectedPlayer
        {
            get { return selectedPlayer; }
        }
    }
}
