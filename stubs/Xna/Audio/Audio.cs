// Stand-in for the XNA Framework 3.1: XACT audio and sound effects. No sound is played; a cue or
// sound effect that starts prints "frame N: sound NAME" (TextScreen.Sound). The XACT files are not
// read. A cue has no length: once played it counts as playing until it is stopped.
using System;

namespace Microsoft.Xna.Framework.Audio
{
    public enum AudioStopOptions
    {
        AsAuthored,
        Immediate,
    }

    public class AudioEngine : IDisposable
    {
        public AudioEngine(string settingsFile) { }

        public void Update() { }
        public void Dispose() { }
    }

    public class WaveBank : IDisposable
    {
        public WaveBank(AudioEngine audioEngine, string nonStreamingWaveBankFilename) { }

        public void Dispose() { }
    }

    public class SoundBank : IDisposable
    {
        public SoundBank(AudioEngine audioEngine, string filename) { }

        public Cue GetCue(string name)
        {
            return new Cue(name);
        }

        public void PlayCue(string name)
        {
            GetCue(name).Play();
        }

        public void Dispose() { }
    }

    public class Cue : IDisposable
    {
        internal Cue(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
        public bool IsPlaying { get; private set; }
        public bool IsPaused { get; private set; }
        public bool IsStopped { get; private set; }
        public bool IsPrepared { get { return !IsPlaying && !IsStopped; } }
        public bool IsDisposed { get; private set; }

        public void Play()
        {
            IsPlaying = true;
            TextScreen.Sound(Name);
        }

        public void Pause()
        {
            if (IsPlaying)
                IsPaused = true;
        }

        public void Resume()
        {
            IsPaused = false;
        }

        public void Stop(AudioStopOptions options)
        {
            IsPlaying = IsPaused = false;
            IsStopped = true;
        }

        public void Dispose()
        {
            IsDisposed = true;
        }
    }

    public class SoundEffect : IDisposable
    {
        /// <summary>Made by ContentManager.Load, which then sets Name to the asset name.</summary>
        SoundEffect() { }

        public string Name { get; private set; }

        public bool Play()
        {
            TextScreen.Sound(Name);
            return true;
        }

        public void Dispose() { }
    }
}
