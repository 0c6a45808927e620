/*
 * When pickUp is called, records the pickup in unlocked, announces it through the IT info text,
 * hides the key's mesh and collider, and plays its sound.
 */
using UnityEngine;

public class KeyHandler : MonoBehaviour {
    public bool unlocked = false;
    GameObject infoText;

    public void pickUp()
    {
        unlocked = true;
        infoText.GetComponent<TextMesh>().color = Color.white;
        infoText.GetComponent<InfoTextHandler>().writeToScreen("You picked up a key!");
        GetComponent<MeshRenderer>().enabled = false;
        GetComponent<MeshCollider>().enabled = false;
        GetComponent<AudioSource>().Play();
    }
	

    /// <summary>
    /// pickUp relies on infoText, so Start must have run first.
    /// </summary>
    void Start () {
        infoText = GameObject.FindGameObjectWithTag("IT");
    }
}
