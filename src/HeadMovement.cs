/*
 * Turns a head object toward smoothed mouse input within fixed limits and bobs it up and down on a
 * sine wave. At start it moves rendering into the render texture from the old camera to the new
 * one.
 */
using UnityEngine;

public class HeadMovement : MonoBehaviour {
    public GameObject Target;
    float toMouseX;
    float toMouseY;
    public float smoothing;
    public float sensitivity;
    float rotY;
    float rotX;
    float sinIndex;
    float headHeight;
    public float bobFactor;
    public RenderTexture renderTexture;
    public Camera oldCamera;
    public Camera newCamera;
    // Use this for initialization
    void Start () {
        headHeight = Target.transform.position.y;
        oldCamera.targetTexture = null;
        newCamera.enabled = true;
        newCamera.targetTexture = renderTexture;
	}
	
	// Update is called once per frame
	void Update () {
        // Lerping toward the raw axis each frame smooths jitter; a larger smoothing value makes it
        // react faster.
        toMouseX = Mathf.Lerp(toMouseX, Input.GetAxis("Mouse X"), Time.deltaTime * smoothing);
        toMouseY = Mathf.Lerp(toMouseY, Input.GetAxis("Mouse Y"), Time.deltaTime * smoothing);
        
        rotX += toMouseX* sensitivity;
        rotY += toMouseY * sensitivity;
        // Yaw is limited to ±20 degrees and pitch to ±30; pitch is negated below so that moving
        // the mouse up tilts the head up.
        rotX = Mathf.Clamp(rotX, -20, 20);
        rotY = Mathf.Clamp(rotY, -30, 30);
        Target.transform.eulerAngles = new Vector3(-rotY, rotX, 0);
        //Headbobbing
        sinIndex += Time.deltaTime;
        // sinIndex grows with game time, so one bob lasts about 6.3 seconds and moves bobFactor
        // above and below the height captured in Start.
        Target.transform.position = new Vector3(Target.transform.localPosition.x, headHeight + Mathf.Sin(sinIndex) * bobFactor, Target.transform.localPosition.z);
	}
    
}
