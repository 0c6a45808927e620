/*
 * When the Player enters, gives this trigger's patrol positions to the Enemy found by tag at
 * Start, skipping it if that same array instance is already assigned. If looseFromSight is set,
 * the enemy's Patrol and RunToGroup are called and patrolling is set true.
 */
using UnityEngine;

public class PatrolGroupTrigger : MonoBehaviour {

    public Transform[] patrolPositions;

    Enemy enemyRef;

    // Use this for initialization
    void Start () {
        enemyRef = GameObject.FindGameObjectWithTag("Enemy").GetComponent<Enemy>();
    }

    void OnTriggerEnter(Collider col)
    {
        if(col.gameObject.tag == "Player")
        {
            if (enemyRef != null && enemyRef.patrolPositions != patrolPositions)
            {
                enemyRef.patrolPositions = patrolPositions;
                if (enemyRef.looseFromSight)
                {
                    enemyRef.Patrol();
                    enemyRef.RunToGroup();
                    enemyRef.patrolling = true;
                }

            }
        }

    }
}
