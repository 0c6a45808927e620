using UnityEngine;

/// <summary>
/// Reports whether any collider is inside this object's trigger volume.
/// </summary>
public class CollisionTester : MonoBehaviour {

    public bool collision;

    void OnTriggerEnter(Collider col)
    {
        collision = true;
    }

    void OnTriggerStay(Collider col)
    {
        collision = true;
    }

    void OnTriggerExit(Collider col)
    {
        collision = false;
    }
}
