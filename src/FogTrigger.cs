/*
 * The first time the player enters, applies the fog on/off state, colour and density to the
 * scene's global RenderSettings; later entries do nothing.
 */
using UnityEngine;

public class FogTrigger : MonoBehaviour {
    public bool fogState;
    public Color fogColor;
    public float fogDensity;
    bool triggered;
	
    private void OnTriggerEnter(Collider col)
    {
        if(!triggered && col.gameObject.tag == "Player")
        {
            RenderSettings.fog = fogState;
            RenderSettings.fogColor = fogColor;
            RenderSettings.fogDensity = fogDensity;
            triggered = true;
        }
    }
    // Update is called once per frame
    void Update () {
		
	}
}
