/*
 * Holds AvatarAnimationEx items that can be looked up by their AnimationName; the insert and
 * remove overrides only pass through to the base collection.
 */
using System.Collections.ObjectModel;

namespace SyvaTo
{
    public class AvatarAnimationCollection : KeyedCollection<string, SyvaTo.AvatarCustom.AvatarAnimationEx>
    {
        public AvatarAnimationCollection()
            : base()
        {
        }

        protected override string GetKeyForItem(SyvaTo.AvatarCustom.AvatarAnimationEx item)
        {
            // The animation name is the key, so adding a second item with the same name throws.
            return item.AnimationName;
        }

        protected override void InsertItem(int index, SyvaTo.AvatarCustom.AvatarAnimationEx item)
        {
            base.InsertItem(index, item);
        }

        protected override void RemoveItem(int index)
        {
            base.RemoveItem(index);
        }
    }
}
