/*
 * When the Player enters, forces the door's DoorHandler into a closed, broken state with no key or
 * mechanism requirement. It then copies this trigger's world rotation into the door's local
 * angles, and with unlockDoor set, the yaw turns a further 90 degrees.
 */
using UnityEngine;

public class LockDoorTrigger : MonoBehaviour {

    public GameObject door;

    public bool unlockDoor;

    // Use this for initialization
    void Start()
    {

    }

    void OnTriggerEnter(Collider col)
    {
        if(col.gameObject.tag == "Player" && !unlockDoor)
        {
            door.GetComponent<DoorHandler>().openState = false;
            door.GetComponent<DoorHandler>().brokenState = true;
            door.GetComponent<DoorHandler>().reqKeyState = false;
            door.GetComponent<DoorHandler>().mechanismState = false;
            door.GetComponent<DoorHandler>().mechanismMachineState = false;
            door.transform.localEulerAngles = this.transform.eulerAngles;
        }
        if (col.gameObject.tag == "Player" && unlockDoor)
        {
            door.GetComponent<DoorHandler>().openState = false;
            door.GetComponent<DoorHandler>().brokenState = true;
            door.GetComponent<DoorHandler>().reqKeyState = false;
            door.GetComponent<DoorHandler>().mechanismState = false;
            door.GetComponent<DoorHandler>().mechanismMachineState = false;
            // Example: a trigger with world yaw 180 gives the door a local yaw of 270; without
            // unlockDoor it would get 180.
            door.transform.localEulerAngles = new Vector3(this.transform.eulerAngles.x, this.transform.eulerAngles.y + 90, this.transform.eulerAngles.z);
        }
    }
}
