/*
 * On the player's first entry, shows the mesh of objectToFlick and plays the sound. It uses the
 * assigned source or, if none is set, this object's own AudioSource. The mesh is hidden again 0.2
 * seconds later, and this timer runs only once.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class JumpscareTrigger : MonoBehaviour {

    public GameObject objectToFlick;
    bool triggered;
    public AudioClip sound;
    public AudioSource source;

    float timer = .2f;


    
    // Update is called once per frame
    void Update () {
        // The timer stops once it reaches zero, so the mesh is hidden just once.
        if (triggered && timer > 0 && objectToFlick != null)
        {
            timer -= Time.deltaTime;
            if (timer <= 0)
            {
                objectToFlick.GetComponent<MeshRenderer>().enabled = false;
            }
        }
    }
    private void OnTriggerEnter(Collider col)
    {
        if(col.gameObject.tag == "Player" && !triggered)
        {
            triggered = true;
            if (objectToFlick != null)
            {
                objectToFlick.GetComponent<MeshRenderer>().enabled = true;
            }
            // RequireComponent ensures that this fallback AudioSource exists.
            if (source == null)
            {
                GetComponent<AudioSource>().clip = sound;
                GetComponent<AudioSource>().Play();
            }
            else
            {
                source.clip = sound;
                source.Play();
            }
        }
    }
}
