using UnityEngine;

/// <summary>
/// A closet the player hides in. used stays set while the doors move, so the held key that got the
/// player in does not get the player straight out.
/// </summary>
public class Closet : MonoBehaviour {

    public bool used;
    public bool hiding;

    public Transform insidePoint;
    public Transform outsidePoint;

    public float useTime = 1f;
    float useTimer;

    GameObject player;

    // Use this for initialization
    void Start () {
        player = GameObject.FindGameObjectWithTag("Player");
    }

    // Update is called once per frame
    void Update () {
        if (used)
        {
            useTimer -= Time.deltaTime;
            if (useTimer <= 0)
            {
                used = false;
            }
        }
    }

    public void GetIn()
    {
        player.transform.position = insidePoint.position;
        hiding = true;
        used = true;
        useTimer = useTime;
    }

    public void GetOut()
    {
        player.transform.position = outsidePoint.position;
        hiding = false;
        used = true;
        useTimer = useTime;
    }
}
