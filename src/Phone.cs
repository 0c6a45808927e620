/*
 * Plays a phone call once. PickUpPhone swaps in the picked-up mesh and plays phoneCall on this
 * object's AudioSource, and later calls are ignored. Update then waits until the audio stops,
 * restores the mesh saved in Start and, if loadSceneAfterCall is set, loads sceneName.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Phone : MonoBehaviour {

    public Mesh pickedUpPhone;

    private Mesh currentMesh;

    bool triggered;

    public AudioClip phoneCall;

    public bool loadSceneAfterCall;
    public string sceneName;

    // Use this for initialization
    void Start()
    {
        currentMesh = GetComponent<MeshFilter>().mesh;
    }

    // Update is called once per frame
    void Update()
    {
        if (triggered)
        {
            if (!GetComponent<AudioSource>().isPlaying)
            {
                GetComponent<MeshFilter>().mesh = currentMesh;

                if (loadSceneAfterCall)
                {
                    SceneManager.LoadScene(sceneName);
                }
            }
        }
    }

    public void PickUpPhone()
    {
        if (!triggered)
        {
            GetComponent<MeshFilter>().mesh = pickedUpPhone;

            GetComponent<AudioSource>().clip = phoneCall;
            GetComponent<AudioSource>().Play();

            triggered = true;
        }
    }

}
