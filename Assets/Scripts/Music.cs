/*
 * Drives the background AudioSource from the Music PlayerPrefs key. On enable it mutes when the
 * value is OFF. MusicSettings, which the menu calls after each toggle, pauses playback or unmutes
 * and plays it.
 */
using UnityEngine;

[System.Serializable]
public class Music : MonoBehaviour
{
    public virtual void OnEnable()
    {
        // Any value other than OFF, including an unset key, leaves the music unmuted.
        if (PlayerPrefs.GetString("Music").Equals("OFF"))
        {
            audio.mute = true;
        }
        else
        {
            audio.mute = false;
        }
    }

    public virtual void MusicSettings()
    {
        Debug.Log("Music Settings");
        if (PlayerPrefs.GetString("Music").Equals("OFF"))
        {
            audio.Pause();
        }
        else
        {
            audio.mute = false;
            audio.Play();
        }
    }
}
