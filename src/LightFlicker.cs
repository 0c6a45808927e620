using UnityEngine;

[RequireComponent (typeof(AudioSource))]
public class LightFlicker : MonoBehaviour {

    public AudioClip sound;

    public Light _light; // light component
    public float timeOut;// time before light stops flickering
    private float flickerTime;// time for each flicker
	private bool burntOut;
	private bool triggered = false;

	public Material[] materialsToFlick;

    public UnityEngine.Events.UnityEvent onBurnOut;

	public UnityStandardAssets.ImageEffects.ScreenOverlay screenOverlay;



    /// Sets burnt out as true
    // loops all of the materials and sets the color
    void Start()
	{
		// Starts burnt out so Update does nothing until the player enters the trigger. The
		// materials start lit.
		burntOut = true;

		foreach (Material mat in materialsToFlick)
		{
			mat.SetColor("_Color", Color.white);
			mat.SetColor("_EmissionColor", Color.white);
		}
    }

	// Flickers the lights
	void Update()
	{
		if (!burntOut)
		{
			timeOut -= Time.deltaTime;
			flickerTime -= Time.deltaTime;
			if (flickerTime <= 0)
			{
				_light.enabled = !_light.enabled;
				// Each toggle waits a random 0.05 to 0.3 seconds, so the light blinks irregularly
				// until timeOut runs out.
				flickerTime = Random.Range(0.05f, 0.3f);

				foreach (Material mat in materialsToFlick)
				{
					if (_light.enabled)
					{
						mat.SetColor("_Color", Color.white);
						mat.SetColor("_EmissionColor", Color.white);
					}
					else
					{
						mat.SetColor("_Color", Color.black);
						mat.SetColor("_EmissionColor", Color.black);
					}
				}
			}
		}
		// Materials are set white whatever state the last toggle left them in, and the overlay
		// jumps to full. Setting burntOut stops the flicker, so onBurnOut fires once.
		if (!burntOut && timeOut <= 0)
		{
			foreach (Material mat in materialsToFlick)
			{
				mat.SetColor("_Color", Color.white);
				mat.SetColor("_EmissionColor", Color.white);
			}

			burntOut = true;
			screenOverlay.intensity = 1;
            onBurnOut.Invoke();
        }
	}

	/// <summary>
	/// Once the player triggers, gets the avudio clips to play.
	/// 
	/// </summary>
	/// <param name="other"> Player collider </param>
	void OnTriggerEnter(Collider other)
	{
        // triggered makes this one-shot: the sound and flicker start on the first player entry
        // only.
        if (!triggered)
        {
            if (other.gameObject.tag == "Player")
            {
                GetComponent<AudioSource>().clip = sound;
                GetComponent<AudioSource>().Play();
                burntOut = false;
                triggered = true; 
            }
        }
	}

}
