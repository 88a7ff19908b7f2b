// Stand-in for the XNA Framework 3.1: songs and the media player. No music is played; a song that
// starts prints "frame N: sound NAME" (TextScreen.Sound). A song has no length: once played it
// counts as playing until it is stopped or paused. Game.Run resets the player to Stopped.
using System;

namespace Microsoft.Xna.Framework.Media
{
    public enum MediaState
    {
        Stopped,
        Playing,
        Paused,
    }

    public sealed class Song : IDisposable
    {
        /// <summary>Made by ContentManager.Load, which then sets Name to the asset name.</summary>
        Song() { }

        public string Name { get; private set; }

        public void Dispose() { }
    }

    public static class MediaPlayer
    {
        public static MediaState State { get; private set; }

        public static void Play(Song song)
        {
            State = MediaState.Playing;
            TextScreen.Sound(song.Name);
        }

        public static void Stop()
        {
            State = MediaState.Stopped;
        }

        public static void Pause()
        {
            if (State == MediaState.Playing)
                State = MediaState.Paused;
        }

        public static void Resume()
        {
            if (State == MediaState.Paused)
                State = MediaState.Playing;
        }

        internal static void Reset()
        {
            State = MediaState.Stopped;
        }
    }
}
