using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in keeps one scene and one input state, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from an empty scene, no saved settings and no keys held.</summary>
public abstract class SceneTest
{
    protected SceneTest()
    {
        Host.Unload();
        PlayerPrefs.DeleteAll();
        Input.ResetInputAxes();
        Random.InitState(1);
        SceneManager.LoadScene("");
    }

    protected static string Scene => SceneManager.GetActiveScene().name;

    /// <summary>What the info text was last asked to write.</summary>
    protected static string Written => string.Concat(GameObject.FindGameObjectWithTag("IT").GetComponent<InfoTextHandler>().splitString);

    /// <summary>The engine's message that other's collider entered receiver's trigger.</summary>
    protected static void Enter(Component receiver, Component other, string message = "OnTriggerEnter") =>
        receiver.SendMessage(message, other.GetComponent<Collider>());

    /// <summary>How far the player moves in one frame.</summary>
    protected static float Step(PlayerController player, float deltaTime = 0.02f)
    {
        Vector3 before = player.transform.position;
        Host.Frame(deltaTime);
        return Vector3.Distance(before, player.transform.position);
    }
}

/// <summary>
/// A player at the origin, facing +z, with head bob on, and on asking an enemy 10 ahead that waits
/// for its door, patrolling two points 7 ahead; all started.
/// </summary>
public abstract class PlayerScene : SceneTest
{
    protected readonly PlayerController player;
    protected readonly GameObject exit;
    protected readonly DoorHandler door;
    protected readonly Enemy enemy;

    protected PlayerScene(bool withEnemy = false)
    {
        PlayerPrefs.SetInt("Bobbing", 1);
        player = Level.Player(Vector3.zero);
        exit = GameObject.FindGameObjectWithTag("GUI.Exit");
        if (withEnemy)
        {
            door = Level.Door(new Vector3(5, 1, 5));
            door.openState = true;
            enemy = Level.Enemy(new Vector3(0, 0, 10), door.gameObject, new Vector3(0, 0, 7), new Vector3(2, 0, 7));
        }
        Host.Frame();
    }

    /// <summary>An object in front of the player's eyes, that a press of E reaches.</summary>
    protected static T InFront<T>(string tag) where T : Component
    {
        T thing = Level.Add<T>(tag, tag, new Vector3(0, 1, 2));
        thing.gameObject.AddComponent<BoxCollider>();
        return thing;
    }
}
