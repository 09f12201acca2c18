// Stand-in for Unity's audio (AudioClip, AudioSource, UnityEngine.Audio.AudioMixer): no sound is made; clips are blank
// placeholders with a length, a source keeps its settings and "plays" for the clip's length in real time, the mixer keeps
// its exposed parameters.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        public int samples { get; private set; }
        public int channels { get; private set; }
        public int frequency { get; private set; }
        public float length { get { return frequency > 0 ? (float)samples / frequency : 0f; } }

        // Unity's factory; here it makes a blank (silent) clip: length = lengthSamples / frequency seconds.
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            if (lengthSamples < 0 || channels <= 0 || frequency <= 0) throw new ArgumentException("AudioClip.Create: bad length, channels or frequency");
            return new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency };
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool mute;
        public bool loop;

        // Playback state, in Time.realtimeSinceStartup seconds (audio runs on whatever the time scale is).
        [NonSerialized] bool playing, paused;
        [NonSerialized] float endTime, remaining;

        float Duration(AudioClip c) { return c.length / Math.Max(Math.Abs(pitch), 0.01f); }

        public void Play()
        {
            paused = false;
            playing = clip != null;
            if (playing) endTime = Time.realtimeSinceStartup + Duration(clip);
        }

        public void Stop() { playing = paused = false; }

        public void Pause()
        {
            if (!isPlaying) return;
            paused = true;
            remaining = endTime - Time.realtimeSinceStartup;
        }

        public void UnPause()
        {
            if (!paused) return;
            paused = false;
            endTime = Time.realtimeSinceStartup + remaining;
        }

        // True from Play until the clip (at this pitch) has run out, unless looping; false while paused or after Stop.
        public bool isPlaying
        {
            get { return playing && !paused && clip != null && (loop || Time.realtimeSinceStartup < endTime); }
        }

        // Unity makes a temporary "One shot audio" object that plays the clip there and is destroyed when it ends.
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
        {
            if (clip == null) return;
            var go = new GameObject("One shot audio");
            go.transform.position = position;
            var source = go.AddComponent<AudioSource>();
            source.clip = clip;
            source.Play();
            Destroy(go, clip.length);
        }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        // Exposed parameters (volumes in dB etc.), as last set.
        [NonSerialized] readonly Dictionary<string, float> exposed = new Dictionary<string, float>();

        public bool SetFloat(string name, float value) { exposed[name] = value; return true; }
        public bool GetFloat(string name, out float value) { return exposed.TryGetValue(name, out value); }
    }
}
