// Stand-in for the XNA Framework 3.1: XACT audio and sound effects. No sound is played; a cue or
// sound effect that starts prints "frame N: sound NAME" (TextScreen.Sound). The XACT files are not
// read. A cue has no length: once played it counts as playing.
using System;

namespace Microsoft.Xna.Framework.Audio
{
    public class AudioEngine
    {
        public AudioEngine(string settingsFile) { }

        public void Update() { }
    }

    public class WaveBank
    {
        public WaveBank(AudioEngine audioEngine, string nonStreamingWaveBankFilename) { }
    }

    public class SoundBank
    {
        public SoundBank(AudioEngine audioEngine, string filename) { }

        public Cue GetCue(string name)
        {
            return new Cue(name);
        }
    }

    public class Cue
    {
        internal Cue(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
        public bool IsPlaying { get; private set; }

        public void Play()
        {
            IsPlaying = true;
            TextScreen.Sound(Name);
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
