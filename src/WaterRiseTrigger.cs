using UnityEngine;

public class WaterRiseTrigger : MonoBehaviour {

	public Animator waterAnimator;
	public GameObject waterSurface;

	public GameObject cam;
	/// <summary>
	/// The scene's fog is captured at Start and restored when the camera surfaces.
	/// </summary>
	Color startFogColor;
	float startFogDensity;

	void Start () {

		startFogColor = RenderSettings.fogColor;
		startFogDensity = RenderSettings.fogDensity;
	}
	
	// Update is called once per frame
	void Update () {

		//check if camera is under water and fog update accordingly
		if (cam.transform.position.y < waterSurface.transform.position.y) {

			RenderSettings.fogColor = new Color (0.05f, 0.09f, 0.05f);
			RenderSettings.fogDensity = 0.1f;
		}
		else{

			RenderSettings.fogColor = startFogColor;
			RenderSettings.fogDensity = startFogDensity;
		}
	}

	void OnTriggerEnter(Collider col){

		if (col.gameObject.tag == "Player") {

			// Only sets the Rise flag; the Animator moves the water.
			waterAnimator.SetBool ("Rise", true);
		}
	}


}
