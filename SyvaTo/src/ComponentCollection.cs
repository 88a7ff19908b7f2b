/*
 * Keeps a screen's components keyed by their Name, so lookups by name go through the
 * KeyedCollection index and two components with the same name can't both be added. Every insertion
 * also sets the component's Parent to the owning screen.
 */
using System.Collections.ObjectModel;
using Microsoft.Xna.Framework;

namespace SyvaTo
{
    public class ComponentCollection : KeyedCollection<string, Component>
    {
        GameScreen owner;

        public ComponentCollection(GameScreen Owner)
        {
            owner = Owner;
        }

        protected override string GetKeyForItem(Component item)
        {
            return item.Name;
        }


        protected override void InsertItem(int index, Component item)
        {
            item.Parent = owner;
            base.InsertItem(index, item);
        }
        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
        }
    }
}
