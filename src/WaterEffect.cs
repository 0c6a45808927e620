using UnityEngine;

public class WaterEffect : MonoBehaviour {

	public Material water;

	float offset = 0;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Moves 0.1 per second on both axes, which is one tile every ten seconds.
		offset += Time.deltaTime / 10;
		water.SetTextureOffset ("_MainTex", new Vector2(offset, offset) );
	}
}
