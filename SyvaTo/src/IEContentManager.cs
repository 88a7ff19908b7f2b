/*
 * A ContentManager that reads assets fresh on every Load and keeps its own records, so assets can
 * be unloaded one at a time. While PreserveAssets is true, the first object loaded under each name
 * is kept in loaded, and every disposable object created while reading goes into disposable.
 * Unload() disposes all of them, while Unload(name) disposes only that asset.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SyvaTo;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;

namespace SyvaTo
{
    public class IEContentManager : ContentManager
    {
        public bool PreserveAssets = true;

        List<IDisposable> disposable = new List<IDisposable>();
        Dictionary<string, object> loaded = new Dictionary<string, object>();

        public IEContentManager(IServiceProvider serviceProvider)
            : base(serviceProvider)
        {
        }
        public override T Load<T>(string assetName)
        {
            // ReadAsset bypasses the base class cache, so loading one name twice reads it twice,
            // and only the first result stays recorded under that name.
            T result = this.ReadAsset<T>(assetName, RecordIDisposable);

            if (PreserveAssets && !loaded.ContainsKey(assetName))
                loaded.Add(assetName, result);

            return result;
        }
        void RecordIDisposable(IDisposable asset)
        {
            if (PreserveAssets)
                disposable.Add(asset);
        }

        public override void Unload()
        {
            foreach (IDisposable asset in disposable)
                asset.Dispose();

            loaded.Clear();
            disposable.Clear();
        }

        public void Unload(string assetName)
        {
            if (loaded.ContainsKey(assetName))
            {
                if (loaded[assetName] is IDisposable
                    && disposable.Contains((IDisposable)loaded[assetName]))
                {
                    IDisposable disposable = this.disposable[this.disposable.IndexOf((IDisposable)loaded[assetName])];
                    disposable.Dispose();
                    this.disposable.Remove(disposable);
                    
                }
                loaded.Remove(assetName);
                
            }
        }
    }
}
