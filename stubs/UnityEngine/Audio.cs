// Stands in for the Unity engine's audio (AudioClip, AudioSource, AudioListener), written for this project: no sound, only timing and a printed line.
using System;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public int samples { get; private set; }
        public int channels { get; private set; }
        public int frequency { get; private set; }
        public float length { get { return frequency > 0 ? (float)samples / frequency : 0f; } }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            var clip = new AudioClip { samples = lengthSamples, channels = channels, frequency = frequency };
            clip.name = name;
            return clip;
        }
    }

    /// <summary>
    /// Plays a clip in time only: isPlaying stays true for the clip's length from Time.time at Play (always
    /// while looping); an unmuted Play or PlayOneShot with a clip prints "[sound] clipName".
    /// </summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;
        public bool mute;
        public bool playOnAwake = true;
        public bool bypassEffects, bypassListenerEffects, bypassReverbZones;

        bool playing;
        bool paused;
        float startTime;
        float oneShotsEnd = float.NegativeInfinity;

        public bool isPlaying
        {
            get
            {
                if (!enabled || !gameObject.activeInHierarchy) return false;
                if (playing && !paused && (loop || clip == null || Time.time - startTime < clip.length)) return true;
                return Time.time < oneShotsEnd;
            }
        }

        public void Play()
        {
            if (clip == null || !enabled || !gameObject.activeInHierarchy) return;
            playing = true;
            paused = false;
            startTime = Time.time;
            if (!mute) Console.WriteLine("[sound] " + clip.name);
        }

        public void Stop()
        {
            playing = false;
            paused = false;
            oneShotsEnd = float.NegativeInfinity;
        }

        public void Pause()
        {
            paused = true;
        }

        public void PlayOneShot(AudioClip clip)
        {
            PlayOneShot(clip, 1f);
        }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (clip == null || !enabled || !gameObject.activeInHierarchy) return;
            oneShotsEnd = Math.Max(oneShotsEnd, Time.time + clip.length);
            if (!mute) Console.WriteLine("[sound] " + clip.name);
        }
    }

    public class AudioListener : Behaviour { }
}
