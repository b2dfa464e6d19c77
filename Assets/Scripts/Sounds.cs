/*
 * Applies the saved Sound preference to this object's audio, muting it on enable and pausing or
 * playing it in SoundSettings.
 */
using UnityEngine;

[System.Serializable]
public class Sounds : MonoBehaviour {
	
	public void OnEnable(){
		if (PlayerPrefs.GetString("Sound").Equals("OFF")){
			audio.mute = true;
		}
		else{
			audio.mute = false;
		}
	}
	
	public void SoundSettings()
	{
		Debug.Log("Sound Settings");
		if (PlayerPrefs.GetString("Sound").Equals("OFF"))
			audio.Pause();
		else
			audio.Play();
	}
}
