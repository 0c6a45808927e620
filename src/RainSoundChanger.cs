/*
 * When the player enters this trigger, swaps the clip on the AudioSource of the object found by
 * Tag in Start and plays it.
 */
using UnityEngine;

public class RainSoundChanger : MonoBehaviour {

    public string Tag;
    GameObject soundObject;
    public AudioClip soundToChangeTo;
    public bool onlyOnce;
    bool triggered;
    public bool setLoop;


	// Use this for initialization
	void Start () {
        soundObject = GameObject.FindGameObjectWithTag(Tag);
	}
	
	void OnTriggerEnter (Collider col) {
        // Skipping when the clip already matches stops re-entry from restarting the same sound;
        // soundObject must have been found in Start.
        if (col.gameObject.tag == "Player" && !triggered && soundObject.GetComponent<AudioSource>().clip != soundToChangeTo)
        {
            soundObject.GetComponent<AudioSource>().clip = soundToChangeTo;
            soundObject.GetComponent<AudioSource>().Play();
            print("Sound changed");
            if (onlyOnce)
            {
                triggered = true;
            }
            // This only turns looping on and never off.
            if (setLoop)
            {
                soundObject.GetComponent<AudioSource>().loop = true;
            }
        }
	}
}
