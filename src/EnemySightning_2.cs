/*
 * On the player's first entry, reads the enemy spawned by the linked EnemySightning and, if it
 * exists, sends it to that trigger's destination and sets it walking.
 */
using UnityEngine;

public class EnemySightning_2 : MonoBehaviour {

    public GameObject spawnTrigger;
    bool isTriggered;
    public GameObject instEnemy;
	// Use this for initialization
	void Start () {

    }

    // Update is called once per frame
    void Update () {
		
	}

    private void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Player" && !isTriggered)
        {
            instEnemy = spawnTrigger.GetComponent<EnemySightning>().instEnemy;
            isTriggered = true;
            // This is null if the player reaches this trigger before the spawn trigger, and this
            // trigger still counts as used.
            if (instEnemy != null)
            {
                spawnTrigger.GetComponent<EnemySightning>().MoveEnemy();
                instEnemy.GetComponent<Enemy>().setWalk();
            }
        }
    }
}
