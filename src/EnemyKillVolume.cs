/*
 * A trigger volume that destroys an enemy when that enemy, or the player while an enemy is known,
 * enters it, and then fades the chase and hide music. Start picks the target: the assigned
 * predefinedEnemy first, otherwise the first object tagged Enemy or tagged with _tag. The trigger
 * sets muteMusic, which Update reads each frame to fade both music sources, but only when
 * DoMuteMusic is also set.
 */
using UnityEngine;

public class EnemyKillVolume : MonoBehaviour {
    GameObject chaseMusic;
    GameObject hideMusic;
    bool muteMusic;
    GameObject enemy;

    public bool DoMuteMusic;
    public bool useTag;
    public string _tag;

    public GameObject predefinedEnemy;

    // Use this for initialization
    void Start () {
        chaseMusic = GameObject.FindGameObjectWithTag("ChaseMusic");
        hideMusic = GameObject.FindGameObjectWithTag("HideMusic");
        // The inner if/else is a single statement, so the final else belongs to this null check.
        if(predefinedEnemy == null)
            if (!useTag)
            {
                enemy = GameObject.FindGameObjectWithTag("Enemy");
            }
            else
            {
                enemy = GameObject.FindGameObjectWithTag(_tag);
            }
        else
        {
            enemy = predefinedEnemy;
        }
    }

    // Update is called once per frame
    void Update() {
        if (muteMusic && DoMuteMusic)
        {
            // Each frame closes about 2*deltaTime of the remaining gap, so the volume approaches
            // zero exponentially without reaching it exactly.
            chaseMusic.GetComponent<AudioSource>().volume = Mathf.Lerp(chaseMusic.GetComponent<AudioSource>().volume, 0, Time.deltaTime * 2);
            hideMusic.GetComponent<AudioSource>().volume = Mathf.Lerp(hideMusic.GetComponent<AudioSource>().volume, 0, Time.deltaTime * 2);
        }
    }
    private void OnTriggerEnter(Collider col)
    {
        // && binds tighter than ||, so the enemy != null check applies only when the Player
        // enters.
        if (!useTag && (col.gameObject.tag == "Enemy" || col.gameObject.tag == "Player" && enemy != null))
        {
            // An entering Enemy replaces the stored target, so the object that touched the volume
            // is the one destroyed.
            if (col.gameObject.tag == "Enemy")
            {
                enemy = col.gameObject;
            }
            Destroy(enemy.gameObject);
            if (predefinedEnemy != null)
            {
                Destroy(predefinedEnemy.gameObject);
            }
            print("delete");
            muteMusic = true;
        }
        // The tag path does not reassign enemy; it destroys the object found in Start.
        if (useTag && (col.gameObject.tag == _tag || col.gameObject.tag == "Player" && enemy != null))
        {
            Destroy(enemy.gameObject);
            muteMusic = true;
        }
    }
}
