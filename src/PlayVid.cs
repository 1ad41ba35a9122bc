/*
 * Waits half a second, plays the child audio clip and shows the logo, then loads the main menu
 * once the clip has finished.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayVid : MonoBehaviour
{
    AudioSource AS;
    public Image logo;

    private bool changingLevel;
    private bool Played;
    private float timer;

    // Start is called before the first frame update
    void Start()
    {
        AS = GetComponentInChildren<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        // Timer passes one only about half a second after playback starts; changingLevel stops
        // repeat menu loads.
        if (timer > 1 && !AS.isPlaying && !changingLevel) {
            GlobalGameManager.GGM.MoveToMainMenu();
            changingLevel = true;
        }
        if (timer < .5f) {
            timer += Time.deltaTime;
            return;
        }
        if (!Played) {
            AS.Play();
            logo.gameObject.SetActive(true);
            Played = true;
        } else {
            timer += Time.deltaTime;
        }
    }
}
