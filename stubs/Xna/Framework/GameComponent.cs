// Stand-in for the XNA Framework 3.1: game components and their collection. Game.Run updates the
// enabled IUpdateable components in UpdateOrder and draws the visible IDrawable ones in DrawOrder;
// the Enabled/Visible/order change events of XNA are not there.
using System;
using System.Collections.ObjectModel;

namespace Microsoft.Xna.Framework
{
    public interface IGameComponent
    {
        void Initialize();
    }

    public interface IUpdateable
    {
        bool Enabled { get; }
        int UpdateOrder { get; }
        void Update(GameTime gameTime);
    }

    public interface IDrawable
    {
        bool Visible { get; }
        int DrawOrder { get; }
        void Draw(GameTime gameTime);
    }

    public class GameComponent : IGameComponent, IUpdateable
    {
        public GameComponent(Game game)
        {
            Game = game;
            Enabled = true;
        }

        public Game Game { get; private set; }
        public bool Enabled { get; set; }
        public int UpdateOrder { get; set; }

        public virtual void Initialize() { }
        public virtual void Update(GameTime gameTime) { }
    }

    public class DrawableGameComponent : GameComponent, IDrawable
    {
        public DrawableGameComponent(Game game)
            : base(game)
        {
            Visible = true;
        }

        public bool Visible { get; set; }
        public int DrawOrder { get; set; }

        /// <summary>Loads the content: the device exists before any component is initialized.</summary>
        public override void Initialize()
        {
            base.Initialize();
            LoadContent();
        }

        protected virtual void LoadContent() { }
        public virtual void Draw(GameTime gameTime) { }
    }

    public sealed class GameComponentCollection : Collection<IGameComponent>
    {
        /// <summary>Set by the game: initializes a component added after the game's Initialize began.</summary>
        internal Action<IGameComponent> Added;

        protected override void InsertItem(int index, IGameComponent item)
        {
            base.InsertItem(index, item);
            if (Added != null)
                Added(item);
        }
    }
}
