/*
 * Saves a sound on/off choice under the PlayerPrefs key "sound" (1 is muted, 2 is audible), pauses
 * the AudioListener to match, and shows only the button that reverses it; Start restores the
 * choice, while soundoff and soundon change it.
 */
using UnityEngine;

public class chnagequality : MonoBehaviour
{
    public GameObject soundoffbtn, soundonbtn;
    // Start is called before the first frame update
    void Start()
    {
        // A missing key defaults to 2, so sound starts on; any other stored value changes nothing.
        int soundRef = PlayerPrefs.GetInt("sound", 2);

        if(soundRef == 1)
        {
            AudioListener.pause = true;
            soundonbtn.SetActive(true);
            soundoffbtn.SetActive(false);
        }

        else if(soundRef == 2)
        {
            AudioListener.pause = false;
            soundonbtn.SetActive(false);
            soundoffbtn.SetActive(true);
        }
    }
    public void soundoff()
    {
        PlayerPrefs.SetInt("sound", 1);
        AudioListener.pause = true;
        soundonbtn.SetActive(true);
        soundoffbtn.SetActive(false);
    }

    public void soundon()
    {
        PlayerPrefs.SetInt("sound", 2);
        AudioListener.pause = false;
        soundonbtn.SetActive(false);
        soundoffbtn.SetActive(true);
    }
}
