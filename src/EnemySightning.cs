/*
 * Spawns an enemy the first time the player enters, passes it to a LeaveTrigger, and swings the
 * listed doors open. MoveEnemy lets another trigger send that enemy to a destination on the
 * NavMesh. isTriggered makes later entries do nothing.
 */
using UnityEngine;

public class EnemySightning : MonoBehaviour {

    public GameObject enemy;
    public Transform spawn;
    public GameObject instEnemy;
    public Transform destination;
    bool isTriggered;
    public GameObject[] openTheseDoors;
    public GameObject leaveTrigger;
    public GameObject g;
    // Use this for initialization
    void Start () {

    }

    // Update is called once per frame
    void Update () {
		
	}

    private void OnTriggerEnter(Collider col)
    {
        if(col.gameObject.tag == "Player" && !isTriggered){
            // An already assigned g is reused instead of spawning a new enemy.
            if (g == null)
            {
                g = Instantiate(enemy, spawn.position, Quaternion.identity);
            }
            instEnemy = g;
            isTriggered = true;
            leaveTrigger.GetComponent<LeaveTrigger>().enemy = g;
            if(openTheseDoors != null) { 
            foreach (GameObject door in openTheseDoors)
            {
                // The door's rotation comes from this trigger's angles plus 90 degrees of yaw, not
                // from the door's own rotation.
                door.transform.localEulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y + 90, transform.eulerAngles.z);
            }
            }
        }
    }

    public void MoveEnemy()
    {
        // instEnemy is set in OnTriggerEnter, so that entry has to happen before this call.
        instEnemy.GetComponent<UnityEngine.AI.NavMeshAgent>().SetDestination(destination.position);
    }
}
