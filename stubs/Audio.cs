// Stand-in for the engine's audio (stubs/, see README): clips, sources and mixers with no sound output.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public int samples { get; private set; }
        public int channels { get; private set; }
        public int frequency { get; private set; }

        // Seconds: samples / frequency.
        public float length => frequency > 0 ? (float)samples / frequency : 0f;

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            AudioClip clip = new AudioClip();
            clip.name = name;
            clip.samples = lengthSamples;
            clip.channels = channels;
            clip.frequency = frequency;
            return clip;
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;
        public Audio.AudioMixerGroup outputAudioMixerGroup;

        bool playing;
        float startTime;

        public void Play()
        {
            playing = true;
            startTime = Time.time;
        }


        // True from Play() until clip.length / |pitch| seconds of Time.time have passed; always
        // while looping (or at pitch 0); never without a clip.
        public bool isPlaying
        {
            get
            {
                if (!playing || clip == null)
                {
                    return false;
                }
                float speed = Math.Abs(pitch);
                if (loop || speed == 0f)
                {
                    return true;
                }
                return Time.time - startTime < clip.length / speed;
            }
        }
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : UnityEngine.Object
    {
        readonly Dictionary<string, float> parameters = new Dictionary<string, float>();

        // Each exposed parameter starts at 0.
        public AudioMixer(params string[] exposedParameters)
        {
            foreach (string p in exposedParameters)
            {
                parameters[p] = 0f;
            }
        }

        // False (and no change) for a parameter that is not exposed.
        public bool SetFloat(string name, float value)
        {
            if (name == null || !parameters.ContainsKey(name))
            {
                return false;
            }
            parameters[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value)
        {
            value = 0f;
            return name != null && parameters.TryGetValue(name, out value);
        }
    }

    public class AudioMixerGroup : UnityEngine.Object
    {
        public AudioMixer audioMixer { get; private set; }

        public AudioMixerGroup(AudioMixer mixer, string name)
        {
            audioMixer = mixer;
            this.name = name;
        }
    }
}
