using UnityEngine;

/// <summary>
/// Axe pickup that remembers it was picked up, announces it and hides itself.
/// </summary>
public class Axe : MonoBehaviour {

    public bool pickedUp = false;
    GameObject infoText;

    public void PickUp()
    {
        pickedUp = true;
        infoText.GetComponent<TextMesh>().color = Color.white;
        infoText.GetComponent<InfoTextHandler>().writeToScreen("You picked up an axe!");
        GetComponent<MeshRenderer>().enabled = false;
        GetComponent<Collider>().enabled = false;
    }

    void Start () {
        infoText = GameObject.FindGameObjectWithTag("IT");
    }
}
