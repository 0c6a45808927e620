using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityStandardAssets.ImageEffects;
using Xunit;

public class ItemTests : PlayerScene
{
    [Fact]
    public void AKeyDoorIsLockedUntilItsKeyIsPickedUpThenOpens()
    {
        // The first position is the key's and the second the door's. The door at (0, 1, 2) is what
        // E reaches, as the other tests that place a used object there show, and the key at (5, 0,
        // 0) lies out of reach.
        DoorHandler door = Level.KeyDoor(new Vector3(5, 0, 0), new Vector3(0, 1, 2));
        Level.Press(KeyCode.E);
        Assert.Equal("The door is locked.", Written);
        Assert.False(door.open || door.unlocked);

        door.key.pickUp();
        // A frame passes after pickUp so that the door sees the key taken before E is pressed
        // again.
        Host.Frame();
        Level.Press(KeyCode.E);
        Assert.True(door.open && door.GetComponent<AudioSource>().isPlaying);
        Assert.Equal(90, door.transform.localEulerAngles.y, 3);
    }

    [Theory]
    [InlineData("openState", null)]
    [InlineData("brokenState", "The door is broken, it won't open.")]
    [InlineData("mechanismMachineState", "The door is opened by a mechanism somewhere else.")]
    public void OnlyAnOpenStateDoorOpensByHandTheOthersSayWhy(string state, string message)
    {
        DoorHandler door = Level.Door(new Vector3(0, 1, 2));
        // Reflection sets the named bool field, so one body covers all three states.
        typeof(DoorHandler).GetField(state).SetValue(door, true);
        Level.Press(KeyCode.E);
        Assert.Equal(message == null, door.open);
        // Only openState opens. An opened door adds no message of its own, so Written is expected
        // to still read "Level".
        Assert.Equal(message ?? "Level", Written);
    }

    [Theory]
    [InlineData(false, 30)]
    [InlineData(true, 120)]
    public void LockDoorTriggerBreaksAnOpenedDoorAndShutsItOrSwingsItOpenToUnlock(bool unlockDoor, float angle)
    {
        DoorHandler door = Level.Door(new Vector3(0, 1, 2));
        door.openState = true;
        // The door is opened first, because the trigger acts on an opened door.
        Level.Press(KeyCode.E);
        LockDoorTrigger trigger = Level.Add<LockDoorTrigger>("Lock");
        trigger.transform.eulerAngles = new Vector3(0, 30, 0);
        trigger.door = door.gameObject;
        trigger.unlockDoor = unlockDoor;
        Enter(trigger, player);
        Assert.True(door.brokenState && !door.openState);
        // The trigger faces yaw 30. Without unlocking, the door shuts to 30. With unlocking it
        // swings a further 90, to 30 + 90 = 120.
        Assert.Equal(angle, door.transform.localEulerAngles.y, 3);
        Level.Press(KeyCode.E);
        Assert.Equal("The door is broken, it won't open.", Written);
    }

    [Fact]
    public void PressingEOnAKeyPicksItUp()
    {
        // This time the key, the first position, sits at (0, 1, 2) within reach of E, and its door
        // at (0, 1, 5).
        KeyHandler key = Level.KeyDoor(new Vector3(0, 1, 2), new Vector3(0, 1, 5)).key;
        Level.Press(KeyCode.E);
        Assert.True(key.unlocked && key.GetComponent<AudioSource>().isPlaying);
        // Both the renderer and the mesh collider go off, so the taken key is neither shown nor
        // hit again.
        Assert.False(key.GetComponent<MeshRenderer>().enabled || key.GetComponent<MeshCollider>().enabled);
        Assert.Equal("You picked up a key!", Written);
    }

    /// <summary>
    /// Uses the tag as both name and tag. The box collider gives rays something to hit, and
    /// activeLook is the mesh swapped in when the lever is used.
    /// </summary>
    static LeverHandler Lever(Vector3 position = default, string tag = "Lever")
    {
        LeverHandler lever = Level.Add<LeverHandler>(tag, tag, position);
        lever.gameObject.AddComponent<BoxCollider>();
        lever.gameObject.AddComponent<MeshFilter>();
        lever.activeLook = new Mesh();
        return lever;
    }

    [Fact]
    public void PressingEOnALeverUsesItOnceAndEnablesItsObject()
    {
        LeverHandler lever = Lever(new Vector3(0, 1, 2));
        lever.enableObject = Level.Thing("Lamp");
        // The lamp starts inactive, so activeSelf afterwards proves the lever turned it on.
        lever.enableObject.SetActive(false);
        Level.Press(KeyCode.E);
        Assert.True(lever.activated && lever.enableObject.activeSelf);
        Assert.Same(lever.activeLook, lever.GetComponent<MeshFilter>().mesh);
        Assert.Equal("You used the lever!", Written);
    }

    [Fact]
    public void EachPumpGroupRaisesTheWaterAndSwapsItsButtonAndTheFourButtonsOpenTheVault()
    {
        SewerPuzzle puzzle = Level.Add<SewerPuzzle>("Pump station");
        puzzle.WaterObject = Level.Thing("Water");
        puzzle.vaultDoor = Level.Door(new Vector3(0, 0, 30));
        // Fills pumpA1 to pumpD3 and each group's two buttons by field name. Each active button is
        // a lever tagged Button that starts inactive, with a plain object standing in its inactive
        // place.
        foreach (char pump in "ABCD")
        {
            for (int i = 1; i <= 3; i++)
            {
                typeof(SewerPuzzle).GetField("pump" + pump + i).SetValue(puzzle, Lever());
            }
            typeof(SewerPuzzle).GetField("button" + pump + "Inactive").SetValue(puzzle, Level.Thing("Inactive button"));
            LeverHandler button = Lever(tag: "Button");
            button.gameObject.SetActive(false);
            typeof(SewerPuzzle).GetField("button" + pump + "Active").SetValue(puzzle, button.gameObject);
        }
        // A frame runs before any pump is used, so the puzzle has started.
        Host.Frame();
        puzzle.pumpA1.use();
        puzzle.pumpA2.use();
        puzzle.pumpA3.use();
        Host.Frame();
        // One full group raises the water to 2. After all four groups it reaches 8, which is 4 ×
        // 2.
        Assert.Equal(2, puzzle.WaterObject.transform.position.y);
        Assert.True(puzzle.buttonAActive.activeSelf && !puzzle.buttonAInactive.activeSelf);
        Assert.Equal("Pump A is ready for draining!", Written);

        foreach (LeverHandler lever in new[] { puzzle.pumpB1, puzzle.pumpB2, puzzle.pumpB3, puzzle.pumpC1, puzzle.pumpC2, puzzle.pumpC3, puzzle.pumpD1, puzzle.pumpD2, puzzle.pumpD3 })
        {
            lever.use();
        }
        Host.Frames(2);
        Assert.Equal(8, puzzle.WaterObject.transform.position.y);
        foreach (GameObject button in new[] { puzzle.buttonAActive, puzzle.buttonBActive, puzzle.buttonCActive, puzzle.buttonDActive })
        {
            // The vault stays shut until the fourth button has been used, with a frame after each
            // use.
            Assert.False(puzzle.vaultDoor.open);
            button.GetComponent<LeverHandler>().use();
            Host.Frame();
        }
        Assert.True(puzzle.vaultDoor.open);
        Assert.Equal("The Canals are being drained now!", Written);
    }

    [Fact]
    public void TheBarrierBreaksOnlyOnceTheAxeIsPickedUp()
    {
        // The axe lies behind the player, at z = -2, while the barrier is in front.
        Axe axe = Level.Add<Axe>("Axe", "Axe", new Vector3(0, 1, -2));
        axe.gameObject.AddComponent<MeshRenderer>();
        axe.gameObject.AddComponent<BoxCollider>();
        Barrier barrier = InFront<Barrier>("Barrier");
        barrier.axe = axe;
        Level.Press(KeyCode.E);
        Assert.Equal("You need something to break this.", Written);

        // Turning 180 degrees faces the axe; the later turn faces the barrier again.
        player.transform.Rotate(0, 180, 0);
        Level.Press(KeyCode.E);
        Assert.True(axe.pickedUp);
        Assert.False(axe.GetComponent<MeshRenderer>().enabled || axe.GetComponent<BoxCollider>().enabled);
        Assert.Equal("You picked up an axe!", Written);

        player.transform.Rotate(0, 180, 0);
        Level.Press(KeyCode.E);
        Assert.True(barrier == null);
        Assert.Equal("You broke the barrier!", Written);
    }

    [Fact]
    public void HidingInAClosetAndComingOutOnceItsDoorsHaveMoved()
    {
        Closet closet = InFront<Closet>("Closet");
        closet.insidePoint = Level.Thing("Inside", position: new Vector3(0, 0, 2)).transform;
        closet.outsidePoint = Level.Thing("Outside", position: new Vector3(0, 0, 1)).transform;
        // Going in and coming out, Press is given different second arguments, 10 and 50. The
        // longer run lets the closet doors move, as the test's name requires, before the player
        // comes out.
        Level.Press(KeyCode.E, 10);
        Assert.Equal(closet.insidePoint.position, player.transform.position);
        Assert.True(player.hiding && closet.hiding);

        Level.Press(KeyCode.E, 50);
        Assert.Equal(closet.outsidePoint.position, player.transform.position);
        Assert.False(player.hiding || closet.hiding);
    }

    [Fact]
    public void ThePhoneCallPlaysThenTheMeshComesBackAndTheNextSceneLoads()
    {
        Phone phone = InFront<Phone>("Phone");
        MeshFilter filter = phone.gameObject.AddComponent<MeshFilter>();
        // The hung-up mesh is kept to check that it returns after the call.
        Mesh hungUp = filter.mesh = new Mesh();
        phone.gameObject.AddComponent<AudioSource>();
        phone.pickedUpPhone = new Mesh();
        phone.phoneCall = Level.Clip(1);
        phone.loadSceneAfterCall = true;
        phone.sceneName = "After the call";
        Level.Press(KeyCode.E);
        Assert.Same(phone.pickedUpPhone, filter.mesh);
        // The next scene does not load while the call is still playing; fifty frames later the
        // call is over and it has loaded.
        Assert.NotEqual("After the call", SceneManager.GetActiveScene().name);

        Host.Frames(50);
        Assert.Same(hungUp, filter.mesh);
        Assert.Equal("After the call", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void TheEnemysTouchFreezesThePlayerShowsBloodFadesOutAndReloads()
    {
        // After 240 frames the screen overlay has been turned off, so its later intensity comes
        // from the death fade.
        Host.Frames(240);
        Assert.False(player.playerHead.GetComponent<ScreenOverlay>().enabled);
        player.killToProceed = true;
        player.restartScene = "Restart";
        // A saved X of 5 checks that death clears the checkpoint: it reads 0 after the reload.
        PlayerPrefs.SetFloat("SavePositionX", 5);
        Enemy enemy = Level.Enemy(new Vector3(0, 0, 1), Level.Door(new Vector3(0, 0, 9)).gameObject);
        Host.Frame();
        Enter(player, enemy);
        // W is held, yet the player stays at the origin, which shows the touch froze him.
        Input.SetKey(KeyCode.W, true);
        Host.Frames(100);
        Assert.True(enemy.GetComponent<NavMeshAgent>().isStopped && player.blood.activeSelf);
        Assert.Same(player.killSound, player.playerHead.GetComponent<AudioSource>().clip);
        Assert.Equal(Vector3.zero, player.transform.position);
        // Partway through the fade the intensity lies between 0.5 and 0.99, and the restart scene
        // has not loaded yet.
        Assert.InRange(player.playerHead.GetComponent<ScreenOverlay>().intensity, 0.5f, 0.99f);
        Assert.NotEqual("Restart", SceneManager.GetActiveScene().name);

        Host.Frames(200);
        Assert.Equal("Restart", SceneManager.GetActiveScene().name);
        Assert.Equal(0, PlayerPrefs.GetFloat("SavePositionX"));
    }

    [Fact]
    public void ACheckpointSavesThePositionWhereTheNextStartPutsThePlayer()
    {
        player.transform.position = new Vector3(4, 0, 4);
        Enter(player, Level.Add<BoxCollider>("Checkpoint", "Checkpoint"));
        // The scene is unloaded and a new player is built at (1, 0, 1). His start moves him to the
        // saved (4, 0, 4) and stores "Level" as the map name.
        Host.Unload();
        PlayerController next = Level.Player(new Vector3(1, 0, 1));
        Host.Frame();
        Assert.Equal(new Vector3(4, 0, 4), next.transform.position);
        Assert.Equal("Level", PlayerPrefs.GetString("MapName"));
    }

    [Fact]
    public void ASavedZeroPositionIsNoCheckpointAndSpecialRestartSavesTheSpecialScene()
    {
        // The checkpoint saves the player's position of zero. The next start treats a zero
        // position as no checkpoint, so the new player stays at (1, 0, 1).
        Enter(player, Level.Add<BoxCollider>("Checkpoint", "Checkpoint"));
        Host.Unload();
        PlayerController next = Level.Player(new Vector3(1, 0, 1));
        // With specialRestart set, the map name saved is specialScene rather than the scene's own
        // name.
        next.specialRestart = true;
        next.specialScene = "Special";
        Host.Frame();
        Assert.Equal(new Vector3(1, 0, 1), next.transform.position);
        Assert.Equal("Special", PlayerPrefs.GetString("MapName"));
    }
}
