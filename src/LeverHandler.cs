/*
 * Handles a lever or button. The first use writes a lever or button message through the
 * InfoTextHandler found by the IT tag in Start. Every use marks it activated, turns on
 * enableObject if one is set and swaps in the active mesh.
 */
using UnityEngine;

public class LeverHandler : MonoBehaviour {

    public bool activated;
    public Mesh activeLook;

    public GameObject infoText;
    public GameObject enableObject;

    public bool isButton;

    public void use()
    {
        if (!activated)
        {
            if (!isButton)
            {
                infoText.GetComponent<InfoTextHandler>().writeToScreen("You used the lever!");
            }
            else
            {
                infoText.GetComponent<InfoTextHandler>().writeToScreen("You used the button!");
            }
        }
        activated = true;

        if(enableObject != null)
        {
            enableObject.SetActive(true);
        }

        if (activated)
        {
            GetComponent<MeshFilter>().mesh = activeLook;
        }

    }

    // Use this for initialization
    void Start () {
        infoText = GameObject.FindGameObjectWithTag("IT");
    }
}
