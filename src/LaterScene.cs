/*
 * Counts waitingTime down to a fade and scene load, with Escape able to shorten the wait once
 * skipTime has run out.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LaterScene : MonoBehaviour {

    public float waitingTime;
    public string sceneName;
    private bool skipping = false;
    public float skipTime;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

        waitingTime -= Time.deltaTime;
        skipTime -= Time.deltaTime;

        if (Input.GetKeyDown(KeyCode.Escape) && skipTime <= 0)
        {
            skipping = true;
            // Setting 2 keeps this frame fading the overlay toward 0; from the next frame it fades
            // toward 1, and the scene loads about two seconds later.
            waitingTime = 2;
        }

        if (waitingTime >= 2)
        {
            GetComponent<UnityStandardAssets.ImageEffects.ScreenOverlay>().intensity = Mathf.Lerp(GetComponent<UnityStandardAssets.ImageEffects.ScreenOverlay>().intensity, 0, Time.deltaTime / 2);
        }
        else
        {
            GetComponent<UnityStandardAssets.ImageEffects.ScreenOverlay>().intensity = Mathf.Lerp(GetComponent<UnityStandardAssets.ImageEffects.ScreenOverlay>().intensity, 1, Time.deltaTime * 2);
        }

            if (waitingTime <= 0)
            {
                SceneManager.LoadScene(sceneName);
            }

    }
}
