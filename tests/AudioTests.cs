/*
 * Checks the audio layer by loading the first scene and advancing engine time. Music sources are
 * picked out by their mixer group name, and the crossfade is timed against the first clip's
 * length. Volume calls are read back from both the game settings and the mixer. One-shot and
 * looping sounds are followed through AudioDropper.AllSources, which World clears before each
 * test.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Music, volumes and one-shot sounds.
public class AudioTests : SceneWorld
{
    static AudioSource[] Music()
    {
        // Sources are matched by the name of their mixer group. The null check skips sources with
        // no group instead of reading a name from null.
        return Object.FindObjectsOfType<AudioSource>().Where(a => a.outputAudioMixerGroup != null && a.outputAudioMixerGroup.name == "Music").ToArray();
    }

    [Fact]
    public void MusicPlaysOnItsChannelAndCrossfadesIntoTheNextTrack()
    {
        Scenes.Register();
        EngineHost.LoadScene(0);
        Frames(1);
        AudioSource first = Assert.Single(Music());
        Assert.True(first.isPlaying);

        // Runs to half a second before the first clip ends, since length - 1 + 0.5 is length -
        // 0.5. For a 10 s clip that is 9.5 s, and by then both tracks must be playing at between
        // 0.4 and 0.6 volume.
        EngineHost.Run(first.clip.length - 1 + 0.5f);
        Assert.Equal(2, Music().Length);
        AudioSource next = Music()[1];
        Assert.InRange(first.volume, 0.4f, 0.6f);
        Assert.InRange(next.volume, 0.4f, 0.6f);
        EngineHost.Run(0.6f);
        // Unity's overloaded == treats a destroyed object as null. This holds once the old source
        // is destroyed, even though the local reference still exists.
        Assert.True(first == null);
        Assert.DoesNotContain(first, AudioDropper.AllSources);
        Assert.Same(next, Assert.Single(Music()));
    }

    [Fact]
    public void VolumeCallsReachTheSettingsAndTheMixer()
    {
        Scenes.Register();
        EngineHost.LoadScene(0);
        Frames(1);
        AudioManager.AM.ChangeMasterVolume(-5);
        AudioManager.AM.ChangeMusicVolume(-10);
        AudioManager.AM.ChangeSFXVolume(-20);
        GameSettings settings = GlobalGameManager.GGM.CurrentSettings;
        Assert.Equal(new[] { -5f, -10f, -20f }, new[] { settings.MasterVolume, settings.MusicVolume, settings.SFXVolume });
        AudioManager.AM.Mixer.GetFloat("SFX", out float sfx);
        Assert.Equal(-20, sfx);
    }

    [Fact]
    public void AOneShotPlaysWhereAskedAndGoesAfterItsClipWhileALoopStays()
    {
        Scenes.Register();
        EngineHost.LoadScene(0);
        // A clip of 22050 samples at 44100 Hz lasts 0.5 s, so the 0.6 s run below outlasts it.
        AudioClip clip = AudioClip.Create("bang", 22050, 1, 44100, false);
        AudioDropper.PlaySound(clip, new Vector3(1, 2, 3));
        AudioSource bang = Assert.Single(Object.FindObjectsOfType<AudioSource>(), a => a.clip == clip);
        Assert.Equal(new Vector3(1, 2, 3), bang.transform.position);
        Assert.True(bang.isPlaying);
        Assert.Contains(bang, AudioDropper.AllSources);
        // Volume 0, group "SFX" and true as the last argument give a looping source. It must still
        // play after the one-shot has been removed.
        AudioDropper.PlaySound(clip, Vector3.zero, 0, "SFX", true);
        AudioSource loop = Object.FindObjectsOfType<AudioSource>().Last();
        Assert.Equal("SFX", loop.outputAudioMixerGroup.name);
        EngineHost.Run(0.6f);
        Assert.True(bang == null);
        Assert.DoesNotContain(bang, AudioDropper.AllSources);
        Assert.True(loop.isPlaying);
    }
}
