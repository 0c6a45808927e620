using UnityEngine;

/// <summary>
/// A door that opens by hand, by its key, or from elsewhere through internalOpen.
/// </summary>
public class DoorHandler : MonoBehaviour {

    public bool open;

    public bool openState;
    public bool brokenState;
    public bool reqKeyState;
    public bool mechanismState;
    public bool mechanismMachineState;

    public bool unlocked;
    public KeyHandler key;

    GameObject infoText;

    // Use this for initialization
    void Start () {
        infoText = GameObject.FindGameObjectWithTag("IT");
    }

    // Update is called once per frame
    void Update () {
        // The door counts as unlocked once its key has been picked up, so the enemy can open it
        // too.
        if (key != null && key.unlocked)
        {
            unlocked = true;
        }
    }

    public void attemtOpen()
    {
        if (open && !brokenState)
        {
            return;
        }
        if (openState || (reqKeyState && unlocked))
        {
            internalOpen();
        }
        else if (reqKeyState)
        {
            writeInfo("The door is locked.");
        }
        else if (brokenState)
        {
            writeInfo("The door is broken, it won't open.");
        }
        else if (mechanismState || mechanismMachineState)
        {
            writeInfo("The door is opened by a mechanism somewhere else.");
        }
    }

    /// <summary>
    /// Swings the door 90 degrees about y and plays its sound.
    /// </summary>
    public void internalOpen()
    {
        open = true;
        transform.Rotate(0, 90, 0);
        GetComponent<AudioSource>().Play();
    }

    void writeInfo(string text)
    {
        infoText.GetComponent<TextMesh>().color = Color.white;
        infoText.GetComponent<InfoTextHandler>().writeToScreen(text);
    }
}
