/*
 * Drives the ScreenOverlay from the saved Gamma preference: a nonzero value enables the overlay
 * with the negated value as its intensity, and zero disables it. Start applies the saved value,
 * and updateGamma applies it again after the preference changes.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;

[RequireComponent(typeof(ScreenOverlay))]
public class GammaHandler : MonoBehaviour {

    // Use this for initialization
    void Start () {
        GetComponent<ScreenOverlay>().enabled = true;
        // GetFloat returns 0 for a missing key, so with nothing saved the overlay is switched off.
        if (PlayerPrefs.GetFloat("Gamma") != 0)
        {
            GetComponent<ScreenOverlay>().enabled = true;
            GetComponent<ScreenOverlay>().intensity = PlayerPrefs.GetFloat("Gamma") * -1;
        }
        else
        {
            GetComponent<ScreenOverlay>().enabled = false;
        }
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    public void updateGamma()
    {
        if (PlayerPrefs.GetFloat("Gamma") != 0)
        {
            GetComponent<ScreenOverlay>().enabled = true;
            GetComponent<ScreenOverlay>().intensity = PlayerPrefs.GetFloat("Gamma") * -1;
        }else
        {
            GetComponent<ScreenOverlay>().enabled = false;
        }
    }
}
