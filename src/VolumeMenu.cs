/*
 * Applies the saved volume to the AudioListener at start, defaulting to 1.0. Each click steps the
 * saved volume by value, rounded down to tenths and clamped to 0.1–1.0.
 */
using UnityEngine;

public class VolumeMenu : MonoBehaviour {

	public TextMesh Display;	
	public static float volume = 1.0f;

	public float value;

	public AudioClip buttonClick;
	public AudioSource GUISound;

	// Use this for initialization
	void Start () {

		if (!PlayerPrefs.HasKey ("Volume")) {
			PlayerPrefs.SetFloat ("Volume", volume);
		}
		

		volume = PlayerPrefs.GetFloat ("Volume");

		AudioListener.volume = volume;
	}
	
	void OnMouseDown () {

		GUISound.clip = buttonClick;
		GUISound.Play ();
		// For example, 0.7 + 0.1 gives floor(8.001) = 8, then 0.8. The 0.001 keeps float error
		// such as 7.9999 from losing a step.
		float newVolume = Mathf.FloorToInt ((PlayerPrefs.GetFloat ("Volume") + value)*10 + 0.001f);
		newVolume /= 10;
		newVolume = Mathf.Clamp (newVolume, 0.1f, 1.0f);

		volume = newVolume;

		AudioListener.volume = volume;
		PlayerPrefs.SetFloat ("Volume", volume);

		Display.text = volume.ToString ();
	}
}
