// Stands in for the Unity engine's audio (AudioClip, AudioSource, AudioListener), written for this project: no sound, only timing and a printed line.
using System;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            var clip = new AudioClip { length = frequency > 0 ? (float)lengthSamples / frequency : 0f };
            clip.name = name;
            return clip;
        }
    }

    /// <summary>
    /// Plays a clip in time only: isPlaying stays true for the clip's length from Time.time at Play (always
    /// while looping); an unmuted Play with a clip prints "[sound] clipName".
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
        float startTime;

        public bool isPlaying
        {
            get
            {
                if (!enabled || !gameObject.activeInHierarchy) return false;
                return playing && (loop || clip == null || Time.time - startTime < clip.length);
            }
        }

        public void Play()
        {
            if (clip == null || !enabled || !gameObject.activeInHierarchy) return;
            playing = true;
            startTime = Time.time;
            if (!mute) Console.WriteLine("[sound] " + clip.name);
        }

        public void Stop()
        {
            playing = false;
        }
    }

    public class AudioListener : Behaviour { }
}
