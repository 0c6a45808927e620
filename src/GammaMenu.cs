using UnityEngine;

/// <summary>
/// Button that steps the stored gamma by value, snapped to tenths and clamped to 0..2.
/// </summary>
public class GammaMenu : MonoBehaviour {
    public float value;
    public TextMesh Display;
    public GammaHandler gammaHandler;

    public AudioClip buttonClick;
    public AudioSource GUISound;

    // Use this for initialization
    void Start () {
        Display.text = string.Empty + PlayerPrefs.GetFloat("Gamma");
	}

    private void OnMouseDown()
    {
        GUISound.clip = buttonClick;
        GUISound.Play();
        // Floor to tenths: 0.5 + 0.1 gives 6 after *10, so 0.6; the 0.001 keeps float error, such
        // as 0.7 - 0.1 giving 5.9999995, from flooring one step low.
        float newValue = Mathf.FloorToInt((PlayerPrefs.GetFloat("Gamma") + value)*10 + 0.001f);
        newValue = newValue / 10;
        if (newValue <= 0)
        {
            newValue = 0f;
        }
        if (newValue >= 2)
        {
            newValue = 2f;
        }
        PlayerPrefs.SetFloat("Gamma", newValue);
        Display.text = string.Empty + PlayerPrefs.GetFloat("Gamma");
        gammaHandler.updateGamma();
    }
}
