/*
 * Drives a first-person player: mouse look, WASD movement through a CharacterController, sprinting
 * limited by a stamina counter, crouching, head bobbing with footstep sounds, a toggleable
 * flashlight, and interaction with tagged objects picked by a forward raycast. FixedUpdate casts
 * the look ray and stores the object it hits. Update reads input, dispatches on that object's tag,
 * and runs each subsystem in a fixed sequence every frame. The subsystems share flags such as
 * caught, freeze, readingNote, inMenu, crouching and recharging, which gate one another, and one
 * sinIndex phase that feeds bobbing, footsteps and flashlight sway. Trigger volumes switch running
 * and the flashlight, save checkpoints to PlayerPrefs, and start the caught sequence that fades
 * the screen and reloads the restart scene.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using UnityEngine.SceneManagement;



public class PlayerController : MonoBehaviour
{


    [Header("Look sensitivity and amount of smoothing")]
    [Tooltip("This is the speed the camera will rotate at.")]
    public float sensitity;
    [Tooltip("This is the amount how smooth the rotation shall be.")]
    public float smoothing;

    [Header("Reference the Players Head/Camera")]
    public GameObject playerHead;

    /// <summary>
    /// Smoothed mouse deltas. Each frame Update lerps them toward the raw axis values, so a larger
    /// smoothing gives a faster, less smoothed response.
    /// </summary>
    float toMouseX;
    float toMouseY;
    
    [Header("Movement speed of the character")]
    public float forwardSpeed = 0;
    public float strafeSpeed = 0;
    public float backwardsSpeed = 0;
    /// <summary>
    /// Bonus added to forward and strafe movement while sprinting. It is set to sprintAdd when a
    /// sprint starts and to 0 when the sprint ends or stamina runs out.
    /// </summary>
    float sprintAddSpeed = 0;
    public float sprintAdd = 0;
    /// <summary>
    /// Set by the EnableRun and DisableRun trigger volumes. While true, the stamina, sprint and
    /// breathing logic is skipped, apart from fading the breath sound out.
    /// </summary>
    public bool cantRun = false;
    /// <summary>
    /// Stamina-driven permission to sprint, separate from cantRun: it becomes false when stamina is
    /// empty and true again near full.
    /// </summary>
    bool canRun;
    /// <summary>
    /// Maximum stamina. Start overwrites the inspector value with 40.
    /// </summary>
    public float StaminaPre;
    float Stamina;
    /// <summary>
    /// True from the moment stamina reaches zero until it refills to StaminaPre - 1. It blocks
    /// draining and keeps the heavy-breathing sound fading in.
    /// </summary>
    bool recharging;

    [Header("Is the player touching the floor?")]
    public bool grounded = false;
    [Header("Viewing clamp")]
    public float minClamp = 0;
    public float maxClamp = 0;


    /// <summary>
    /// Accumulated head pitch in degrees, kept inside [minClamp, maxClamp] and written to the
    /// head's local X rotation.
    /// </summary>
    float viewClampTemp;

    /// <summary>
    /// sinIndex is one phase value shared by head bob, footstep timing, flashlight sway and the
    /// caught shake. It advances at 1 per second when idle, 10 when walking, plus 12 more when
    /// sprinting.
    /// </summary>
    [Header("Headbobbing intensities")]
    float sinIndex;
    public float headHeight = 0;
    public float bobFactor = 0;
    public float walkFactor = 0;
    public float runFactor = 0;
    bool doBobbing;
    [Header("Flashlight references")]
    public GameObject light;
    public bool lightState = false;
    public bool lightPickedUp = false;
    public GameObject lightRay;
    public GameObject lightRange;
    GameObject enemy;
    [Header("Footstep sounds")]
    public AudioClip[] stoneSteps;
    /// <summary>
    /// Latch so that one footstep plays per trough of the bob wave, rather than on every frame
    /// inside that trough.
    /// </summary>
    bool step = false;

    GameObject Breath;

    public Ray interactionRay;
    public Ray flashlightRay;
    public RaycastHit interactionHit = new RaycastHit();
    public RaycastHit flashlightHit = new RaycastHit();




    /// <summary>
    /// Last object hit by the look ray. It is not cleared when the ray stops hitting, so it keeps
    /// the previous object until another is hit.
    /// </summary>
    GameObject currentInteractible;

    public float minHeight = 0;

    public bool floorPrevention = false;


    /// <summary>
    /// Mask containing every layer except indices 2 and 9; Unity's layer 2 is its built-in Ignore
    /// Raycast layer.
    /// </summary>
    LayerMask ignoreRaycast = ~((1 << 2) | (1 << 9));

    [Header("Getting caught by an enemy")]
    bool freeze = false;
    bool caught = false;
    public GameObject killPivot;
    public float pivotHeight = 0;

    public AudioClip killSound;

    public GameObject[] audioToMute;

    public string restartScene;
    public bool specialRestart;
    public string specialScene;

    public GameObject blood;

    public float blackscreenTimer = 0;

    bool readingNote = false;

    GameObject currentNote;

    GameObject noteText;

    /// <summary>
    /// Becomes true when the opening fade-in finishes or when the player is caught. After that, the
    /// fade-in block no longer touches the overlay.
    /// </summary>
    bool started = false;

    bool inMenu = false;

    GameObject exitToMenu;

    public bool dontFade = false;

    /// <summary>
    /// Standing collider height captured in Start. It is used to halve and restore the collider,
    /// and as the standing head-height target.
    /// </summary>
    float startScale = 0;




    public Ray crouchRay;

    bool crouching = false;

    public AudioClip[] crouchSounds;

    /// <summary>
    /// Set each frame from the overhead ray, except inside a closet, where it stays true until the
    /// exit branch clears it.
    /// </summary>
    public bool hiding = false;

    bool inCloset = false;

    public RaycastHit croughHit = new RaycastHit();

    /// <summary>
    /// The closet the player entered, kept so the exit branch can call GetOut on it even after
    /// currentInteractible has changed.
    /// </summary>
    Closet currentCloset;

    public bool killToProceed = false;
    InfoTextHandler infoText;



    // Use this for initialization
    void Start()
    {
        AudioListener.volume = PlayerPrefs.GetFloat("Volume");

        // The Bobbing preference is read as 1 for on and 0 for off. Any other value leaves
        // doBobbing at its default of false.
        int bobbingSetting = PlayerPrefs.GetInt("Bobbing");

        if (bobbingSetting == 1)
        {
            doBobbing = true;
        }
        if (bobbingSetting == 0)
        {
            doBobbing = false;
        }


        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;
        Breath = GameObject.FindGameObjectWithTag("Breath");

        Application.targetFrameRate = 60;

        playerHead.GetComponent<ScreenOverlay>().enabled = true;

        enemy = GameObject.FindGameObjectWithTag("Enemy");

        exitToMenu = GameObject.FindGameObjectWithTag("GUI.Exit");
        // The exit-to-menu object is found first and then hidden. FindGameObjectWithTag only finds
        // active objects, so this object must start enabled in the scene.
        exitToMenu.gameObject.SetActive(false);

        noteText = GameObject.FindGameObjectWithTag("ST");

        infoText = GameObject.FindGameObjectWithTag("IT").GetComponent<InfoTextHandler>();


        // Records which scene counts as the current map, under the key MapName.
        if (specialRestart == false)
        {
            PlayerPrefs.SetString("MapName", restartScene);
        }
        else
        {
            PlayerPrefs.SetString("MapName", specialScene);
        }

        // A stored position of exactly zero means there is no checkpoint. Missing keys read back
        // as 0, and being caught with killToProceed writes zero to clear the save.
        if (PlayerPrefGetVector3("SavePosition") != Vector3.zero)
        {
            transform.position = PlayerPrefGetVector3("SavePosition");
        }


        startScale = GetComponent<CapsuleCollider>().height;
        // Stamina starts full. At a drain of 1 per second, a full bar allows 40 seconds of
        // sprinting.
        StaminaPre = 40;
        Stamina = StaminaPre;


        // killPivot falls back to a tagged lookup when it is not assigned in the inspector.
        if (killPivot == null)
        {
            killPivot = GameObject.FindGameObjectWithTag("KillPivot");
        }


    }



    void FixedUpdate()
    {



        // Casts from the head camera along its view, up to 8 units, skipping layers 2 and 9. The
        // hit object becomes the interaction target that Update acts on.
        interactionRay = new Ray(playerHead.transform.position, playerHead.transform.forward);



        

        if (Physics.Raycast(interactionRay, out interactionHit, 8f, ignoreRaycast))
        {

            if (interactionHit.transform.gameObject != null)
            {

                currentInteractible = interactionHit.transform.gameObject;

            }

        }




    }


   




    void Update()
    {

        // On a click or an E press, the target's tag picks which component method to call. The
        // checks are independent ifs, but an object has only one tag, so at most one branch runs.
        if ((Input.GetMouseButtonDown(0) || Input.GetKeyDown(KeyCode.E)) && currentInteractible != null)
        {
            if (currentInteractible.gameObject.tag == "Door")
            {
                print("Door found");
                currentInteractible.GetComponent<DoorHandler>().attemtOpen();
            }
            if (currentInteractible.gameObject.tag == "Key")
            {
                print("Key found");
                currentInteractible.GetComponent<KeyHandler>().pickUp();
            }
            if (currentInteractible.gameObject.tag == "Lever")
            {
                print("Lever used");
                currentInteractible.GetComponent<LeverHandler>().use();
            }
            if (currentInteractible.gameObject.tag == "Light")
            {
                print("Picked up Flashlight");
                currentInteractible.GetComponent<LyingFlashlight>().use();
                lightPickedUp = true;
            }
            if (currentInteractible.gameObject.tag == "Axe")
            {
                print("Picked up Axe");
                currentInteractible.GetComponent<Axe>().PickUp();
            }
            if (currentInteractible.gameObject.tag == "Barrier")
            {
                print("Barrier Found");
                currentInteractible.GetComponent<Barrier>().AttemptBreak();
            }
            // A note can only be opened while no note is being read. The overlay at 0.8 dims the
            // view until Space closes the note.
            if (readingNote == false)
            {
                if (currentInteractible.gameObject.tag == "Note")
                {
                    print("Note Found");
                    currentInteractible.GetComponent<Note>().DisplayNoteText();
                    readingNote = true;
                    playerHead.GetComponent<ScreenOverlay>().enabled = true;
                    playerHead.GetComponent<ScreenOverlay>().intensity = 0.8f;
                    currentNote = currentInteractible;
                }
            }
            if (currentInteractible.gameObject.tag == "Phone")
            {
                print("Phone Found");
                currentInteractible.GetComponent<Phone>().PickUpPhone();
            }
            // Entry requires the closet to be neither used nor already hiding. The closet is
            // stored for the exit branch below.
            if (currentInteractible.gameObject.tag == "Closet")
            {

                if (currentInteractible.GetComponent<Closet>().used == false && currentInteractible.GetComponent<Closet>().hiding == false)
                {
                    hiding = true;
                    inCloset = true;
                    currentInteractible.GetComponent<Closet>().GetIn();
                    currentCloset = currentInteractible.GetComponent<Closet>();

                    print("InCloset");
                }

            }
        }
        // Exit checks the held button rather than the press. It runs on every frame the button is
        // down while the player is inside, as long as the closet's used flag is false.
        if (Input.GetMouseButton(0) || Input.GetKey(KeyCode.E))
        {
            if (hiding == true && inCloset == true)
            {

                if (currentCloset.used == false)
                {
                    currentCloset.GetOut();
                    hiding = false;
                    inCloset = false;
                    print("OutCloset");
                }


            }


        }



        // Look and movement are suspended while a note or the menu is open.
        if (!readingNote && !inMenu)
        {
            // Lerp with t = deltaTime * smoothing. At 60 fps and smoothing 6, t = 0.1, so each
            // frame closes 10% of the gap to the raw mouse delta.
            toMouseX = Mathf.Lerp(toMouseX, Input.GetAxis("Mouse X"), Time.deltaTime * smoothing);
            toMouseY = Mathf.Lerp(toMouseY, Input.GetAxis("Mouse Y"), Time.deltaTime * smoothing);

            if (!freeze)
            {
                transform.Rotate(0, toMouseX * sensitity, 0);
            }

            // Mouse Y is negated because a positive X rotation tilts the view down. For example,
            // sensitity 2 and a smoothed delta of 1 lowers the pitch by 2 degrees before clamping.
            viewClampTemp += (-toMouseY * sensitity);

            viewClampTemp = Mathf.Clamp(viewClampTemp, minClamp, maxClamp);

            if (!freeze)
            {
                playerHead.transform.localEulerAngles = new Vector3(viewClampTemp, 0, 0);
            }







            Vector3 forward = transform.TransformDirection(Vector3.forward);
            Vector3 right = transform.TransformDirection(Vector3.right);

            // Movement stops once caught. Sideways and forward movement include the sprint bonus;
            // backward movement does not.
            if (!caught)
            {
                if (Input.GetKey(KeyCode.A))
                {
                    GetComponent<CharacterController>().SimpleMove(-right * (forwardSpeed + sprintAddSpeed));
                }
                if (Input.GetKey(KeyCode.D))
                {
                    GetComponent<CharacterController>().SimpleMove(right * (forwardSpeed + sprintAddSpeed));
                }
                if (Input.GetKey(KeyCode.W))
                {
                    GetComponent<CharacterController>().SimpleMove(forward * (forwardSpeed + sprintAddSpeed));
                }
                if (Input.GetKey(KeyCode.S))
                {
                    GetComponent<CharacterController>().SimpleMove(-forward * forwardSpeed);
                }
            }

            // A sprint begins only on the Shift press, and only if running is allowed, the player
            // is not crouching and stamina permits it. Holding Shift while stamina refills
            // re-enables the sprint in the block further down.
            if (Input.GetKeyDown(KeyCode.LeftShift) && !cantRun && !crouching && canRun)
            {
                sprintAddSpeed = sprintAdd;
            }

            if (Input.GetKeyUp(KeyCode.LeftShift) && !cantRun && canRun)
            {
                sprintAddSpeed = 0;
            }
        }


        // Clearing angular velocity every frame keeps collisions from spinning the Rigidbody, so
        // rotation comes only from mouse look.
        GetComponent<Rigidbody>().angularVelocity = Vector3.zero;

        // Space closes an open note: it hides the overlay and clears the text through the note
        // that was stored when it opened.
        if (readingNote == true && Input.GetKeyDown(KeyCode.Space) && !inMenu)
        {
            readingNote = false;
            playerHead.GetComponent<ScreenOverlay>().enabled = false;
            playerHead.GetComponent<ScreenOverlay>().intensity = 0f;
            currentNote.GetComponent<Note>().ClearNoteText();
        }



        // With no movement key held, sinIndex advances at 1 per second, giving a slow idle sway of
        // amplitude bobFactor. SimpleMove with a zero vector still applies gravity while standing.
        if (!Input.GetKey(KeyCode.W) && !Input.GetKey(KeyCode.A)
            && !Input.GetKey(KeyCode.S) && !Input.GetKey(KeyCode.D) && caught == false && !inMenu)
        {
            sinIndex += Time.deltaTime;
            if (doBobbing)
            {
                playerHead.transform.localPosition = new Vector3(playerHead.transform.localPosition.x, headHeight + Mathf.Sin(sinIndex) * bobFactor, playerHead.transform.localPosition.z);
            }
            GetComponent<CharacterController>().SimpleMove(Vector3.zero);
        }

        if (Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.A)
            || Input.GetKey(KeyCode.S) || Input.GetKey(KeyCode.D))
        {


            // Walking bob: the phase advances 10 per second, height swings by walkFactor, and the
            // head rolls by up to 1 degree at half that frequency.
            if (grounded == true && !freeze && !caught && !readingNote && !inMenu)
            {
                sinIndex += Time.deltaTime * 10;
                if (doBobbing)
                {
                    playerHead.transform.localPosition = new Vector3(playerHead.transform.localPosition.x, headHeight + Mathf.Sin(sinIndex) * walkFactor, playerHead.transform.localPosition.z);
                    playerHead.transform.localEulerAngles = new Vector3(playerHead.transform.localEulerAngles.x, 0, Mathf.Sin(sinIndex / 2));
                }
                // With a positive walkFactor, this holds when sin is at most -0.5, the lower third
                // of each cycle. At 10 radians per second a cycle lasts about 0.63 s, so one step
                // sound plays about every 0.63 s.
                if (Mathf.Sin(sinIndex) * walkFactor <= -0.5f * walkFactor)
                {
                    if (step == false)
                    {
                        GetComponent<AudioSource>().clip = stoneSteps[Random.Range(0, stoneSteps.Length)];
                        GetComponent<AudioSource>().Play();
                        step = true;

                    }
                }
                else
                {
                    step = false;
                }

                // Stamina drains at 1 per second only while walking on the ground with Shift held,
                // not crouching and not recharging. The check against -1 means it can dip only
                // slightly below zero.
                if (Input.GetKey(KeyCode.LeftShift) && !crouching && recharging == false && Stamina >= -1)
                {
                    Stamina -= Time.deltaTime;
                }
            }
        }

        if (cantRun == false)
        {
            // Refilling runs when Shift is up, or while recharging even with Shift held. At 5 per
            // second, going from 0 to 39 takes about 7.8 s.
            if (!Input.GetKey(KeyCode.LeftShift) || recharging == true && Input.GetKey(KeyCode.LeftShift))
            {
                if (Stamina <= StaminaPre)
                {
                    Stamina += Time.deltaTime * 5;
                }
            }
        }

        // Reaching zero cuts the sprint bonus and enters recharging. canRun stays false until the
        // threshold below is reached.
        if (cantRun == false && Stamina <= 0)
        {
            canRun = false;
            sprintAddSpeed = 0;
            recharging = true;
        }
        // Stamina at StaminaPre - 1 (39 with the default 40) ends recharging. If Shift is still
        // held and the player is not crouching, the sprint resumes without a fresh key press.
        if (cantRun == false && Stamina >= StaminaPre - 1)
        {
            canRun = true;
            recharging = false;
            if (Input.GetKey(KeyCode.LeftShift) && !crouching)
            {
                sprintAddSpeed = sprintAdd;
            }
        }


        // Breath volume rises slowly (rate 0.5) while recharging, or while stamina is below
        // StaminaPre - 1 with Shift up. Otherwise it falls quickly (rate 4). The later lerp toward
        // 1 overrides the fall in the same frame.
        if (cantRun == false)
        {
            if (recharging == true)
            {

                Breath.GetComponent<AudioSource>().volume = Mathf.Lerp(Breath.GetComponent<AudioSource>().volume, 1, Time.deltaTime * 0.5f);
            }
            else
            {
                Breath.GetComponent<AudioSource>().volume = Mathf.Lerp(Breath.GetComponent<AudioSource>().volume, 0, Time.deltaTime * 4f);
            }

            if (!Input.GetKey(KeyCode.LeftShift) && Stamina <= StaminaPre - 1)
            {
                Breath.GetComponent<AudioSource>().volume = Mathf.Lerp(Breath.GetComponent<AudioSource>().volume, 1, Time.deltaTime * 0.5f);
            }
        }

        if (cantRun == true)
        {
            Breath.GetComponent<AudioSource>().volume = Mathf.Lerp(Breath.GetComponent<AudioSource>().volume, 0, Time.deltaTime * 4f);
        }



        // The sprint bob adds 12 per second on top of the walking 10, so the phase runs at 22 and
        // steps come about twice as fast. S is excluded, so backing up never sprint-bobs.
        if (cantRun == false && caught == false && readingNote == false && inMenu == false && canRun == true)
        {
            if (Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.D))
            {
                if (Input.GetKey(KeyCode.LeftShift) && grounded == true && !crouching)
                {

                    sinIndex += Time.deltaTime * 12;
                    if (doBobbing)
                    {
                        playerHead.transform.localPosition = new Vector3(playerHead.transform.localPosition.x, headHeight + Mathf.Sin(sinIndex) * walkFactor, playerHead.transform.localPosition.z);
                    }
                }


            }
        }


        if (caught == false && readingNote == false && inMenu == false)
        {
            // Halving the height and moving the center down by a quarter keeps the bottom in
            // place. With startScale 2, height 1 and center -0.5 put the base at -1, the same as
            // when standing.
            if (Input.GetKeyDown(KeyCode.LeftControl))
            {

                GetComponent<CapsuleCollider>().height = startScale / 2;

                GetComponent<CapsuleCollider>().center = new Vector3(0, -startScale / 4, 0);

                GetComponent<CharacterController>().height = startScale / 2;
                GetComponent<CharacterController>().center = new Vector3(0, -startScale / 4, 0);

                if (crouching == false)
                {
                    crouching = true;
                    playerHead.GetComponent<AudioSource>().clip = crouchSounds[Random.Range(0, crouchSounds.Length)];
                    playerHead.GetComponent<AudioSource>().Play();
                }

                // Speeds drop by 2 on each Ctrl press and rise by 2 on each release, so presses
                // and releases must pair up for the speeds to return to their starting values.
                forwardSpeed -= 2;
                strafeSpeed -= 2;
                backwardsSpeed -= 2;
            }

            crouchRay = new Ray(transform.position, Vector3.up);

            // Both halves reduce to: Ctrl is not held and nothing lies within 4 units above the
            // player's origin. Under a low ceiling the crouch stays until the player moves clear.
            if (Input.GetKeyUp(KeyCode.LeftControl) && !Physics.Raycast(crouchRay, out croughHit, 4) || (!Input.GetKey(KeyCode.LeftControl) && !Physics.Raycast(crouchRay, out croughHit, 4)))
            {
                GetComponent<CapsuleCollider>().height = startScale;
                GetComponent<CapsuleCollider>().center = Vector3.zero;
                GetComponent<CharacterController>().height = startScale;
                GetComponent<CharacterController>().center = Vector3.zero;
                crouching = false;
                

            }

            if (Input.GetKeyUp(KeyCode.LeftControl))
            {
                forwardSpeed += 2;
                strafeSpeed += 2;
                backwardsSpeed += 2;
            }

            // Head height eases toward 0 when crouched and toward startScale / 2 when standing, at
            // rate 10. When bobbing is on, the bob code writes the head position from headHeight
            // instead.
            if (crouching)
            {
                if (headHeight >= 0.001)
                {
                    headHeight = Mathf.Lerp(headHeight, 0, Time.deltaTime * 10);
                    if (!doBobbing)
                    {
                        playerHead.transform.localPosition = new Vector3(playerHead.transform.localPosition.x, headHeight, playerHead.transform.localPosition.z);
                    }
                }
            }
            else
            {
                if (headHeight != 3)
                {
                    headHeight = Mathf.Lerp(headHeight, startScale / 2, Time.deltaTime * 10);
                    if (!doBobbing)
                    {
                        playerHead.transform.localPosition = new Vector3(playerHead.transform.localPosition.x, headHeight, playerHead.transform.localPosition.z);
                    }
                }
            }

            // Outside a closet, standing under anything within 4 units counts as hiding.
            if (inCloset == false)
            {
                if (Physics.Raycast(crouchRay, out croughHit, 4))
                {
                    hiding = true;
                }
                else
                {
                    hiding = false;
                }
            }
        }

        // grounded mirrors the CharacterController each frame. The collision callbacks below can
        // also change it between frames.
        if (GetComponent<CharacterController>().isGrounded)
        {
            grounded = true;
        }

        if (!GetComponent<CharacterController>().isGrounded)
        {
            grounded = false;
        }

        if (light != null)
        {

            // The flashlight sways with sinIndex: sideways at half speed and vertically at full
            // speed, each by up to 0.5 units around a resting height of -1.43.
            light.transform.localPosition = new Vector3(Mathf.Sin(sinIndex * 0.5f) * 0.5f, -1.43f + Mathf.Sin(sinIndex) * 0.5f, light.transform.localPosition.z);
        }



        // A right click toggles the beam once the flashlight has been picked up, and the click
        // sound plays on every toggle.
        if (Input.GetMouseButtonDown(1) && lightPickedUp == true)
        {
            light.GetComponent<AudioSource>().Play();
            lightState = !lightState;
            if (lightState)
            {
                light.GetComponent<Light>().enabled = true;
            }
            else
            {
                light.GetComponent<Light>().enabled = false;
            }

        }

        // While the light is on and lightRange's CollisionTester reports a collision, a ray is
        // aimed straight at the enemy. The enemy counts as flashed only if that ray reaches it
        // first within 60 units, and something within 4 units above the player is not tagged Vent.
        if (lightState && enemy != null)
        {
            lightRay.transform.position = light.transform.position;
            if (lightRange.GetComponent<CollisionTester>().collision)
            {

                lightRay.transform.LookAt(enemy.transform);
                flashlightRay = new Ray(lightRay.transform.position, lightRay.transform.forward);
                if (Physics.Raycast(flashlightRay, out flashlightHit, 60f, ignoreRaycast))
                {
                    crouchRay = new Ray(transform.position, Vector3.up);
                    if (flashlightHit.transform.tag == "Enemy" && Physics.Raycast(crouchRay, out croughHit, 4) && croughHit.transform.tag != "Vent")
                    {
                        print("enemy flashed!");
                        enemy.GetComponent<Enemy>().GetFlashed();
                    }
                }
            }

        }
        if (caught == true && light != null)
        {
            light.GetComponent<Light>().enabled = false;
        }

        // With floorPrevention on, the player is pushed back to just above minHeight whenever it
        // drops below it.
        if (floorPrevention)
        {
            if (transform.position.y < minHeight)
            {

                transform.position = new Vector3(transform.position.x, minHeight + 0.01f, transform.position.z);
                print("preventing");
            }
        }



        // The caught sequence runs every frame: the head is pinned to killPivot, the overlay fades
        // toward full, and the listed audio sources fade out. From intensity 0 at 60 fps the step
        // is t ≈ 0.013, so passing 0.99 takes about 345 frames, close to 6 s, before the restart
        // scene loads.
        if (caught == true)
        {

            started = true;
            blood.gameObject.SetActive(true);

            playerHead.transform.position = killPivot.transform.position;
            playerHead.transform.rotation = killPivot.transform.rotation;
            playerHead.GetComponent<ScreenOverlay>().enabled = true;
            playerHead.GetComponent<ScreenOverlay>().intensity = Mathf.Lerp(playerHead.GetComponent<ScreenOverlay>().intensity, 1f, Time.deltaTime * 0.8f);

            if (playerHead.GetComponent<ScreenOverlay>().intensity > 0.99f)
            {
                if (killToProceed)
                {
                    // Writing zero clears the checkpoint, since Start skips a zero position.
                    // Otherwise the reload resumes at the last checkpoint.
                    PlayerPrefSetVector3(Vector3.zero, "SavePosition");
                }
                SceneManager.LoadScene(restartScene);
            }


            foreach (GameObject obj in audioToMute)
            {
                obj.GetComponent<AudioSource>().volume = Mathf.Lerp(obj.GetComponent<AudioSource>().volume, 0, Time.deltaTime * 0.5f);
            }

            print("caught");
        }

        // Shake around pivotHeight: a small sideways drift and a vertical tremble of up to 0.02,
        // driven by the shared phase.
        if (freeze == true)
        {
            sinIndex += Time.deltaTime;
            playerHead.transform.localPosition = new Vector3(playerHead.transform.localPosition.x + Mathf.Sin(sinIndex * 20f) * 0.01f, pivotHeight + Mathf.Sin(sinIndex * 30) * 0.02f, playerHead.transform.localPosition.z);
        }

        // Opening fade: intensity eases toward 0 with t = deltaTime, closing about 1.6% of the gap
        // per frame at 60 fps. Once it reaches 0.01, the overlay is disabled.
        if (started == false && inMenu == false)
        {

            playerHead.GetComponent<ScreenOverlay>().intensity = Mathf.Lerp(playerHead.GetComponent<ScreenOverlay>().intensity, 0f, Time.deltaTime);

            if (playerHead.GetComponent<ScreenOverlay>().intensity <= 0.01f)
            {
                playerHead.GetComponent<ScreenOverlay>().enabled = false;
                started = true;
            }
        }


        // Escape toggles the menu. Closing it restores the overlay, cursor lock and note text only
        // when dontFade is false; otherwise they stay as the menu left them.
        if (Input.GetKeyDown(KeyCode.Escape))
        {

            inMenu = !inMenu;

            if (inMenu)
            {
                playerHead.GetComponent<ScreenOverlay>().enabled = true;
                playerHead.GetComponent<ScreenOverlay>().intensity = 0.8f;
                exitToMenu.gameObject.SetActive(true);
                Cursor.lockState = CursorLockMode.None;
                Cursor.visible = true;
                noteText.SetActive(false);
            }
            else
            {
                if (dontFade == false)
                {
                    playerHead.GetComponent<ScreenOverlay>().enabled = false;
                    playerHead.GetComponent<ScreenOverlay>().intensity = 0f;
                    exitToMenu.gameObject.SetActive(false);
                    Cursor.lockState = CursorLockMode.Locked;
                    Cursor.visible = false;
                    noteText.SetActive(true);
                }
            }


        }

    }

    /// <summary>
    /// Collision contact marks the player grounded only for objects tagged Gr.
    /// </summary>
    void OnCollisionStay(Collision col)
    {
        if (col.gameObject.tag == "Gr")
        {
            grounded = true;
        }
    }


    /// <summary>
    /// Leaving any collision clears grounded regardless of tag. Update restores it from the
    /// CharacterController on the next frame.
    /// </summary>
    void OnCollisionExit(Collision col)
    {
        grounded = false;
    }

    void OnTriggerEnter(Collider col)
    {


        // Further enemy contact is ignored once caught. setKill is called on the touching enemy,
        // not on the one found in Start.
        if (col.gameObject.tag == "Enemy" && caught == false)
        {
            caught = true;
            freeze = true;
            col.GetComponent<Enemy>().setKill();

            playerHead.GetComponent<AudioSource>().clip = killSound;
            playerHead.GetComponent<AudioSource>().Play();

        }
        if (col.gameObject.tag == "EnableRun")
        {
            cantRun = false;
        }
        // Disabling running also drops any active sprint and recharge state, so they do not carry
        // over until EnableRun.
        if (col.gameObject.tag == "DisableRun")
        {
            cantRun = true;
            sprintAddSpeed = 0;
            recharging = false;
        }

        // An overlay at full intensity blacks out the view. The start fade clears it only if that
        // fade has not finished yet.
        if (col.gameObject.tag == "Blackscreen")
        {
            playerHead.GetComponent<ScreenOverlay>().enabled = true;
            playerHead.GetComponent<ScreenOverlay>().intensity = 1f;
        }

        // Saves the player's position at the moment it enters the trigger.
        if (col.gameObject.tag == "Checkpoint")
        {
            PlayerPrefSetVector3(transform.position, "SavePosition");
        }

        // FlickLight switches the beam off but keeps the flashlight, so a right click can turn it
        // back on.
        if (col.gameObject.tag == "FlickLight")
        {
            lightState = false;
            light.GetComponent<Light>().enabled = false;
        }
        // DisableLight takes the flashlight away, and EnableLight gives it back switched on. Each
        // acts only when the current state differs.
        if (col.gameObject.tag == "DisableLight")
        {
            if (lightPickedUp)
            {
                lightPickedUp = false;
                lightState = false;
                light.GetComponent<Light>().enabled = false;
                light.GetComponent<AudioSource>().Play();
            }
        }
        if (col.gameObject.tag == "EnableLight")
        {
            if (!lightPickedUp)
            {
                lightPickedUp = true;
                lightState = true;
                light.GetComponent<Light>().enabled = true;
                light.GetComponent<AudioSource>().Play();
            }
        }
    }

    /// <summary>
    /// Stores a vector as three floats under keyPrefix plus X, Y and Z. For example, "SavePosition"
    /// becomes SavePositionX, SavePositionY and SavePositionZ.
    /// </summary>
    void PlayerPrefSetVector3(Vector3 position, string keyPrefix)
    {
        PlayerPrefs.SetFloat(keyPrefix + "X", position.x);
        PlayerPrefs.SetFloat(keyPrefix + "Y", position.y);
        PlayerPrefs.SetFloat(keyPrefix + "Z", position.z);
    }

    /// <summary>
    /// Reads the three floats back. Keys that were never set read as 0, so an unsaved prefix
    /// returns Vector3.zero.
    /// </summary>
    Vector3 PlayerPrefGetVector3(string keyPrefix)
    {
        Vector3 v = new Vector3();
        v.x = PlayerPrefs.GetFloat(keyPrefix + "X");
        v.y = PlayerPrefs.GetFloat(keyPrefix + "Y");
        v.z = PlayerPrefs.GetFloat(keyPrefix + "Z");
        return v;
    }

}
