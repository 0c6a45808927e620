/*
 * Top-level statements run one scripted session. Menu clicks are sent as OnMouseDown messages.
 * PlayUntilLoad waits for the active scene's handle to change, then clears the scene and rebuilds
 * the level. Key presses, mouse turns and forced trigger touches then play it. Show prints a
 * snapshot after each step, and the second PlayUntilLoad covers the restart after the player is
 * caught.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.ImageEffects;

// Plays the main menu and one small level as a player would, doing the host's part: it builds each
// scene when it is loaded, gives the input, and sends the touches that the engine's physics would.
// The scripts' log goes to standard error, what the player sees to standard output.
TextWriter screen = Console.Out;
// The real standard output is kept in screen before the redirect; capturing it afterwards would
// send Show's lines to standard error as well.
Console.SetOut(Console.Error);
// The Volume pref is set before the menu is built, so the menu starts from a known volume.
PlayerPrefs.SetFloat("Volume", 1);
var menu = Level.MainMenu();
Host.Frame();
Show("main menu");
menu.newGame.SendMessage("OnMouseDown");
// One frame between clicks lets the New game button bring up the confirmation before Yes is sent.
Host.Frame();
Show("clicked New game");
menu.yes.SendMessage("OnMouseDown");
PlayerController player = PlayUntilLoad("clicked Yes");

Press(KeyCode.E, "looked at the key and pressed E", 60);
Press(KeyCode.E, "pressed E at the door", 30);
Turn(90);
Press(KeyCode.E, "turned to the note and pressed E", 40);
Press(KeyCode.Space, "pressed Space", 5);
Press(KeyCode.Escape, "pressed Escape", 5);
Press(KeyCode.Escape, "pressed Escape again", 5);
Turn(180);
Press(KeyCode.E, "turned to the closet and pressed E", 100);
// E is held down for five frames here instead of being tapped.
Input.SetKey(KeyCode.E, true);
Play("held E", 5);
Input.SetKey(KeyCode.E, false);
// The Checkpoint-tagged object is the closet's outside point. Its collider is disabled, but it is
// still handed to the player as a touch.
player.SendMessage("OnTriggerEnter", GameObject.FindGameObjectWithTag("Checkpoint").GetComponent<Collider>());
Enemy enemy = GameObject.FindGameObjectWithTag("Enemy").GetComponent<Enemy>();
// At most 2000 frames, which is 40 seconds of game time at 0.02 s per frame, waiting for the enemy
// to come within one unit; the loop also stops early once it does.
for (int frame = 0; frame < 2000 && Vector3.Distance(enemy.transform.position, player.transform.position) > 1; frame++)
{
    Host.Frame();
}
// The touch is sent whether or not the distance was reached.
player.SendMessage("OnTriggerEnter", enemy.GetComponent<Collider>());
Play("the enemy touched the player", 5);
player = PlayUntilLoad("caught");
Show("the level restarted");

// Runs frames until a scene loads, then builds the level in its place, as the scene would be.
PlayerController PlayUntilLoad(string what)
{
    // A changed scene handle marks the load. If none comes within 2000 frames, the level is
    // rebuilt anyway.
    int handle = SceneManager.GetActiveScene().handle;
    for (int frame = 0; frame < 2000 && SceneManager.GetActiveScene().handle == handle; frame++)
    {
        Host.Frame();
    }
    Show(what);
    Host.Unload();
    PlayerController level = Level.Player(Vector3.zero);
    DoorHandler door = Level.KeyDoor(new Vector3(0, 1, 2), new Vector3(0, 1, 4));
    Note note = Level.Add<Note>("Note", "Note", new Vector3(3, 1, 0));
    note.gameObject.AddComponent<BoxCollider>();
    note.gameObject.AddComponent<AudioSource>();
    note.noteIndex = 5;
    note.OptionalHint = "Press Space to put the note away.";
    note.pickUpSounds = Level.Clips;
    Closet closet = Level.Add<Closet>("Closet", "Closet", new Vector3(-3, 1, 0));
    closet.gameObject.AddComponent<BoxCollider>().size = new Vector3(1, 3, 1);
    closet.insidePoint = Level.Thing("Inside the closet", position: new Vector3(-3, 0, 0)).transform;
    closet.outsidePoint = Level.Thing("Out of the closet", "Checkpoint", new Vector3(-1.5f, 0, 0)).transform;
    closet.outsidePoint.gameObject.AddComponent<BoxCollider>().enabled = false;
    // The enemy starts 20 units ahead of the player, and its three patrol points lie across z = 6.
    Level.Enemy(new Vector3(0, 0, 20), door.gameObject, new Vector3(-3, 0, 6), new Vector3(3, 0, 6), new Vector3(0, 0, 6));
    // One frame runs Start on every new script before the player is returned.
    Host.Frame();
    return level;
}

void Turn(float degrees)
{
    Input.SetAxis("Mouse X", 1);
    // Mouse X is held at 1 for degrees / 3 frames, truncated: 90 gives 30 frames and 180 gives 60.
    Host.Frames((int)(degrees / 3));
    Input.SetAxis("Mouse X", 0);
    Host.Frame();
}

void Press(KeyCode key, string what, int frames)
{
    // Level.Press takes two frames, key down then up, before the extra frames run.
    Level.Press(key);
    Play(what, frames);
}

void Play(string what, int frames)
{
    Host.Frames(frames);
    Show(what);
}

void Show(string what)
{
    screen.WriteLine($"== {what} (scene \"{SceneManager.GetActiveScene().name}\")");
    ScreenOverlay overlay = GameObject.FindGameObjectWithTag("MainCamera").GetComponent<ScreenOverlay>();
    // A disabled overlay prints as 0.00.
    screen.WriteLine($"   overlay {(overlay.enabled ? overlay.intensity : 0):F2}");
    GameObject info = GameObject.FindGameObjectWithTag("IT"), story = GameObject.FindGameObjectWithTag("ST");
    if (info != null)
    {
        screen.WriteLine($"   info text: \"{info.GetComponent<TextMesh>().text}\"");
    }
    // Only a non-empty story text is printed, cut to its first line.
    if (story != null && story.GetComponent<TextMesh>().text != "")
    {
        screen.WriteLine($"   story text: \"{story.GetComponent<TextMesh>().text.Split('\n')[0]}...\"");
    }
    GameObject player = GameObject.FindGameObjectWithTag("Player"), enemy = GameObject.FindGameObjectWithTag("Enemy");
    if (player != null)
    {
        // The enemy is read whenever a player exists; PlayUntilLoad always builds both.
        screen.WriteLine($"   player at {player.transform.position}, hiding {player.GetComponent<PlayerController>().hiding}; enemy at {enemy.transform.position}");
        screen.WriteLine($"   door open {GameObject.FindGameObjectWithTag("Door").GetComponent<DoorHandler>().open}");
    }
}
