// Stand-in for the XNA Framework 3.1: GameServiceContainer, a plain map from service type to provider.
using System;
using System.Collections.Generic;

namespace Microsoft.Xna.Framework
{
    public class GameServiceContainer : IServiceProvider
    {
        readonly Dictionary<Type, object> services = new Dictionary<Type, object>();

        /// <summary>Throws when the type already has a provider, as XNA does.</summary>
        public void AddService(Type type, object provider)
        {
            services.Add(type, provider);
        }

        /// <summary>Returns null when the type has no provider.</summary>
        public object GetService(Type type)
        {
            object provider;
            services.TryGetValue(type, out provider);
            return provider;
        }
    }
}
