using UnityEngine;

public class LyingFlashlight : MonoBehaviour
{

    private GameObject infoText;

    public GameObject removeCollider;

    // Use this for initialization
    void Start()
    {
        infoText = GameObject.FindGameObjectWithTag("IT");
    }

    // Disables the colliders and mesh renderer
    // Destorys the information collider that told the player how to interact with the light
    // Writes to screen.
    public void use()
    {
        infoText.GetComponent<InfoTextHandler>().writeToScreen("You picked up a flashlight");
        GetComponent<MeshRenderer>().enabled = false;
        this.GetComponent<BoxCollider>().enabled = false;
        if(removeCollider != null)
            Destroy(removeCollider.gameObject);
    }

}
