using UnityEngine;

//sits on every sound object made by the AudioDropper and cleans it up
public class ObjectEffects : MonoBehaviour
{
    //when set, the object is removed once its clip has played through
    public bool DestroyAfterDuration;

    AudioSource source;

    void Start()
    {
        source = GetComponent<AudioSource>();
    }

    void Update()
    {
        if (DestroyAfterDuration && !source.isPlaying)
        {
            Destroy(gameObject);
        }
    }

    //the source leaves the dropper's list with its object
    void OnDestroy()
    {
        AudioDropper.RemoveAudioSource(GetComponent<AudioSource>());
    }
}
