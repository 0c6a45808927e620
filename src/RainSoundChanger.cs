using UnityEngine;

public class RainSoundChanger : MonoBehaviour {

    public string Tag;
    GameObject g;
    public AudioClip soundToChangeTo;
    public bool onlyOnce;
    bool triggered;
    public bool setLoop;


	// Use this for initialization
	void Start () {
        g = GameObject.FindGameObjectWithTag(Tag);
	}
	
	void OnTriggerEnter (Collider col) {
        // Re-entering while this clip is already assigned does nothing, so the sound is not
        // restarted.
        if (col.gameObject.tag == "Player" && !triggered && g.GetComponent<AudioSource>().clip != soundToChangeTo)
        {
            g.GetComponent<AudioSource>().clip = soundToChangeTo;
            g.GetComponent<AudioSource>().Play();
            print("Sound changed");
            if (onlyOnce)
            {
                triggered = true;
            }
            if (setLoop)
            {
                g.GetComponent<AudioSource>().loop = true;
            }
        }
	}
}
