using UnityEngine;

/// <summary>
/// A barrier that breaks once the axe it names has been picked up.
/// </summary>
public class Barrier : MonoBehaviour {

    public Axe axe;
    GameObject infoText;

    public void AttemptBreak()
    {
        infoText.GetComponent<TextMesh>().color = Color.white;
        if (axe.pickedUp)
        {
            infoText.GetComponent<InfoTextHandler>().writeToScreen("You broke the barrier!");
            Destroy(gameObject);
        }
        else
        {
            infoText.GetComponent<InfoTextHandler>().writeToScreen("You need something to break this.");
        }
    }

    void Start () {
        infoText = GameObject.FindGameObjectWithTag("IT");
    }
}
