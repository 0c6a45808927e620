using UnityEngine;

public class TeleportVolume : MonoBehaviour {

	public Vector3 offset;
	/// <summary>
	/// Set on first entry, so the player is moved only once.
	/// </summary>
	public bool triggered;

	// Use this for initialization
	void Start () {
	
	}
	
	void OnTriggerEnter(Collider col){

		if (col.gameObject.tag == "Player" && !triggered) {								//if player enters the trigger area, teleport by offset
			col.transform.position += offset;
			triggered = true;
		}
	}
}
