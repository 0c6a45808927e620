/*
 * Acts as one clickable menu button whose role comes from its public flags. A click either
 * switches between the menu, options and confirmation groups or starts a fade. While fading,
 * Update ramps the main camera's ScreenOverlay up, then quits, loads the saved map or loads
 * SceneName.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Menu : MonoBehaviour {
    GameObject cam;
    bool fading;
    public string SceneName;

    public GameObject optionsGroup;
    public GameObject MenuGroup;
    public GameObject confirmationGroup;

    public AudioClip playSound;
    public AudioClip buttonClick;


    public bool newGame;
    public bool newGameConfirmation;
    public bool exit;
    public bool continueGame; 
    public bool Options;

    bool optionsState;

    public bool CancelNewGame;

    public AudioSource GUISound;

    // Use this for initialization
    void Start () {
        cam = GameObject.FindGameObjectWithTag("MainCamera");
        Cursor.lockState = CursorLockMode.None;
        Cursor.visible = true;

    }

    // Update is called once per frame
    void Update ()
    {
        {
            if (fading) { 

            cam.GetComponent<UnityStandardAssets.ImageEffects.ScreenOverlay>().intensity = Mathf.Lerp(cam.GetComponent<UnityStandardAssets.ImageEffects.ScreenOverlay>().intensity, 1, Time.deltaTime * 2);
                // Lerp toward 1 never quite reaches it, so 0.99 is the cut-off; at 60 fps,
                // starting from 0, this takes about 136 frames, roughly 2.3 seconds.
                if (cam.GetComponent<UnityStandardAssets.ImageEffects.ScreenOverlay>().intensity >= 0.99f)
                {
                    if (newGame)
                    {
                        // Writes 0 to SavePositionX, SavePositionY and SavePositionZ before the
                        // scene loads.
                        PlayerPrefSetVector3(Vector3.zero, "SavePosition");
                    }

                    if (!exit && !continueGame)
                    {
                        SceneManager.LoadScene(SceneName);
                    }
                    if (exit)
                    {
                        Application.Quit();
                    }
                    if (continueGame)
                    {
                        SceneManager.LoadScene(PlayerPrefs.GetString("MapName"));
                    }
                }
            }
        }
    }

    void OnMouseDown()
    {
        // A button with no role flag starts the fade only once MenuGroup is hidden, which the
        // new-game confirmation click does.
        if (!MenuGroup.activeInHierarchy && !continueGame && !Options && !newGameConfirmation && !CancelNewGame)
        {
            fading = true;
            confirmationGroup.gameObject.SetActive(false);
            MenuGroup.gameObject.SetActive(false);
            GUISound.clip = playSound;
            GUISound.Play();
        }
        if (exit)
        {
            fading = true;
            confirmationGroup.gameObject.SetActive(false);
            MenuGroup.gameObject.SetActive(false);
            GUISound.clip = buttonClick;
            GUISound.Play();
        }
        // With no map saved, GetString returns its empty default, so Continue ignores the click.
        if (continueGame && PlayerPrefs.GetString("MapName") != string.Empty)
        {
            fading = true;
            MenuGroup.gameObject.SetActive(false);

            GUISound.clip = buttonClick;
            GUISound.Play();
        }
        if (Options)
        {
            // optionsState starts false, so the first click shows the options group and the next
            // hides it.
            optionsState = !optionsState;
            optionsGroup.gameObject.SetActive(optionsState);
            confirmationGroup.gameObject.SetActive(false);

            GUISound.clip = buttonClick;
            GUISound.Play();
        }
        if (newGameConfirmation)
        {
            confirmationGroup.gameObject.SetActive(true); 
            MenuGroup.gameObject.SetActive(false);

            GUISound.clip = buttonClick;
            GUISound.Play();
        }
        if (CancelNewGame)
        {
            MenuGroup.gameObject.SetActive(true);
            confirmationGroup.gameObject.SetActive(false);

            GUISound.clip = buttonClick;
            GUISound.Play();
        }

    }

    /// <summary>
    /// Stores a vector as three float keys named by appending X, Y and Z to the prefix; for
    /// example, SavePosition gives SavePositionX, SavePositionY and SavePositionZ.
    /// </summary>
    private void PlayerPrefSetVector3(Vector3 position, string keyPrefix)
    {
        PlayerPrefs.SetFloat(keyPrefix + "X", position.x);
        PlayerPrefs.SetFloat(keyPrefix + "Y", position.y);
        PlayerPrefs.SetFloat(keyPrefix + "Z", position.z);
    }
}
