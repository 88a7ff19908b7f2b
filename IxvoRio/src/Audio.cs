/*
 * Plays XACT background music and short sound effects as a game component. The constructor loads
 * the engine and banks from fixed content paths. playCue starts the music cue, and Update restarts
 * it when looping is on and it has ended, then advances the audio engine each frame. playEffect
 * plays one effect at a time and ignores requests while the previous effect is still sounding.
 */
namespace IxvoRio
{
    using Microsoft.Xna.Framework;
    using Microsoft.Xna.Framework.Audio;
    using Microsoft.Xna.Framework.Content;
    using Microsoft.Xna.Framework.GamerServices;
    using Microsoft.Xna.Framework.Graphics;
    using Microsoft.Xna.Framework.Input;
    using Microsoft.Xna.Framework.Storage;

    public class Audio : GameComponent
    {
        public Audio(Game _game) : base(_game)
        {
            this.audioEngine = new Microsoft.Xna.Framework.Audio.AudioEngine(@"Content\Audio\MyGameAudio.xgs");
            this.waveBank = new Microsoft.Xna.Framework.Audio.WaveBank(this.audioEngine, @"Content\Audio\newWaveBank.xwb");
            this.soundBank = new Microsoft.Xna.Framework.Audio.SoundBank(this.audioEngine, @"Content\Audio\newSoundBank.xsb");
            // Fetched but not played, so playEffect has a cue to test IsPlaying on from its first
            // call.
            this.aktuellerEffekt = this.soundBank.GetCue("lila");
        }

        public void playCue()
        {
            // A fresh cue is fetched each time because an XACT cue cannot be restarted once it has
            // stopped.
            this.aktuellerTitel = this.soundBank.GetCue("jericho");
            this.aktuellerTitel.Play();
        }

        public void setLoop(bool _value)
        {
            this.loop = _value;
        }

        public override void Update(GameTime gameTime)
        {
            // aktuellerTitel is set only by playCue, so playCue must run before looping is
            // switched on.
            if (this.loop && !this.aktuellerTitel.IsPlaying)
            {
                this.aktuellerTitel = this.soundBank.GetCue("jericho");
                this.aktuellerTitel.Play();
            }
            // The engine must be updated every frame for cues to advance.
            this.audioEngine.Update();
            base.Update(gameTime);
        }

        public void playEffect(GameProperties.SOUNDEFFECTS _name)
        {
            if (!this.aktuellerEffekt.IsPlaying)
            {
                // Enum values without a case play nothing and leave the current effect in place.
                switch (_name)
                {
                    case GameProperties.SOUNDEFFECTS.LILA:
                        this.aktuellerEffekt = this.soundBank.GetCue("lila");
                        this.aktuellerEffekt.Play();
                        return;

                    case GameProperties.SOUNDEFFECTS.EG:
                        this.aktuellerEffekt = this.soundBank.GetCue("CHICKEN2_FREE");
                        this.aktuellerEffekt.Play();
                        return;

                    case GameProperties.SOUNDEFFECTS.COW:
                        this.aktuellerEffekt = this.soundBank.GetCue("COW_REAL5_FREE");
                        this.aktuellerEffekt.Play();
                        return;

                    case GameProperties.SOUNDEFFECTS.CAT2:
                        this.aktuellerEffekt = this.soundBank.GetCue("CAT2");
                        this.aktuellerEffekt.Play();
                        return;

                    case GameProperties.SOUNDEFFECTS.CAT:
                        this.aktuellerEffekt = this.soundBank.GetCue("CAT");
                        this.aktuellerEffekt.Play();
                        return;
                }
            }
        }
        private Microsoft.Xna.Framework.Audio.AudioEngine audioEngine;
        private Microsoft.Xna.Framework.Audio.WaveBank waveBank;
        private Microsoft.Xna.Framework.Audio.SoundBank soundBank;
        private bool loop;
        private Cue aktuellerTitel;
        private Cue aktuellerEffekt;
    }
}
