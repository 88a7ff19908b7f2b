/*
 * A screen of vertically stacked menu entries under a title sprite. Each Update marks the selected
 * entry as Checked, updates the entries, and moves the selection with the Up and Down keys, the
 * stick or the D-pad. On Enter or A it calls the selected entry's Selected and disables the
 * screen. Load hands the entry sprites and the title to the registered TwoDimensionalCursor
 * service. A screen built in code gets its entries from the caller; a screen rebuilt from saved
 * data restores only its title sprite and starts with an empty entry list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework;
namespace SyvaTo
{
    /// <summary>
    /// Menu Screen Class, a screen with a title sprite and selectable menu entries
    /// </summary>
    public class MenuScreen : GameScreen
    {
        
        public List<MenuEntry> MenuEntries;
        public Sprite Sprite;
        /// <summary>
        /// Assigned only by Load, and only when the cursor service exists.
        /// </summary>
        TwoDimensionalCursor Cursor;
        /// <summary>
        /// Update moves this index by one at a time and never takes it below 0 or past Count - 1.
        /// </summary>
        protected int selectedEntry = 0;
        protected bool Loaded = false;
        protected bool FromFile = false;
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="Title">Title</param>
        /// <param name="Entries">Menu Entries</param>
        public MenuScreen(String Title, List<MenuEntry> Entries)
            : base(GameScreen.GenerateRandomName())
        {
            // This constructor shows the title as text; the other constructor loads a texture
            // instead.
            this.Sprite = new Sprite(Vector2.Zero,Title);
            MenuEntries = Entries;
            foreach(MenuEntry MenuEntry in MenuEntries){
                this.Components.Add(MenuEntry);
                MenuEntry.Parent = this;
            }

            // The layout writes to Sprite, so it must run after the sprite is created.
            this.PutEntriesOnFormation();
        }
        /// <summary>
        /// Constructor 
        /// </summary>
        /// <param name="Entries">Menu Entries</param>
        /// <param name="TextureName">Background texture</param>
        public MenuScreen(List<MenuEntry> Entries, String TextureName)
            : base(GameScreen.GenerateRandomName())
        {
            this.Sprite = new Sprite(TextureName,Vector2.Zero);
            MenuEntries = Entries;
            foreach (MenuEntry MenuEntry in MenuEntries)
            {
                this.Components.Add(MenuEntry);
                MenuEntry.Parent = this;
            }

            this.PutEntriesOnFormation();
        }

        public MenuScreen()
            : base()
        {
            // This constructor leaves Sprite and MenuEntries null, so DeserializeData must run
            // before Update, Draw or Load.
            this.FromFile = true;
        }

        /// <summary>
        /// Selects Menu Entries
        /// </summary>
        public void Select()
        {
            for (int i = 0; i < MenuEntries.Count; i++)
            {
                MenuEntries[i].Checked = false;
            }
            // selectedEntry is kept inside 0..Count-1 by Update; a loaded menu has no entries
            // until they are loaded too.
            if (MenuEntries.Count > 0)
                MenuEntries[selectedEntry].Checked = true;
        }
        /// <summary>
        /// Positions the title sprite and the menu entries
        /// </summary>
        public void PutEntriesOnFormation() 
        {
            for (int i = 0; i < MenuEntries.Count; i++)
            {
                // The title position is set inside the loop, so with no entries the title stays at
                // its constructor position (0, 0).
                this.Sprite.Position = new Vector2(200, 50);
                // Entry i is placed at y = 100 + 50i; for example, the third entry (i = 2) lands
                // at (50, 200).
                MenuEntries[i].Sprite.Position = new Vector2(50, (i * 50) + 100);
            }
        }

        /// <summary>
        /// Load this screen and add menu entries.
        /// </summary>
        public void Load()
        {
            // Without the cursor service nothing is handed over, Loaded stays false, and the
            // selection is not marked until the next Update.
            if (!Engine.Services.ContainsService(typeof(TwoDimensionalCursor)))
            {
            }
            else
            {
                Cursor = Engine.Services.GetService<TwoDimensionalCursor>();

                for (int i = 0; i < MenuEntries.Count; i++)
                {
                    Cursor.List.Add(MenuEntries[i].Sprite);
                }
                // The title sprite is added after the entries, so it is the last item in the
                // cursor's list.
                Cursor.List.Add(this.Sprite);

                Loaded = true;
                this.Select();
            }
        }

        /// <summary>
        /// Update all the menu entries and stuff
        /// </summary>
        public override void Update()
        {
            // Checked is refreshed before input is read, so a selection change made in this frame
            // is only marked on the next Update.
            this.Select();

            PlayerIndex x;
            foreach (MenuEntry MenuEntry in MenuEntries)
            {
                MenuEntry.Update();
                

            }
            if (Engine.Input.IsNewKeyPress(Keys.Up, PlayerIndex.One, out x) || 
                    Engine.Input.IsAnyNewButtonPress(Buttons.LeftThumbstickUp, out x)
                    || Engine.Input.IsAnyNewButtonPress(Buttons.DPadUp, out x))
            {
                // Up at entry 0 and Down at the last entry do nothing, so the selection never
                // wraps around.
                if (this.selectedEntry > 0)
                    this.selectedEntry--;

            }
            if (Engine.Input.IsNewKeyPress(Keys.Down, PlayerIndex.One, out x) ||
                   Engine.Input.IsAnyNewButtonPress(Buttons.LeftThumbstickDown, out x)||
                   Engine.Input.IsAnyNewButtonPress(Buttons.DPadDown ,out x))
            {
                if (this.selectedEntry < MenuEntries.Count - 1)
                    this.selectedEntry++;

            }

            if (Engine.Input.IsNewKeyPress(Keys.Enter, PlayerIndex.One, out x) || Engine.Input.IsAnyNewButtonPress(Buttons.A, out x))
            {
                for(int i=0;i<this.MenuEntries.Count;i++){
                if (i == this.selectedEntry)
                {
                    MenuEntries[i].Selected();
                    // Disable clears this screen's components and removes the screen from the
                    // engine's list. The rest of this Update still runs, including the sprite
                    // update and base.Update.
                    this.Disable();
                }
                }
            }
            this.Sprite.Update();
            base.Update();
        }

        /// <summary>
        /// Draw this screen
        /// </summary>
        public override void Draw()
        {
            base.Draw();
            this.Sprite.Draw();
        }

        public override void SerializeData()
        {
            base.SerializeData();
            // The sprite's fields are saved under the MenuScreen prefix. Its type name is saved as
            // well, so DeserializeData can rebuild the same Sprite subclass.
            this.Sprite.SerializeData(this.Data, "MenuScreen");
            this.Data.AddData("MenuScreen.Sprite", this.Sprite.GetType().ToString());
        }

        public override void DeserializeData()
        {
            base.DeserializeData();
            this.MenuEntries = new List<MenuEntry>();
            // The saved type name must resolve through Type.GetType, and Activator needs that type
            // to have a parameterless constructor.
            Type t = Type.GetType(this.Data.GetData<String>("MenuScreen.Sprite"));
            this.Sprite = (Sprite)Activator.CreateInstance(t);
            this.Sprite.DeserializeData(this.Data, "MenuScreen");
            // Entries are not saved, so after loading the list is empty and Load gives only the
            // title sprite to the cursor.
            this.Load();
        }
    }
}
