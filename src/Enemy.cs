/*
 * Drives a NavMesh enemy that stays idle until a linked door opens or a trigger fires. After that
 * it chases the goal, switches to searching when the player hides, and patrols a list of points
 * while searching. FixedUpdate is the hub: it steers the agent, checks for activation, steps a
 * mesh-swap animation on a timer, and calls AI each step once the enemy is activated. The flags
 * activated, looseFromSight, flashed, unhide and patrolling are shared by FixedUpdate, AI, Patrol
 * and GetFlashed, so the order of checks within a step matters. Chase and hide music are
 * crossfaded while the enemy searches.
 */
using UnityEngine;

public class Enemy : MonoBehaviour
{
    /// <summary>
    /// Chooses which Mesh array the frame timer in FixedUpdate steps through.
    /// </summary>
    public enum animations
    {
        idle = 0,
        walk = 1,
        run = 2,
        kill = 3
    }
    /// <summary>
    /// Each animation keeps its own frame index, and switching animations never resets it, so
    /// returning to one resumes at the frame it left.
    /// </summary>
    public Mesh[] idleAnim;
    private int idleIndex = 0;

    public Mesh[] walkAnim;
    private int walkIndex = 0;

    public Mesh[] runAnim;
    private int runIndex = 0;

    public Mesh[] killAnim;
    private int killIndex = 0;

    public float frameDelay;
    private float frameTimer;

    /// <summary>
    /// Starts as idle, the enum's zero value, until a set method or Patrol changes it.
    /// </summary>
    private animations enAnims;

    public Transform goal;

    /// <summary>
    /// Only compared against 0 when deciding to chase; activation sets it to 2.
    /// </summary>
    public int animState;

    public bool waitForDoor;
    public GameObject Door;
    public bool activated = false;

    public GameObject ChaseMusic;
    public GameObject HideMusic;
    /// <summary>
    /// Starts at 0, so hide music begins silent on activation and only rises as AI fades it in.
    /// </summary>
    private float hideVolume;

    public GameObject trigger;

    public bool useAI;
    private PlayerController player;
    private Transform playerPosition;

    public Transform[] patrolPositions;
    public float walkingSpeed;
    public float runningSpeed;

    /// <summary>
    /// True while the enemy has lost the player and is searching or patrolling; false while it
    /// chases the goal.
    /// </summary>
    public bool looseFromSight;
    private bool goalreached;

    public int patrolIndex;

    private float volume;

    public AudioClip run;
    public AudioClip walk;

    private Ray scanningRay;
    private RaycastHit scanningHit;

    public GameObject scanningObject;

    private LayerMask ignoreRaycast;

    public AudioClip[] talking;

    private float talkDelay;
    
    public GameObject killPivot;

    public GameObject viewingRange;

    /// <summary>
    /// flashed is set by GetFlashed, and unhide records that the player left hiding afterwards, so
    /// the flash ends the next time the player hides.
    /// </summary>
    private bool flashed;
    private bool unhide;

    // Start is called before the first frame update
    void Start()
    {
        // Mask with every layer except layer 2, passed to the scanning raycast so colliders on
        // that layer are skipped.
        ignoreRaycast = ~(1 << 2);
        killPivot = GameObject.FindGameObjectWithTag("KillPivot");
        frameTimer = frameDelay;
        print(idleAnim.Length);
        ChaseMusic = GameObject.FindGameObjectWithTag("ChaseMusic");
        HideMusic = GameObject.FindGameObjectWithTag("HideMusic");
        // Both lookups expect an object tagged Player carrying a PlayerController; the transform
        // is kept for distance checks.
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<PlayerController>();
        playerPosition = GameObject.FindGameObjectWithTag("Player").transform;
        volume = 1;
    }

    void FixedUpdate()
    {
        // Patrol advances patrolIndex right after setting its destination, so this re-targeting
        // steers toward the point after the one Patrol picked.
        if(patrolling)
        this.GetComponent<UnityEngine.AI.NavMeshAgent>().SetDestination(patrolPositions[patrolIndex].position);

        // The scanning ray starts 6 units above the enemy.
        scanningObject.transform.position = new Vector3(this.transform.position.x, this.transform.position.y +6f, this.transform.position.z);

        // Activation happens once, when waitForDoor is set and either the linked door reports open
        // or the trigger volume reports triggered. Because of short-circuiting, trigger is read
        // whenever the door is missing or still closed, so it must be assigned in that case.
        if((waitForDoor && activated == false && Door != null && Door.GetComponent<DoorHandler>().open )
        || waitForDoor && activated == false && trigger.GetComponent<TeleportVolume>().triggered)

        {

            activated = true;
            this.animState = 2;
            setRun();
            if(ChaseMusic != null)
            {
                ChaseMusic.GetComponent<AudioSource>().volume = volume;
                ChaseMusic.GetComponent<AudioSource>().Play();
            }
            
            if(HideMusic != null)
            {
                HideMusic.GetComponent<AudioSource>().volume = hideVolume;
                HideMusic.GetComponent<AudioSource>().Play();
            }
            if(Door != null)
            {
                // The door is turned to the enemy's yaw plus 90 degrees: an enemy yaw of 30 gives
                // the door a local yaw of 120.
                Door.transform.localEulerAngles = new Vector3(this.transform.eulerAngles.x, this.transform.eulerAngles.y+90, transform.eulerAngles.z);
            }
        }
        // Chases the goal while the player is not hiding and not lost. Clearing patrolling keeps
        // the patrol steering at the top of the next step from overriding this destination.
        if(goal != null && animState > 0 && activated && player.hiding == false && !looseFromSight )
        {
            
            
            this.GetComponent<UnityEngine.AI.NavMeshAgent>().SetDestination(goal.position);
            patrolling = false;
        }

        // Inside FixedUpdate, Time.deltaTime returns the fixed timestep. For example, frameDelay
        // 0.1 with a 0.02 step advances a frame about every 5 steps.
        frameTimer -= Time.deltaTime;
        if(frameTimer <= 0f)
        {
            if(enAnims == animations.idle)
            {
                idleIndex++;
                // The index is incremented first and then wrapped: with 4 frames it shows 1, 2, 3,
                // 0, 1 and so on.
                if(idleIndex == idleAnim.Length)
                {
                    idleIndex = 0;
                    this.GetComponent<MeshFilter>().mesh = idleAnim[idleIndex];
                }
                else
                {
                    this.GetComponent<MeshFilter>().mesh = idleAnim[idleIndex];
                }
            }
            if(enAnims == animations.walk)
            {
                walkIndex++;
                if(walkIndex == walkAnim.Length)
                {
                    walkIndex = 0;
                    this.GetComponent<MeshFilter>().mesh = walkAnim[walkIndex];
                }
                else
                {
                    this.GetComponent<MeshFilter>().mesh = walkAnim[walkIndex];
                }
            }
            if(enAnims == animations.run)
            {
                runIndex++;
                if(runIndex == runAnim.Length)
                {
                    runIndex = 0;
                    this.GetComponent<MeshFilter>().mesh = runAnim[runIndex];
                }
                else
                {
                    this.GetComponent<MeshFilter>().mesh = runAnim[runIndex];
                }
            }
            if(enAnims == animations.kill)
            {
                killIndex++;
                if(killIndex == killAnim.Length)
                {
                    killIndex = 0;
                    this.GetComponent<MeshFilter>().mesh = killAnim[killIndex];
                }
                else
                {
                    this.GetComponent<MeshFilter>().mesh = killAnim[killIndex];
                }
            }
            // The timer restarts at the full delay; any overshoot below zero is dropped.
            frameTimer = frameDelay;
            if(Input.GetKey(KeyCode.F2))
            {
                print("nothing to debug");
            }
        }

        if(useAI && activated)
        {
            AI();
        }
        Debug.DrawRay(scanningObject.transform.position, scanningObject.transform.forward * 2f, Color.green, 50f);
    }

    public void setIdle()
    {
        enAnims = animations.idle;
    }

    /// <summary>
    /// Restarts the footstep clip on every call, even if walk is already playing.
    /// </summary>
    public void setWalk()
    {
        enAnims = animations.walk;
        this.GetComponent<UnityEngine.AI.NavMeshAgent>().speed = walkingSpeed;
        this.GetComponent<AudioSource>().clip = walk;
        this.GetComponent<AudioSource>().Play();
    }

    public void setRun()
    {
        enAnims = animations.run;
        this.GetComponent<UnityEngine.AI.NavMeshAgent>().speed = runningSpeed;
        this.GetComponent<AudioSource>().clip = run;
        this.GetComponent<AudioSource>().Play();
        // The int overload of Random.Range excludes its upper bound, so any index of talking can
        // be chosen.
        killPivot.GetComponent<AudioSource>().clip = talking[Random.Range(0,talking.Length)];
        killPivot.GetComponent<AudioSource>().Play();
    }

    public void setKill()
    {
        enAnims = animations.kill;
        // Only stops the agent; no method in this class sets isStopped back to false.
        this.GetComponent<UnityEngine.AI.NavMeshAgent>().isStopped = true;
    }

    /// <summary>
    /// Opens closed doors the enemy overlaps: doors flagged openState, or key doors that are
    /// already unlocked. It runs every physics step during the overlap, so attemtOpen can be called
    /// repeatedly until open turns true.
    /// </summary>
    void OnTriggerStay(Collider col)
    {

        if(col.gameObject.tag == "Door")
        {
            if(col.GetComponent<DoorHandler>().open == false)
            {
                if(col.GetComponent<DoorHandler>().openState)
                {
                    col.GetComponent<DoorHandler>().attemtOpen();
                }
                else if(col.GetComponent<DoorHandler>().reqKeyState && col.GetComponent<DoorHandler>().unlocked)
                {

                    col.GetComponent<DoorHandler>().attemtOpen();
                }
            }
        }
    }

    /// <summary>
    /// Stores a vector as three float keys: a prefix of Spawn gives SpawnX, SpawnY and SpawnZ.
    /// </summary>
    private void PlayerPrefSetVector3(Vector3 position, string keyPrefix)
        {
            PlayerPrefs.SetFloat(keyPrefix + "X", position.x);
            PlayerPrefs.SetFloat(keyPrefix + "Y", position.y);
            PlayerPrefs.SetFloat(keyPrefix + "Z", position.z);
        }

    /// <summary>
    /// Runs every step once the enemy is activated. It handles the flash cycle, the switch into
    /// search mode, the music crossfade, and reacquiring the player by distance or by sight.
    /// </summary>
    private void AI()
    {
        if(player.hiding && flashed)
        {
            // The capsule widens from 1.67 to 3.5 while the player hides after a flash.
            GetComponent<CapsuleCollider>().radius = 3.5f;
        }
        else
        {
            GetComponent<CapsuleCollider>().radius = 1.67f;
        }

        // Flash cycle: after GetFlashed, the player leaves hiding and unhide becomes true; when
        // the player hides again, both flags clear.
        if(flashed && !player.hiding)
        {
            unhide = true;
        }
        if(flashed && unhide && player.hiding)
        {
            flashed = false;
            unhide = false;
        }
        

        // While searching and within 1 unit of its destination, the enemy starts the next patrol
        // leg.
        if(looseFromSight && Vector3.Distance(transform.position, this.GetComponent<UnityEngine.AI.NavMeshAgent>().destination) <=1f && !flashed)
        {
            
            Patrol();
            patrolling =true;
        }
        // The player has just hidden during a chase, so the enemy walks to a random patrol point
        // and begins searching. This is skipped while flashed, so the destination set by
        // GetFlashed stays.
        if(player.hiding && !looseFromSight && !flashed)
        {
            this.GetComponent<UnityEngine.AI.NavMeshAgent>().SetDestination(patrolPositions[Random.Range(0, patrolPositions.Length)].position);
            setWalk();
            looseFromSight = true;
        }

        if(looseFromSight)
        {
                // Lerp by deltaTime multiplies the volume by (1 - dt) each step: with dt 0.02 it
                // goes 1, 0.98, 0.9604 and so on, approaching 0 without reaching it. hideVolume
                // approaches 1 the same way.
                volume = Mathf.Lerp(volume, 0, Time.deltaTime);
                ChaseMusic.GetComponent<AudioSource>().volume = volume;
                hideVolume = Mathf.Lerp(hideVolume, 1, Time.deltaTime);
                HideMusic.GetComponent<AudioSource>().volume = hideVolume;
                // Reacquires the player by flat distance of 8 or less while they are not hiding,
                // restoring full chase music and silent hide music.
                if(player.hiding == false && getDistanceToPlayer() <= 8f)
                {
                    looseFromSight = false;
                    setRun();
                    volume=1;
                    ChaseMusic.GetComponent<AudioSource>().volume = volume;
                    hideVolume=0;
                    HideMusic.GetComponent<AudioSource>().volume = hideVolume;
                    killPivot.GetComponent<AudioSource>().clip = talking[Random.Range(0,talking.Length)];
                    killPivot.GetComponent<AudioSource>().Play();
                }
        }
        // Second way to reacquire the player, by line of sight. If the distance check above
        // already cleared looseFromSight, this block is skipped.
        if(player.hiding == false && looseFromSight == true && flashed == false)
        {
            if(Scanning())
            {
                looseFromSight = false;
                setRun();
                volume =1;
                ChaseMusic.GetComponent<AudioSource>().volume = volume;
                hideVolume = 0f;
                HideMusic.GetComponent<AudioSource>().volume = hideVolume;
                killPivot.GetComponent<AudioSource>().clip = talking[Random.Range(0,talking.Length)];
                killPivot.GetComponent<AudioSource>().Play();
            }
        }
    }
    private float getDistanceToPlayer()
    {
        // Ignores height: dx 3 and dz 4 give 5 whatever the y difference.
        return Mathf.Sqrt(Mathf.Pow(transform.position.x - playerPosition.position.x, 2)+Mathf.Pow(transform.position.z - playerPosition.position.z, 2));
    }

    private bool Scanning()
    {
        

        

        // Aims at the goal when the viewing range reports a collision; otherwise Euler(90,0,0)
        // turns forward to point straight down.
        if(viewingRange.GetComponent<CollisionTester>().collision)
        {
            scanningObject.transform.LookAt(goal.transform.position);
        }
        else
        {
            scanningObject.transform.rotation = Quaternion.Euler(90f,0f,0f);
        }
        

        print("scanning");
        scanningRay = new Ray(scanningObject.transform.position, scanningObject.transform.forward);
        // Unlimited length, skipping layer 2. The result is true only if the first collider hit is
        // tagged Player, so any wall in between blocks the sight.
        if(Physics.Raycast(scanningRay, out scanningHit, Mathf.Infinity, ignoreRaycast))
        {
            print(scanningHit.transform.name);
            Debug.DrawRay(scanningObject.transform.position, scanningObject.transform.forward, Color.red);

            if(scanningHit.transform.tag =="Player")
            {
                print("Player found!");
                return true;
            }
            else
            {
                return false;
            }
        }
        else
        return false;
    }
    /// <summary>
    /// Position that Patrol last sent the agent to.
    /// </summary>
    public Vector3 currentPatrol;
    public bool patrolling;

    /// <summary>
    /// Does nothing unless activated. An index past the end is wrapped to 0, and a null slot falls
    /// back to point 0, so slot 0 must be set. Example with 3 points and index 2: the agent heads
    /// to point 2 and the index becomes 0.
    /// </summary>
    public void Patrol()
    {
        if(activated)
        {
             if(patrolIndex > patrolPositions.Length -1)
            {
                patrolIndex = 0;
            }
            if(patrolPositions[patrolIndex] != null)
            {
                GetComponent<UnityEngine.AI.NavMeshAgent>().ResetPath();
                GetComponent<UnityEngine.AI.NavMeshAgent>().SetDestination(patrolPositions[patrolIndex].position);
                currentPatrol = patrolPositions[patrolIndex].position;
            }
            else
            {
                patrolIndex = 0;
                GetComponent<UnityEngine.AI.NavMeshAgent>().ResetPath();
                GetComponent<UnityEngine.AI.NavMeshAgent>().SetDestination(patrolPositions[patrolIndex].position);
                currentPatrol = patrolPositions[patrolIndex].position;
            }
            
                setWalk();
                goalreached = true;
                if(patrolIndex < patrolPositions.Length-1)
                {
                    patrolIndex++;
                }
                else
                {
                    patrolIndex = 0;
                }
                print(patrolIndex);

                
            

            //Enemy behavior Stuff   
            if(Random.Range(0,4) == 1)
            {
                // The int Random.Range(0,4) yields 0 to 3, so about one leg in four is run at
                // running speed. Unlike setRun, this plays no talking clip.
                enAnims = animations.run;
                this.GetComponent<UnityEngine.AI.NavMeshAgent>().speed = runningSpeed;
                this.GetComponent<AudioSource>().clip = run;
                this.GetComponent<AudioSource>().Play(); 
            }
            else
            {
                enAnims = animations.walk;
                this.GetComponent<UnityEngine.AI.NavMeshAgent>().speed = walkingSpeed;
                this.GetComponent<AudioSource>().clip = walk;
                this.GetComponent<AudioSource>().Play();
            }
             
            
            
            
        }
       
        
    }

    /// <summary>
    /// Changes only the animation and speed; the destination and audio stay as they were.
    /// </summary>
    public void RunToGroup()
    {
        enAnims = animations.run;
        this.GetComponent<UnityEngine.AI.NavMeshAgent>().speed = runningSpeed;
    }

    /// <summary>
    /// Acts only while searching and not already flashed. It snaps back to chasing the goal with
    /// full chase music and silent hide music, and flashed then blocks the switch to searching in
    /// AI until the flash cycle ends.
    /// </summary>
    public void GetFlashed()
    {
        if(looseFromSight && !flashed)
        {
            flashed=true;
            setRun();
            
            this.GetComponent<UnityEngine.AI.NavMeshAgent>().SetDestination(goal.position);
            patrolling = false;
            volume = 1;
            hideVolume=0;
            looseFromSight = false;
            ChaseMusic.GetComponent<AudioSource>().volume = volume;
        HideMusic.GetComponent<AudioSource>().volume = hideVolume;
        }
        
    }
}
