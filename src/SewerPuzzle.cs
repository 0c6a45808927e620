/*
 * Polls four groups of three levers every frame. Once all three levers in a group are activated,
 * the water object rises 2 units, a message is shown and that group's inactive button object is
 * swapped for its active one. When the lever components on all four active button objects are
 * activated, the vault door opens. Each bool flag guards its stage so that it fires only once.
 * Start must run first because Update uses the info text handler and the cached water position.
 */
using UnityEngine;


public class SewerPuzzle:MonoBehaviour {

	public LeverHandler pumpA1;
	public LeverHandler pumpA2;
	public LeverHandler pumpA3;
	public bool pumpAactive;

	public GameObject buttonAInactive;
	public GameObject buttonAActive;

	public LeverHandler pumpB1;
	public LeverHandler pumpB2;
	public LeverHandler pumpB3;
	public bool pumpBactive;

	public GameObject buttonBInactive;
	public GameObject buttonBActive;

	public LeverHandler pumpC1;
	public LeverHandler pumpC2;
	public LeverHandler pumpC3;
	public bool pumpCactive;

	public GameObject buttonCInactive;
	public GameObject buttonCActive;

	public LeverHandler pumpD1;
	public LeverHandler pumpD2;
	public LeverHandler pumpD3;
	public bool pumpDactive;

	public GameObject buttonDInactive;
	public GameObject buttonDActive;

	public bool pumpsAktive;

	public InfoTextHandler infoText;
	public GameObject WaterObject;
	int waterLevel;
	/// <summary>
	/// Cached once in Start and then added to, so the rises stack: after all four groups the water
	/// sits 8 units above its starting height.
	/// </summary>
	Vector3 WaterPosition;

	public DoorHandler vaultDoor;

	// Use this for initialization
	void Start () {
		// Looked up by tag at start, which replaces any handler assigned in the inspector.
		infoText = GameObject.FindGameObjectWithTag ("IT").GetComponent<InfoTextHandler>();
		WaterPosition = WaterObject.transform.position;
	}
	
	// Update is called once per frame
	void Update () {

		if (!pumpAactive) {

			if (pumpA1.activated && pumpA2.activated && pumpA3.activated) {
				// Adds to the shared cached position rather than reading the transform, so each
				// completed group raises the water a further 2 units.
				WaterPosition.y += 2;
				WaterObject.transform.position = WaterPosition;
				pumpAactive = true;
				infoText.writeToScreen ("Pump A is ready for draining!");

				buttonAInactive.SetActive (false);
				buttonAActive.SetActive (true);				
			}
		} 
		if (!pumpBactive) {

			if (pumpB1.activated && pumpB2.activated && pumpB3.activated) {
				WaterPosition.y += 2;
				WaterObject.transform.position = WaterPosition;
				pumpBactive = true;
				infoText.writeToScreen ("Pump B is ready for draining!");

				buttonBInactive.SetActive (false);
				buttonBActive.SetActive (true);				
			}
		} 
		if (!pumpCactive) {

			if (pumpC1.activated && pumpC2.activated && pumpC3.activated) {
				WaterPosition.y += 2;
				WaterObject.transform.position = WaterPosition;
				pumpCactive = true;
				infoText.writeToScreen ("Pump C is ready for draining!");

				buttonCInactive.SetActive (false);
				buttonCActive.SetActive (true);
			}
		} 
		if (!pumpDactive) {

			if (pumpD1.activated && pumpD2.activated && pumpD3.activated) {
				WaterPosition.y += 2;
				WaterObject.transform.position = WaterPosition;
				pumpDactive = true;
				infoText.writeToScreen ("Pump D is ready for draining!");

				buttonDInactive.SetActive (false);
				buttonDActive.SetActive (true);
			}
		} 

		if (!pumpsAktive) {
			
			// Reads the LeverHandler on each active button object; these objects are enabled above
			// once their group's levers are all set.
			if (buttonAActive.GetComponent<LeverHandler> ().activated && buttonBActive.GetComponent<LeverHandler> ().activated &&
			    buttonCActive.GetComponent<LeverHandler> ().activated && buttonDActive.GetComponent<LeverHandler> ().activated) {

				vaultDoor.internalOpen ();
				infoText.writeToScreen ("The Canals are being drained now!");

				// Set after opening the door, so the door call and the message happen a single
				// time.
				pumpsAktive = true;
			}
		}
	}
}
