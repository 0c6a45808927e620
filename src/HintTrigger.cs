/*
 * On the player's first entry, shows Hint through the info text tagged IT, in white or in dark red
 * for a monolog. InfoTextHandler sets the colour back to white when it clears the text.
 */
using UnityEngine;

public class HintTrigger : MonoBehaviour {
    GameObject infoText;
    public string Hint;
    bool triggered;
    public bool monolog;
	// Use this for initialization
	void Start () {
        infoText = GameObject.FindGameObjectWithTag("IT");
	}

    private void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Player" && !triggered)
        {

            infoText.GetComponent<TextMesh>().color = Color.white;
            if (monolog)
            {
                infoText.GetComponent<TextMesh>().color = new Color(0.8f, 0.035f, 0.043f);
            }
            infoText.GetComponent<InfoTextHandler>().writeToScreen(Hint);
            triggered = true;
        }
    }
}
