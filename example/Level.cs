/*
 * Builds scene objects for the example and the tests. Thing and Add make tagged objects under an
 * optional parent. Player, Enemy, Door, KeyDoor and MainMenu assemble whole setups by adding
 * components and setting their public fields as an inspector would. Press drives keys through
 * Input and Host frames. Enemy looks up the Player tag, so Player must run first. Scripts only
 * start on the next Host.Frame, so every field set here is in place before their Start runs.
 */
using UnityEngine;
using UnityEngine.AI;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// Builds the pieces of a level the way a scene would: objects, components, tags and the values
/// set in the inspector. The example and the tests share it.
/// </summary>
public static class Level
{
    public static GameObject Thing(string name, string tag = "Untagged", Vector3 position = default, Transform parent = null)
    {
        // The parent is set before localPosition, so the position given is taken relative to the
        // parent. Setting the parent afterwards would keep the world position instead.
        GameObject thing = new GameObject(name) { tag = tag };
        thing.transform.parent = parent;
        thing.transform.localPosition = position;
        return thing;
    }

    /// <summary>
    /// Makes a fresh object for the component and returns the component itself; callers reach the
    /// object through its gameObject.
    /// </summary>
    public static T Add<T>(string name, string tag = "Untagged", Vector3 position = default, Transform parent = null) where T : Component =>
        Thing(name, tag, position, parent).AddComponent<T>();

    /// <summary>
    /// Mono clip at 1000 samples per second, so the sample count equals milliseconds: Clip(0.5f)
    /// gives 500 samples, and Clip(60) gives 60000.
    /// </summary>
    public static AudioClip Clip(float seconds) => AudioClip.Create("clip", (int)(seconds * 1000), 1, 1000, false);

    /// <summary>
    /// Each read builds a new array with its own clip, so no two fields share one.
    /// </summary>
    public static AudioClip[] Clips => new[] { Clip(0.5f) };

    /// <summary>Holds a key down for some frames, then lets it go for one.</summary>
    public static void Press(KeyCode key, int frames = 1)
    {
        Input.SetKey(key, true);
        Host.Frames(frames);
        Input.SetKey(key, false);
        // The frame after release lets scripts see the key go up before the caller moves on; with
        // the default of one frame, the key is down for one frame and up for the next.
        Host.Frame();
    }

    /// <summary>The player with its head, flashlight and the screen texts, breath and kill pivot it finds.</summary>
    public static PlayerController Player(Vector3 position)
    {
        // These stand alone at the top level rather than under the player, so each is reached only
        // through its tag.
        InfoTextHandler info = Add<InfoTextHandler>("Info text", "IT");
        // The info object carries both a TextMesh and the InfoTextHandler, because the door, axe
        // and barrier scripts read both from the object tagged IT.
        info.gameObject.AddComponent<TextMesh>();
        info.MapName = "Level";
        Add<TextMesh>("Story text", "ST");
        GameMenu exit = Add<GameMenu>("Exit to menu", "GUI.Exit");
        exit.SceneName = "Menu";
        exit.quitToMenu = true;
        Add<AudioSource>("Breath", "Breath");
        Add<AudioSource>("Kill pivot", "KillPivot", new Vector3(0, 1, 0));

        GameObject player = Thing("Player", "Player", position);
        player.AddComponent<CharacterController>();
        player.AddComponent<CapsuleCollider>();
        player.AddComponent<Rigidbody>();
        player.AddComponent<AudioSource>();
        // The head carries the MainCamera tag and the ScreenOverlay that Program's Show reads from
        // that tag.
        GameObject head = Thing("Head", "MainCamera", new Vector3(0, 1, 0), player.transform);
        head.AddComponent<ScreenOverlay>();
        head.AddComponent<AudioSource>();
        // Local to the head, so with the player at the origin the light sits at world (0, -0.43,
        // 0.5). It starts switched off.
        Light light = Add<Light>("Flashlight", position: new Vector3(0, -1.43f, 0.5f), parent: head.transform);
        light.enabled = false;
        light.gameObject.AddComponent<AudioSource>();

        PlayerController controller = player.AddComponent<PlayerController>();
        controller.sensitity = 3;
        controller.smoothing = 60;
        controller.playerHead = head;
        controller.forwardSpeed = 5;
        controller.strafeSpeed = 4;
        controller.backwardsSpeed = 3;
        controller.sprintAdd = 3;
        controller.minClamp = -80;
        controller.maxClamp = 80;
        controller.headHeight = 1;
        controller.bobFactor = 0.05f;
        controller.walkFactor = 0.1f;
        controller.light = light.gameObject;
        controller.lightRay = Thing("Light ray");
        // The light range is a trigger tester under the head, so it follows where the player
        // looks.
        controller.lightRange = Add<CollisionTester>("Light range", parent: head.transform).gameObject;
        controller.stoneSteps = Clips;
        controller.crouchSounds = Clips;
        controller.killSound = Clip(1);
        controller.restartScene = "Level";
        // Blood hangs under the head and starts inactive.
        controller.blood = Thing("Blood", parent: head.transform);
        controller.blood.SetActive(false);
        return controller;
    }

    /// <summary>An enemy that waits for its door, with its music, patrol points, scanner and viewing range.</summary>
    public static Enemy Enemy(Vector3 position, GameObject door, params Vector3[] patrol)
    {
        // Two top-level sources, tagged by their own names, each looping a 60-second clip.
        foreach (string music in new[] { "ChaseMusic", "HideMusic" })
        {
            AudioSource source = Add<AudioSource>(music, music);
            source.clip = Clip(60);
            source.loop = true;
        }
        GameObject body = Thing("Enemy", "Enemy", position);
        body.AddComponent<MeshFilter>();
        body.AddComponent<AudioSource>();
        body.AddComponent<NavMeshAgent>();
        body.AddComponent<CapsuleCollider>();
        Enemy enemy = body.AddComponent<Enemy>();
        enemy.idleAnim = new[] { new Mesh(), new Mesh() };
        enemy.walkAnim = new[] { new Mesh(), new Mesh() };
        enemy.runAnim = new[] { new Mesh(), new Mesh() };
        enemy.killAnim = new[] { new Mesh() };
        enemy.frameDelay = 0.1f;
        // Throws if no active object is tagged Player, because FindGameObjectWithTag then gives
        // null.
        enemy.goal = GameObject.FindGameObjectWithTag("Player").transform;
        // With waitForDoor set, the enemy is tied to the given door object; Program passes the key
        // door here.
        enemy.waitForDoor = true;
        enemy.Door = door;
        enemy.trigger = Add<TeleportVolume>("Enemy trigger").gameObject;
        enemy.useAI = true;
        // One top-level patrol point per given position, in the given order; with no positions the
        // array is empty.
        enemy.patrolPositions = System.Array.ConvertAll(patrol, p => Thing("Patrol point", position: p).transform);
        enemy.walkingSpeed = 1;
        enemy.runningSpeed = 2;
        enemy.run = Clip(1);
        enemy.walk = Clip(1);
        enemy.talking = Clips;
        enemy.scanningObject = Thing("Scanner");
        // The viewing range is a trigger tester parented to the body, so it moves with the enemy.
        enemy.viewingRange = Add<CollisionTester>("Viewing range", parent: body.transform).gameObject;
        return enemy;
    }

    public static DoorHandler Door(Vector3 position)
    {
        DoorHandler door = Add<DoorHandler>("Door", "Door", position);
        // A 1 by 2 by 0.2 collider, plus a one-second clip that internalOpen plays when the door
        // swings.
        door.gameObject.AddComponent<BoxCollider>().size = new Vector3(1, 2, 0.2f);
        door.gameObject.AddComponent<AudioSource>().clip = Clip(1);
        return door;
    }

    /// <summary>A key and the door that needs it.</summary>
    public static DoorHandler KeyDoor(Vector3 keyPosition, Vector3 doorPosition)
    {
        KeyHandler key = Add<KeyHandler>("Key", "Key", keyPosition);
        key.gameObject.AddComponent<MeshRenderer>();
        key.gameObject.AddComponent<MeshCollider>();
        key.gameObject.AddComponent<AudioSource>().clip = Clip(1);
        DoorHandler door = Door(doorPosition);
        // reqKeyState makes attemtOpen report the door as locked until DoorHandler.Update copies
        // key.unlocked into unlocked.
        door.reqKeyState = true;
        door.key = key;
        return door;
    }

    /// <summary>The main menu: its camera, buttons and groups, the options with volume and gamma.</summary>
    public static (Menu newGame, Menu yes, Menu no, Menu continueGame, Menu options, Menu exit, VolumeMenu volume, GammaMenu gamma) MainMenu()
    {
        // The menu camera's overlay starts at intensity 0.
        Add<ScreenOverlay>("Menu camera", "MainCamera").intensity = 0;
        AudioSource sound = Add<AudioSource>("GUI sound");
        GameObject menuGroup = Thing("Menu group"), confirmation = Thing("Confirmation group"), options = Thing("Options group");
        // Only the menu group starts active; confirmation and options are shown by the buttons.
        confirmation.SetActive(false);
        options.SetActive(false);
        // The buttons stand beside the groups they hide, so that their fades go on once a group is hidden.
        Menu Button(string name)
        {
            Menu button = Add<Menu>(name);
            button.MenuGroup = menuGroup;
            button.confirmationGroup = confirmation;
            button.optionsGroup = options;
            button.GUISound = sound;
            return button;
        }
        // Every button shares the same three groups and sound; the flags set below pick what each
        // one does.
        Menu newGame = Button("New game"), yes = Button("Yes"), no = Button("No");
        Menu continueGame = Button("Continue"), optionsButton = Button("Options"), exit = Button("Exit");
        newGame.newGameConfirmation = true;
        yes.newGame = true;
        yes.SceneName = "Level";
        no.CancelNewGame = true;
        continueGame.continueGame = true;
        optionsButton.Options = true;
        exit.exit = true;
        // Volume and gamma sit under the options group, so they are inactive in the hierarchy and
        // do not start or update until that group is shown.
        VolumeMenu volume = Add<VolumeMenu>("Volume up", parent: options.transform);
        volume.value = 0.1f;
        volume.Display = volume.gameObject.AddComponent<TextMesh>();
        volume.GUISound = sound;
        GammaMenu gamma = Add<GammaMenu>("Gamma up", parent: options.transform);
        gamma.value = 0.1f;
        gamma.Display = gamma.gameObject.AddComponent<TextMesh>();
        gamma.GUISound = sound;
        gamma.gammaHandler = Add<GammaHandler>("Gamma", parent: options.transform);
        // Returned in the order of the tuple's names; the options button is returned as options.
        return (newGame, yes, no, continueGame, optionsButton, exit, volume, gamma);
    }
}
