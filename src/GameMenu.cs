using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// While active, keeps the cursor unlocked and visible every frame, overriding any lock set
/// elsewhere.
/// </summary>
public class GameMenu : MonoBehaviour {
    public bool quitToMenu;
    public bool resumeGame;
    public string SceneName;


	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
        Cursor.lockState = CursorLockMode.None;
        Cursor.visible = true;
    }

    void OnMouseDown()
    {
        if (quitToMenu)
        {
             // Only the quit option acts here; resumeGame is not read.
             SceneManager.LoadScene(SceneName);
        }
    }
}
