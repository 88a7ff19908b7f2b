using System;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SyvaTo
{
    /// <summary>
    /// One entry of a MenuScreen: a text sprite that the menu checks and selects. It joins the
    /// menu when the menu is made, not when the entry is made.
    /// </summary>
    public class MenuEntry : Component
    {
        /// <summary>
        /// The sprite of the entry, placed by the menu
        /// </summary>
        public Sprite Sprite;

        /// <summary>
        /// Is this the entry the menu points at?
        /// </summary>
        public bool Checked;

        /// <summary>
        /// Raised when the menu selects this entry
        /// </summary>
        public event EventHandler Selection;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="Text">Text of the entry</param>
        public MenuEntry(String Text)
            : base()
        {
            this.Sprite = new Sprite(Vector2.Zero, Text);
        }

        /// <summary>
        /// Used by loading; Sprite stays null until DeserializeData runs.
        /// </summary>
        public MenuEntry()
            : base()
        {
        }

        /// <summary>
        /// Called by the menu when this entry is chosen.
        /// </summary>
        public virtual void Selected()
        {
            if (Selection != null)
                Selection(this, EventArgs.Empty);
        }

        /// <summary>
        /// The checked entry is drawn yellow, the others white.
        /// </summary>
        public override void Update()
        {
            this.Sprite.Color = this.Checked ? Color.Yellow : Color.White;
            this.Sprite.Update();
            base.Update();
        }

        public override void Draw()
        {
            this.Sprite.Draw();
            base.Draw();
        }

        public override void SerializeData()
        {
            base.SerializeData();
            this.Sprite.SerializeData(this.Data, "MenuEntry");
            this.Data.AddData("MenuEntry.Sprite", this.Sprite.GetType().ToString());
        }

        /// <summary>
        /// Joins the saved parent screen and, when that is a menu, its entries again.
        /// </summary>
        public override void DeserializeData()
        {
            base.DeserializeData();
            Type t = Type.GetType(this.Data.GetData<String>("MenuEntry.Sprite"));
            this.Sprite = (Sprite)Activator.CreateInstance(t);
            this.Sprite.DeserializeData(this.Data, "MenuEntry");
            if (this.Parent is MenuScreen)
                ((MenuScreen)this.Parent).MenuEntries.Add(this);
        }
    }
}
