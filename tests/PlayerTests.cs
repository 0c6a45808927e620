/*
 * Exercises the first-person player with simulated input and timed frames: mouse look, walking
 * with head bob and steps, sprint and stamina, run triggers, crouching under cover, the
 * flashlight, notes and the pause screen. Speeds are measured with Step as distance per frame, so
 * 0.1 in a 0.02 s frame means 5 units a second.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using Xunit;

public class PlayerTests : PlayerScene
{
    [Fact]
    public void MouseLooksWithPitchClampAndWalkingBobsAndPlaysSteps()
    {
        Input.SetAxis("Mouse X", 1);
        Input.SetAxis("Mouse Y", -100);
        Host.Frame();
        Input.ResetInputAxes();
        // Mouse X of 1 turns the body 3 degrees in one frame, while Mouse Y of -100 pitches the
        // head down until it is held at 80.
        Assert.Equal(3, player.transform.eulerAngles.y, 3);
        Assert.Equal(80, player.playerHead.transform.localEulerAngles.x, 3);

        // Thirty frames at 0.1 each cover 3 units; with Bobbing set by the base class, the head
        // leaves its rest height of 1 and the first stone step clip is loaded.
        Level.Press(KeyCode.W, 30);
        Assert.Equal(3, player.transform.position.magnitude, 3);
        Assert.NotEqual(1, player.playerHead.transform.localPosition.y, 3);
        Assert.Same(player.stoneSteps[0], player.GetComponent<AudioSource>().clip);
    }

    [Fact]
    public void SprintIsCutAtZeroStaminaAndReturnsAtStaminaPreLessOne()
    {
        AudioSource breath = GameObject.FindGameObjectWithTag("Breath").GetComponent<AudioSource>();
        Input.SetKey(KeyCode.W, true);
        Input.SetKey(KeyCode.LeftShift, true);
        // With 0.1 s frames, sprinting covers 0.8 a frame (8 units a second) and walking covers
        // 0.5.
        Host.Frame(0.1f);
        Assert.Equal(0.8f, Step(player, 0.1f), 3);
        // About 39 seconds of sprinting still run at full speed with the breath nearly silent;
        // within the next 2 seconds stamina runs out and the speed drops to walking.
        Host.Frames(390, 0.1f);
        Assert.Equal(0.8f, Step(player, 0.1f), 3);
        Assert.True(breath.volume < 0.01f);

        Host.Frames(20, 0.1f);
        Assert.Equal(0.5f, Step(player, 0.1f), 3);
        // Another 5 seconds stay at walking speed while the breath is loud, and sprinting returns
        // within the 2 seconds after that.
        Host.Frames(50, 0.1f);
        Assert.Equal(0.5f, Step(player, 0.1f), 3);
        Assert.True(breath.volume > 0.9f);
        Host.Frames(20, 0.1f);
        Assert.Equal(0.8f, Step(player, 0.1f), 3);
    }

    [Fact]
    public void DisableRunStopsTheSprintAndEnableRunAllowsItAgain()
    {
        Input.SetKey(KeyCode.W, true);
        Input.SetKey(KeyCode.LeftShift, true);
        Host.Frame();
        // A DisableRun trigger holds the speed at walking, 0.1 a frame, even with Shift held; an
        // EnableRun trigger brings back 0.16.
        Enter(player, Level.Add<BoxCollider>("No running", "DisableRun"));
        Host.Frame();
        Assert.Equal(0.1f, Step(player), 3);

        Enter(player, Level.Add<BoxCollider>("Running", "EnableRun"));
        Host.Frame();
        Assert.Equal(0.16f, Step(player), 3);
    }

    [Fact]
    public void CrouchingHalvesTheColliderSlowsAndStaysDownUnderCoverWhereItHides()
    {
        Input.SetKey(KeyCode.LeftControl, true);
        Host.Frame();
        Input.SetKey(KeyCode.W, true);
        // Crouched walking covers 0.06 a frame, 3 units a second, with the capsule halved to 1 and
        // the controller centre lowered by 0.5.
        Assert.Equal(0.06f, Step(player), 3);
        Assert.Equal(1, player.GetComponent<CapsuleCollider>().height);
        Assert.Equal(new Vector3(0, -0.5f, 0), player.GetComponent<CharacterController>().center);
        Assert.True(player.playerHead.GetComponent<AudioSource>().isPlaying);

        // The box 2.5 above the player blocks standing up: releasing Ctrl restores walking speed,
        // but the short collider stays and the player counts as hiding until the box is destroyed.
        GameObject ceiling = Level.Add<BoxCollider>("Low ceiling", position: player.transform.position + new Vector3(0, 2.5f, 0)).gameObject;
        Input.SetKey(KeyCode.LeftControl, false);
        Host.Frame();
        Assert.Equal(0.1f, Step(player), 3);
        Assert.Equal(1, player.GetComponent<CapsuleCollider>().height);
        Assert.True(player.hiding);

        Object.Destroy(ceiling);
        Host.Frame();
        Assert.Equal(2, player.GetComponent<CharacterController>().height);
        Assert.False(player.hiding);
    }

    [Fact]
    public void RightMouseTogglesThePickedUpFlashlightAndTheTriggersSwitchIt()
    {
        LyingFlashlight lying = InFront<LyingFlashlight>("Light");
        lying.gameObject.AddComponent<MeshRenderer>();
        lying.removeCollider = Level.Thing("Flashlight hint");
        Level.Press(KeyCode.E);
        Assert.Equal("You picked up a flashlight", Written);
        // Picking up the flashlight hides its renderer and collider and destroys the hint object.
        Assert.False(lying.GetComponent<MeshRenderer>().enabled || lying.GetComponent<BoxCollider>().enabled);
        Assert.True(lying.removeCollider == null);

        Light light = player.light.GetComponent<Light>();
        Level.Press(KeyCode.Mouse1);
        Assert.True(light.enabled && player.lightState);
        // FlickLight turns both the light and its state off. After DisableLight, right mouse no
        // longer lights it and the flashlight counts as not picked up, until EnableLight restores
        // all three.
        Enter(player, Level.Add<BoxCollider>("Flicker", "FlickLight"));
        Assert.False(light.enabled || player.lightState);
        Enter(player, Level.Add<BoxCollider>("Dark", "DisableLight"));
        Level.Press(KeyCode.Mouse1);
        Assert.False(light.enabled || player.lightPickedUp);
        Enter(player, Level.Add<BoxCollider>("Light again", "EnableLight"));
        Assert.True(light.enabled && player.lightPickedUp && player.lightState);
    }

    [Fact]
    public void ReadingANoteShowsItsTextAndHintAndSpacePutsItAway()
    {
        Level.Press(KeyCode.E);
        Note note = InFront<Note>("Note");
        note.gameObject.AddComponent<AudioSource>();
        note.pickUpSounds = Level.Clips;
        note.noteIndex = 1;
        note.OptionalHint = "Space puts it away.";
        TextMesh story = GameObject.FindGameObjectWithTag("ST").GetComponent<TextMesh>();
        ScreenOverlay overlay = player.playerHead.GetComponent<ScreenOverlay>();
        Host.Frame();
        Input.SetAxis("Mouse Y", 100);
        Host.Frame();
        // The axes are reset after one frame of looking, so the head does not keep turning while E
        // is pressed.
        Input.ResetInputAxes();
        Level.Press(KeyCode.E);
        Assert.StartsWith("What is happening to me?", story.text);
        Assert.Equal("Space puts it away.", Written);
        Assert.True(overlay.enabled);

        Level.Press(KeyCode.Space);
        Assert.Equal("", story.text);
        Assert.False(overlay.enabled);
    }

    [Fact]
    public void EscapePausesLookAndMovementAndTheExitButtonLoadsTheMenu()
    {
        Level.Press(KeyCode.Escape);
        Assert.True(exit.activeInHierarchy && Cursor.visible);
        Assert.Equal(CursorLockMode.None, Cursor.lockState);
        // Pausing shows the exit button and a free cursor and sets the head overlay to 0.8; five
        // frames of mouse and W input then neither move nor turn the player.
        Assert.Equal(0.8f, player.playerHead.GetComponent<ScreenOverlay>().intensity);
        Input.SetAxis("Mouse X", 1);
        Input.SetKey(KeyCode.W, true);
        Host.Frames(5);
        Assert.Equal(Vector3.zero, player.transform.position);
        Assert.Equal(0, player.transform.eulerAngles.y);

        exit.SendMessage("OnMouseDown");
        Assert.Equal("Menu", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
        Input.ResetInputAxes();
        // After the exit button loads Menu, Escape still closes the pause screen, hides the cursor
        // and lets walking resume at 0.1 a frame.
        Level.Press(KeyCode.Escape);
        Assert.False(exit.activeInHierarchy || Cursor.visible);
        Input.SetKey(KeyCode.W, true);
        Assert.Equal(0.1f, Step(player), 3);
    }
}
