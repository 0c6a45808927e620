/*
 * Loads the scene named in SceneName, in place of the current one, when Load is called.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class InstantSceneLoader : MonoBehaviour {
    public string SceneName;
    public void Load()
    {
        SceneManager.LoadScene(SceneName);
    }
}
