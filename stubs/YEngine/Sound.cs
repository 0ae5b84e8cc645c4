// Stand-in for YEngine (see Engine.cs): the game's sounds, played through MonoGame. The sound effects are the
// content "Content/Audio/<SoundName>", the background music the song "Content/<BackGroundSound>".
using System.Collections.Generic;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Media;

namespace YEngine
{
    public class Sound
    {
        // the last sound played
        public SoundCue cue = new SoundCue(null);
        public Song mBackgroundMusic;
        readonly List<SoundEffectInstance> playing = new List<SoundEffectInstance>();

        public Sound(string name)
        {
            Name = name;
        }

        public Sound(string name, GameScreen screen) : this(name) { }

        public string Name { get; set; }
        public string SoundName { get; set; }
        public bool PlaySimultaniously { get; set; } = true;
        public bool IsDisposable { get; set; }
        public bool Apply3DSound { get; set; }

        // effects and their volume, set from the settings menu
        public static bool EffectsOn { get; set; } = true;
        public static float EffectsVolume { get; set; } = 1f;

        public string BackGroundSound
        {
            set => mBackgroundMusic = Engine.Content.Load<Song>("Content/" + value);
        }

        public bool PlayBackgroundInLoop
        {
            set => MediaPlayer.IsRepeating = value;
        }

        public void PlaySound()
        {
            if (!PlaySimultaniously)
                cue.Instance?.Stop();
            playing.RemoveAll(played => played.State == SoundState.Stopped && Dispose(played));
            SoundEffectInstance instance = Engine.Content.Load<SoundEffect>("Content/Audio/" + SoundName).CreateInstance();
            instance.Volume = EffectsOn ? EffectsVolume : 0f;
            instance.Play();
            playing.Add(instance);
            cue = new SoundCue(instance);
        }

        static bool Dispose(SoundEffectInstance instance)
        {
            instance.Dispose();
            return true;
        }

        public void PauseSound() => cue.Instance?.Pause();

        public void ResumeSound()
        {
            if (cue.Instance?.State == SoundState.Paused)
                cue.Instance.Resume();
        }

        public class SoundCue
        {
            public SoundCue(SoundEffectInstance instance) { Instance = instance; }
            public SoundEffectInstance Instance { get; }
            public bool IsPlaying => Instance?.State == SoundState.Playing;
        }
    }
}
