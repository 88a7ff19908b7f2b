// Stand-in for the XNA Framework 3.1: storage. A device is always connected; a container is a real
// folder <root>/<name>, created when it is opened, where root is the environment variable XNA_STORAGE
// or else a "SavedGames" folder in the user's home. No quotas, no per-player folders.
using System;
using System.IO;

namespace Microsoft.Xna.Framework.Storage
{
    public sealed class StorageDevice
    {
        internal StorageDevice() { }

        public bool IsConnected { get { return true; } }

        public StorageContainer OpenContainer(string titleName)
        {
            string root = Environment.GetEnvironmentVariable("XNA_STORAGE");
            if (string.IsNullOrEmpty(root))
                root = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "SavedGames");
            return new StorageContainer(Directory.CreateDirectory(System.IO.Path.Combine(root, titleName)).FullName);
        }
    }

    public sealed class StorageContainer : IDisposable
    {
        internal StorageContainer(string path)
        {
            Path = path;
        }

        /// <summary>The program's folder.</summary>
        public static string TitleLocation { get { return AppContext.BaseDirectory; } }

        public string Path { get; private set; }

        public void Dispose() { }
    }
}
