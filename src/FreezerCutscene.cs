using UnityEngine;

/// <summary>
/// Shows a time-skip message once, 30 seconds after the scene starts.
/// </summary>
public class FreezerCutscene : MonoBehaviour {

    public GameObject infoText;
    float Timer;
    bool hoursTriggered;

	// Use this for initialization
	void Start () {
        Timer = 30;
	}
	
	// Update is called once per frame
	void Update () {
        Timer -= Time.deltaTime;
        if(Timer <= 0 && !hoursTriggered)
        {
            infoText.GetComponent<InfoTextHandler>().writeToScreen("11 hours later...");
            hoursTriggered = true;
        }
	}
}
