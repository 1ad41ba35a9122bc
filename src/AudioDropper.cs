using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Audio;

//Use this class for playing sounds through the game
//The mixer groups are handed over by the audio manager when it wakes up
public static class AudioDropper
{

    //keeps track of all the audio sources taht is been created by the static function
    public static List<AudioSource> AllSources = new List<AudioSource>();


    //the output mixer groups (channels) that sounds can be played on
    //sounds played without a channel use the first group in the list
    public static List<AudioManager.AudioChannels> groups;

    //the background music so a list because it can be a random selection
    public static List<AudioClip> BackgoundMusic;
    //The audio mixer that is to be applied
    public static AudioMixer Mixer;

    //plays the selected audio source
    static void playSound(AudioSource AS)
    {
        // Unity's bool conversion is false for null and for destroyed sources. Only sources that
        // actually start playing are added to AllSources.
        if (AS)
        {
            AS.Play();
            AllSources.Add(AS);
        }
    }

    //plays a clip based from the static camera
    public static void PlaySound(AudioClip clip)
    {
        if (clip != null && Camera.main != null)
        {
            AudioSource source = CreateSoundObject(clip);
            // The position is copied from the camera once. The source is not parented, so it stays
            // put when the camera moves.
            source.transform.position = Camera.main.transform.position;

            playSound(source);
        }
    }

    //plays a sound but using a set parent
    public static AudioSource PlaySound(AudioClip clip, Transform parent)
    {
        if (clip != null && parent != null)
        {
            AudioSource source = CreateSoundObject(clip);

            // The source is parented first and then zeroed locally, so it sits on the parent and
            // follows it.
            source.transform.parent = parent;
            source.transform.localPosition = Vector3.zero;

            playSound(source);
            return source;
        }
        else
        {
            return null;
        }
    }

    //Play a sound but this function uses a specific channel to play on, Channel names can be see in the audio manager
    public static AudioSource PlaySound(AudioClip clip, Transform parent, string channel)
    {
        if (clip != null && parent != null)
        {
            AudioSource source = CreateSoundObject(clip, channel);

            source.transform.parent = parent;
            source.transform.localPosition = Vector3.zero;

            playSound(source);
            return source;
        }
        else
        {
            return null;
        }
    }

    //Play the sound at a certain position
    public static void PlaySound(AudioClip clip, Vector3 pos)
    {
        if (clip != null)
        {
            AudioSource SoundObject = CreateSoundObject(clip);
            SoundObject.transform.position = pos;
            playSound(SoundObject);
        }
    }

    //plays the sound with a certain random range of pitch
    public static void PlaySound(AudioClip clip, Vector3 pos, float randomMod)
    {
        if (clip != null)
        {
            AudioSource SoundObject = CreateSoundObject(clip);

            // For example, randomMod 0.1 gives a pitch between 0.9 and 1.1, and randomMod 0 always
            // gives exactly 1.
            SoundObject.pitch = Random.Range(1 - randomMod, 1 + randomMod);

            SoundObject.transform.position = pos;
            playSound(SoundObject);
        }
    }

    //plays the sound with a random pitch on the specified mix channel created by the audio manager
    public static void PlaySound(AudioClip clip, Vector3 pos, float randomMod, string channel)
    {
        if (clip != null)
        {
            AudioSource SoundObject = CreateSoundObject(clip, channel);
            SoundObject.pitch = Random.Range(1 - randomMod, 1 + randomMod);

            SoundObject.transform.position = pos;
            playSound(SoundObject);
        }
    }


    //plays the sound with all the settings but also if the sound should be looped or not
public static void PlaySound(AudioClip clip, Vector3 pos, float randomMod, string channel, bool loop)
    {
        if (clip != null)
        {
            AudioSource SoundObject = CreateSoundObject(clip, channel, loop);
            SoundObject.pitch = Random.Range(1 - randomMod, 1 + randomMod);

            SoundObject.transform.position = pos;
            playSound(SoundObject);
        }
    }

    //plays the sound with all the sound setting but also parent it to an object so it follows it
public static void PlaySound(AudioClip clip, Transform parent, float randomMod, string channel, bool loop)
    {
        if (clip != null)
        {
            AudioSource SoundObject = CreateSoundObject(clip, channel, loop);
            SoundObject.pitch = Random.Range(1 - randomMod, 1 + randomMod);

            // Only the clip is checked here. A null parent leaves the object at the scene root,
            // and a zero local position then means the world origin.
            SoundObject.transform.parent = parent;
            SoundObject.transform.localPosition = Vector3.zero;
            playSound(SoundObject);
        }
    }


    //There is equivalent funcionts of all those above but they are for play a random audio clip in a list of clips (Usually replaces an audio clip)
    #region Random Clip Variation
    public static void PlaySound(List<AudioClip> clips, Vector3 pos, float randomMod)
    {
        // GetRandomClip returns null for a null or empty list, so nothing plays. The overloads
        // that return a source return null.
        PlaySound(GetRandomClip(clips), pos, randomMod);
    }

    public static void PlaySound(List<AudioClip> clips, Vector3 pos, float randomMod, string channel)
    {
        PlaySound(GetRandomClip(clips), pos, randomMod, channel);
    }

    public static AudioSource PlaySound(List<AudioClip> clips, Transform parent)
    {
        return PlaySound(GetRandomClip(clips), parent);
    }

    public static AudioSource PlaySound(List<AudioClip> clips, Transform parent, string channel)
    {
        return PlaySound(GetRandomClip(clips), parent, channel);
    }

    //gets the random clip of a list of clips
    static AudioClip GetRandomClip(List<AudioClip> clips)
    {
        if (clips != null && clips.Count >= 1)
        {
            // The int overload of Random.Range excludes its upper bound, so the index stays within
            // 0 to Count - 1.
            return clips[Random.Range(0, clips.Count)];
        }
        return null;
    }
#endregion






    //Below is where the gameobject with the AudioSource component is created
    #region Creating SoundObject
    static AudioSource CreateSoundObject(AudioClip clip)
    {
        GameObject SObject = new GameObject();
        AudioSource AS = SObject.AddComponent(typeof(AudioSource)) as AudioSource;

        // groups is filled by AudioManager.Awake and must be set before any sound plays. An empty
        // list leaves the source on Unity's default output.
        if (groups.Count > 0)
            AS.outputAudioMixerGroup = groups[0].group;

        AS.clip = clip;

        // One-shot sounds get the flag set on their ObjectEffects.
        SObject.AddComponent<ObjectEffects>().DestroyAfterDuration = true;

        return AS;
    }
    #region Channel Variation
    static AudioSource CreateSoundObject(AudioClip clip, string channel)
    {
        GameObject SObject = new GameObject();
        AudioSource AS = SObject.AddComponent(typeof(AudioSource)) as AudioSource;

        if (groups.Count > 0)
        {
            // There is no break, so if several groups share a name the last match wins. An unknown
            // channel leaves the default output, not groups[0].
            foreach (AudioManager.AudioChannels group in groups)
            {
                if (group.name == channel)
                    AS.outputAudioMixerGroup = group.group;
            }
        }
        AS.clip = clip;

        SObject.AddComponent<ObjectEffects>().DestroyAfterDuration = true;

        return AS;
    }

    static AudioSource CreateSoundObject(AudioClip clip, string channel, bool loop)
    {
        GameObject SObject = new GameObject();
        AudioSource AS = SObject.AddComponent(typeof(AudioSource)) as AudioSource;

        if (groups.Count > 0)
        {
            foreach (AudioManager.AudioChannels group in groups)
            {
                if (group.name == channel)
                    AS.outputAudioMixerGroup = group.group;
            }
        }
        AS.clip = clip;

        // The flag is cleared for looping sounds, so only non-looping objects get
        // DestroyAfterDuration.
        SObject.AddComponent<ObjectEffects>().DestroyAfterDuration = !loop;

        AS.loop = loop;

        return AS;
    }
    #endregion
    #endregion

    //adds to the list of all sources
    public static void AddAudioSource(AudioSource AS)
    {
        // Nothing checks for duplicates, so the same source can be listed more than once.
        if (AS)
        {
            AllSources.Add(AS);
        }
    }


    //removes a the source
    public static void RemoveAudioSource(AudioSource AS)
    {
        if (AS)
        {
            // List.Remove takes out only the first occurrence.
            AllSources.Remove(AS);
        }
    }
}
