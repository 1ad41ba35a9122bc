using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;

//Audio manager controls the back ground music and all sounds
public class AudioManager : MonoBehaviour
{
  
    //A named mixer group (channel) that sounds can be played on
    [System.Serializable]
    public class AudioChannels
    {
        [SerializeField]
        public string name;
        [SerializeField]
        public AudioMixerGroup group;
    }

    public static AudioManager AM;  //holds the single instance of this class as a singleton
    //the audio mixer whose exposed volume parameters (Master, Music, SFX) are set from the settings
    public AudioMixer Mixer;
    // The mix groups / channels (these can be set in the inspector here)
    public List<AudioChannels> groups;

    AudioSource CurrentSource; //the current background music source that is playing    
    AudioSource nextSource; //the track fading in, kept so a reset can remove it mid-fade
    bool PlayingMusic; //makes sure the music routine is only started once on start
    public List<AudioClip> BackGroundMusic; //These are the background music tracks that can play in loop (basically this c# plays background
    // music in a loop
    // but the CurrentSource does a fade affect when going from one audio clip to another.

     Coroutine CurRoutine;
     public float BGfadeOutAndInTime = 1; //how many seconds it will take for the volume to be changed from one audio clip to another



    //checks if a single instance already exist, if so destroy itself
    void Awake()
    {
        if (AM == null)
        {
            AM = this;
            // The object survives scene loads. Only this first instance hands its channel list to
            // AudioDropper.
            DontDestroyOnLoad(this); //This object should/is the only instance present in the game (this would be at the start of the game as sound options are set before).
            AudioDropper.groups = groups;
        }
        else if (AM != this)
        {
            // Later instances remove only this component.
            Destroy(this);
        }
    }



    // Start is called before the first frame update
    void Start()
    {
        // Volumes are pushed to the mixer before the first track starts.
        SyncVolumeWithGM();
        if (!PlayingMusic && BackGroundMusic != null)
        {
            CurRoutine = StartCoroutine(MusicTimer());
        }

    }


    //these are the audio functions that can further be tweaked outside these set parameters in the inspector (aka sound settings in the game)
    #region Audio Functions
    //The Music functionality
    IEnumerator MusicTimer()
    {
        PlayingMusic = true;
        // "Music" must match a channel name in groups, or the track uses default output. A null
        // result, for example from an empty list, skips the loop entirely.
        CurrentSource = AudioDropper.PlaySound(BackGroundMusic, transform, "Music"); //plays the music

        while (CurrentSource != null) {
            // The next track starts one fade length before this one ends. For example, a 30 s clip
            // with a 1 s fade starts the next track at 29 s.
            yield return new WaitForSeconds(CurrentSource.clip.length - BGfadeOutAndInTime); //waits for the fade in period before fidnishing the audio clip

            // This source is created with DestroyAfterDuration set and no loop, so each track
            // object is removed once it finishes.
            nextSource = AudioDropper.PlaySound(BackGroundMusic, transform, "Music"); //play the music before it's fades out to not hear silece when fadding

            if (CurrentSource != null)
            {
                //set both music source (music1 and music2)
                float fadingTime = 0; //background music volumn time control
           
                // The current volumes are captured so the fade runs from them rather than from
                // full volume.
                float startVolume = CurrentSource.volume; //volume of the current BG audio fadding out
                float TargetVolume = nextSource.volume;   //volume of the current audio fading in

                //fade both music audio
                float timeAlpha = 0;
                while (fadingTime < BGfadeOutAndInTime)
                {
                    // With a 1 s fade and fadingTime 0.25, the old track is at 75% of its start
                    // volume and the new one at 25% of its target. The loop can end before the
                    // ratio reaches 1, so the final volumes are set after it.
                    timeAlpha = fadingTime / BGfadeOutAndInTime;
                    CurrentSource.volume = Mathf.Lerp(startVolume, 0, timeAlpha);
                    nextSource.volume = Mathf.Lerp(0, TargetVolume, timeAlpha);
                    yield return new WaitForEndOfFrame();

                    // increment time with delta since last frame
                    fadingTime += Time.deltaTime;
                }
                if (CurrentSource != null)
                    CurrentSource.volume = 0;
                nextSource.volume = TargetVolume;
            }

           // The new source becomes the one the next wait is measured against.
           CurrentSource = nextSource; //set the current. for next "clip" iteration
        }


    }


    //Set background music
    public  void SetBackgroundMusic(List<AudioClip> clips)
    {
        BackGroundMusic = clips;
        ResetMusic();
    }

    //Sync channel values with global values
    public void SyncVolumeWithGM()
    {
        // Stored settings go straight to Mixer.SetFloat, so they must be in the mixer's parameter
        // units. SetFloat returns false if "Master", "Music" or "SFX" is not exposed.
        ChangeMasterVolume(GlobalGameManager.GGM.CurrentSettings.MasterVolume);
        ChangeMusicVolume(GlobalGameManager.GGM.CurrentSettings.MusicVolume);
        ChangeSFXVolume(GlobalGameManager.GGM.CurrentSettings.SFXVolume);
    }
    public void ChangeMasterVolume(float value)
    {
        // The setting is saved even when no mixer is assigned.
        GlobalGameManager.GGM.CurrentSettings.MasterVolume = value;
        if (Mixer)
            Mixer.SetFloat("Master", value);
    }

    public void ChangeMusicVolume(float value)
    {
        GlobalGameManager.GGM.CurrentSettings.MusicVolume = value;
        if (Mixer)
            Mixer.SetFloat("Music", value);
    }

    public void ChangeSFXVolume(float value)
    {
        GlobalGameManager.GGM.CurrentSettings.SFXVolume = value;
        if (Mixer)
            Mixer.SetFloat("SFX", value);
    }


    public void ResetMusic()
    {

        if (CurrentSource != null)
        {
            // The running routine is stopped and the old track, and any track fading in, are
            // removed at once, with no fade.
            StopCoroutine(CurRoutine);
            Destroy(CurrentSource.gameObject);
            if (nextSource != null)
                Destroy(nextSource.gameObject);
        }

        SyncVolumeWithGM();
        // A new routine starts whether or not one was stopped, and PlayingMusic is not checked
        // here.
        CurRoutine =  StartCoroutine(MusicTimer());
    }

    #endregion
}
