/*
 * After the player enters this trigger, fades in the player head's ScreenOverlay and then loads
 * SceneName, optionally zeroing the saved checkpoint and destroying one object.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneTrigger : MonoBehaviour {

    public string SceneName;
    public GameObject playerHead;
    bool transScene;

    public bool resetCheckpoints;
    public GameObject toDelete;

	void Update () {
		if (transScene)
        {
            playerHead.GetComponent<UnityStandardAssets.ImageEffects.ScreenOverlay>().enabled = true;
            // Each frame closes about deltaTime*5 of the gap to 1, e.g. 0 to about 0.083 at 60
            // fps, so intensity only nears 1, hence the 0.99 threshold below.
            playerHead.GetComponent<UnityStandardAssets.ImageEffects.ScreenOverlay>().intensity = Mathf.Lerp(playerHead.GetComponent<UnityStandardAssets.ImageEffects.ScreenOverlay>().intensity,
                1, Time.deltaTime * 5f);
            if (playerHead.GetComponent<UnityStandardAssets.ImageEffects.ScreenOverlay>().intensity >= 0.99f)
            {
                SceneManager.LoadScene(SceneName);
                if(resetCheckpoints)
                {
                    // Stores the origin under SavePositionX, SavePositionY and SavePositionZ.
                    PlayerPrefSetVector3(Vector3.zero, "SavePosition");
                }
                if(toDelete != null)
                {
                    Destroy(toDelete.gameObject);
                }
            }
        }
	}

        void OnTriggerEnter(Collider col)
    {
        if(col.gameObject.tag == "Player")
        {
            transScene = true;
        }
    }

    /// <summary>
    /// PlayerPrefs holds ints, floats and strings, so the vector is saved as three floats keyed by
    /// the prefix plus X, Y or Z.
    /// </summary>
    void PlayerPrefSetVector3(Vector3 position, string keyPrefix)
    {
        PlayerPrefs.SetFloat(keyPrefix + "X", position.x);
        PlayerPrefs.SetFloat(keyPrefix + "Y", position.y);
        PlayerPrefs.SetFloat(keyPrefix + "Z", position.z);
    }
}
