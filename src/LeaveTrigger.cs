/*
 * Destroys the assigned enemy object when an object tagged Player enters this trigger; a missing
 * enemy is skipped.
 */
using UnityEngine;

public class LeaveTrigger : MonoBehaviour {

  public GameObject enemy;

    // Use this for initialization
    void Start()
    {

    }

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Player")
        {
            if(enemy != null)
                Destroy(enemy.gameObject);
        }
    }
}
