/*
 * When the player enters, fades the main camera's ScreenOverlay up and the listed audio down, then
 * loads the named scene. Start needs a camera tagged MainCamera that has a ScreenOverlay. The
 * trigger also sets the player's dontFade flag.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.ImageEffects;

public class FadeSceneTrigger : MonoBehaviour {

    public string SceneName;
    public float timeMultiplier;
    ScreenOverlay fadeComponent;
    bool triggered;
    public AudioSource[] audioToMute;

	// Use this for initialization
	void Start () {
        fadeComponent = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<ScreenOverlay>();
	}

    // Update is called once per frame
    void Update()
    {
        if (triggered)
        {
            fadeComponent.intensity = Mathf.Lerp(fadeComponent.intensity, 1, Time.deltaTime*timeMultiplier);
            foreach (AudioSource source in audioToMute)
            {
                source.volume = Mathf.Lerp(source.volume, 0, Time.deltaTime * timeMultiplier);
            }
            // Lerp approaches 1 without reaching it, so the 0.99 threshold ends the fade; with
            // timeMultiplier 1 at 60 fps, each frame closes about 1.7% of the gap.
            if(fadeComponent.intensity == 1 || fadeComponent.intensity >= 0.99)
            {
                SceneManager.LoadScene(SceneName);
            }
        }
	}

    

    private void OnTriggerEnter(Collider col)
    {
        if(col.gameObject.tag == "Player")
        {
            fadeComponent.enabled = true;
            triggered = true;
            col.gameObject.GetComponent<PlayerController>().dontFade = true;
        }
    }
}
