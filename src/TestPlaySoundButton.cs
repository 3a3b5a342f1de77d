/*
 * Click handler: stops the sound of the last clicked button and resumes this clip from the same
 * position, marking the active button black.
 */
using UnityEngine;

public class TestPlaySoundButton : MonoBehaviour {

    public static TestPlaySoundButton tpButton;
    public AudioSource sound;
    void OnClick()
    {
        float t=0;
        if (tpButton != null)
        {
            t = tpButton.sound.time;
            tpButton.sound.Stop();

            tpButton.GetComponent<UISprite>().color = Color.white;
        }
        // Restarts from 0 when the resume point is within 0.1 s of the clip end.
        if (t + 0.1f > sound.clip.length)
        {
            t = 0;
        }
        sound.time = t;
        sound.Play();

        sound.GetComponent<UISprite>().color = Color.black;
        tpButton = this;
    }
}
