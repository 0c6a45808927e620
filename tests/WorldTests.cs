/*
 * Checks level triggers and effects one at a time in the player scene: scene loads with fades,
 * timed and skippable intros, typed info text, hints and notes, fog, rising water, a scrolling
 * water texture, rain sound, a lamp that burns out, a jumpscare, teleporting, the menu camera,
 * notes read from resources and random clip choice. Most tests add a component, set its fields,
 * enter its trigger with the player and run frames, since the effects play out over time. A
 * default frame is 0.02 s, so 50 frames make one second.
 */
using System;
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using Xunit;

public class WorldTests : PlayerScene
{
    /// <summary>
    /// The info text's mesh, which shows what is typed so far; Written reads the full string the
    /// handler was given.
    /// </summary>
    TextMesh Info => GameObject.FindGameObjectWithTag("IT").GetComponent<TextMesh>();

    ScreenOverlay Overlay => player.playerHead.GetComponent<ScreenOverlay>();

    /// <summary>Ends the opening fade, so that a fade starts from a clear screen.</summary>
    void ClearScreen()
    {
        Overlay.intensity = 0;
        Host.Frame();
    }

    [Fact]
    public void ASceneTriggerFadesOutThenLoadsResettingCheckpointsAndDeleting()
    {
        // Ten frames into the fade, the overlay is above 0.5 and the old scene remains; forty more
        // frames load Cellar, clear the saved position and destroy the object marked for deletion.
        ClearScreen();
        SceneTrigger trigger = Level.Add<SceneTrigger>("To the cellar");
        trigger.SceneName = "Cellar";
        trigger.playerHead = player.playerHead;
        trigger.resetCheckpoints = true;
        trigger.toDelete = Level.Thing("Old");
        PlayerPrefs.SetFloat("SavePositionX", 3);
        Enter(trigger, player);
        Host.Frames(10);
        Assert.True(Overlay.enabled && Overlay.intensity > 0.5f);
        Assert.Equal("", Scene);
        Host.Frames(40);
        Assert.Equal("Cellar", Scene);
        Assert.Equal(0, PlayerPrefs.GetFloat("SavePositionX"));
        Assert.True(trigger.toDelete == null);
    }

    [Fact]
    public void AFadeSceneTriggerFadesAndMutesThenLoadsAndKeepsThePauseMenuFromClearingIt()
    {
        ClearScreen();
        FadeSceneTrigger fade = Level.Add<FadeSceneTrigger>("Fade");
        fade.SceneName = "Garden";
        fade.timeMultiplier = 2;
        AudioSource music = Level.Add<AudioSource>("Music");
        fade.audioToMute = new[] { music };
        Host.Frame();
        Enter(fade, player);
        Host.Frames(50);
        // With timeMultiplier 2, after one second the player has dontFade set, the overlay is on
        // and the music is below half volume; two more seconds load Garden.
        Assert.True(player.dontFade && Overlay.enabled && music.volume < 0.5f);
        Assert.Equal("", Scene);
        Host.Frames(100);
        Assert.Equal("Garden", Scene);
    }

    [Fact]
    public void LaterSceneLoadsAfterItsTimeAndEscapeSkipsOnlyOnceSkipTimeIsOver()
    {
        LaterScene later = Level.Add<ScreenOverlay>("Intro").gameObject.AddComponent<LaterScene>();
        later.waitingTime = 10;
        later.skipTime = 1;
        later.sceneName = "Later";
        // Escape at the start is ignored. The 120 frames that follow, 2.4 s, pass skipTime 1 but
        // stay well short of waitingTime 10, with the overlay still below 0.5. A second Escape
        // then loads Later within 100 frames.
        Level.Press(KeyCode.Escape);
        Host.Frames(120);
        Assert.Equal("", Scene);
        Assert.True(later.GetComponent<ScreenOverlay>().intensity < 0.5f);
        Level.Press(KeyCode.Escape);
        Host.Frames(100);
        Assert.Equal("Later", Scene);

        InstantSceneLoader loader = Level.Add<InstantSceneLoader>("Loader");
        loader.SceneName = "Now";
        // InstantSceneLoader switches the scene inside Load, with no frame run.
        loader.Load();
        Assert.Equal("Now", Scene);
    }

    [Fact]
    public void InfoTextTypesALetterAFrameThenClearsToWhiteEvenWhenEmpty()
    {
        InfoTextHandler info = Info.GetComponent<InfoTextHandler>();
        Info.color = Color.red;
        info.writeToScreen("Hello");
        // One letter appears each frame, so three frames show Hel. The full Hello stays up for a
        // while, then clears, and the colour returns to white.
        Host.Frames(3);
        Assert.Equal("Hel", Info.text);
        Host.Frames(140);
        Assert.Equal("Hello", Info.text);
        Host.Frames(20);
        Assert.Equal("", Info.text);
        Assert.Equal(Color.white, Info.color);

        // An empty text still ends with the colour reset, so red set after the call also turns
        // white.
        info.writeToScreen("");
        Info.color = Color.red;
        Host.Frames(160);
        Assert.Equal(Color.white, Info.color);
    }

    [Fact]
    public void AHintShowsOnceInTheMonologColour()
    {
        HintTrigger hint = Level.Add<HintTrigger>("Hint");
        hint.Hint = "I have to hide.";
        hint.monolog = true;
        Host.Frame();
        Enter(hint, player);
        Assert.Equal("I have to hide.", Written);
        // A monolog hint is written in dark red, and entering the trigger again does not write
        // over other text.
        Assert.Equal(new Color(0.8f, 0.035f, 0.043f), Info.color);
        Info.GetComponent<InfoTextHandler>().writeToScreen("Other");
        Enter(hint, player);
        Assert.Equal("Other", Written);
    }

    [Fact]
    public void TheFreezerCutsceneSkipsHoursAfterThirtySeconds()
    {
        Level.Add<FreezerCutscene>("Freezer").infoText = Info.gameObject;
        // Twenty-nine one-second frames leave the info text unchanged; the thirtieth writes the
        // hours-later line.
        Host.Frames(29, 1);
        Assert.Equal("Level", Written);
        Host.Frame(1);
        Assert.Equal("11 hours later...", Written);
    }

    [Fact]
    public void AOnceOnlyHintShowsOnceAndANoteIndexOutsideTheNotesLeavesTheText()
    {
        Note note = Level.Add<Note>("Note");
        note.gameObject.AddComponent<AudioSource>();
        note.pickUpSounds = Level.Clips;
        note.OptionalHint = "A hint";
        note.hintOnlyOnce = true;
        // Index 18 lies outside the notes, so the story text keeps Before while the hint still
        // shows; with hintOnlyOnce set, a second call writes nothing.
        note.noteIndex = 18;
        Host.Frame();
        TextMesh story = GameObject.FindGameObjectWithTag("ST").GetComponent<TextMesh>();
        story.text = "Before";
        note.DisplayNoteText();
        Assert.Equal("A hint", Written);
        Assert.Equal("Before", story.text);
        Info.GetComponent<InfoTextHandler>().writeToScreen("Other");
        note.DisplayNoteText();
        Assert.Equal("Other", Written);
    }

    [Fact]
    public void AFogTriggerSetsTheFogOnce()
    {
        FogTrigger fog = Level.Add<FogTrigger>("Fog");
        fog.fogState = true;
        fog.fogColor = Color.green;
        fog.fogDensity = 0.3f;
        Enter(fog, player);
        // A second entry with a new density changes nothing, so the first settings stay.
        fog.fogDensity = 0.9f;
        Enter(fog, player);
        Assert.True(RenderSettings.fog);
        Assert.Equal(Color.green, RenderSettings.fogColor);
        Assert.Equal(0.3f, RenderSettings.fogDensity);
    }

    [Fact]
    public void TheWaterRisesOnEntryAndTheFogChangesUnderItsSurface()
    {
        RenderSettings.fogColor = Color.white;
        RenderSettings.fogDensity = 0.01f;
        WaterRiseTrigger water = Level.Add<WaterRiseTrigger>("Flood");
        water.waterAnimator = Level.Add<Animator>("Water");
        // At height 2 the surface is above the head, which rests at 1 over the player at the
        // origin, so the underwater fog applies; moving the surface to 0 restores the fog set
        // before.
        water.waterSurface = Level.Thing("Surface", position: new Vector3(0, 2, 0));
        water.cam = player.playerHead;
        Host.Frame();
        Enter(water, player);
        Assert.True(water.waterAnimator.GetBool("Rise"));
        Assert.Equal(new Color(0.05f, 0.09f, 0.05f), RenderSettings.fogColor);
        Assert.Equal(0.1f, RenderSettings.fogDensity);
        water.waterSurface.transform.position = Vector3.zero;
        Host.Frame();
        Assert.Equal(Color.white, RenderSettings.fogColor);
        Assert.Equal(0.01f, RenderSettings.fogDensity);
    }

    [Fact]
    public void TheWaterTextureMovesATenthASecond()
    {
        WaterEffect effect = Level.Add<WaterEffect>("Water");
        effect.water = new Material();
        // Five one-second frames move the offset 0.5 on both axes, which is 0.1 a second.
        Host.Frames(5, 1);
        Assert.Equal(0.5f, effect.water.GetTextureOffset("_MainTex").x, 5);
        Assert.Equal(0.5f, effect.water.GetTextureOffset("_MainTex").y, 5);
    }

    [Fact]
    public void TheRainSoundChangesOnceAndLoops()
    {
        AudioSource rain = Level.Add<AudioSource>("Rain", "Rain");
        RainSoundChanger changer = Level.Add<RainSoundChanger>("Indoors");
        // The changer finds the source by its Rain tag; with onlyOnce set, the second entry leaves
        // the clip as the test cleared it.
        changer.Tag = "Rain";
        changer.soundToChangeTo = Level.Clip(5);
        changer.onlyOnce = true;
        changer.setLoop = true;
        Host.Frame();
        Enter(changer, player);
        Assert.Same(changer.soundToChangeTo, rain.clip);
        Assert.True(rain.isPlaying && rain.loop);
        rain.clip = null;
        Enter(changer, player);
        Assert.Null(rain.clip);
    }

    [Fact]
    public void ALightFlickersOnEntryThenBurnsOut()
    {
        LightFlicker flicker = Level.Add<LightFlicker>("Flicker");
        flicker._light = Level.Add<Light>("Lamp");
        flicker.sound = Level.Clip(1);
        flicker.timeOut = 1;
        flicker.materialsToFlick = new[] { new Material() };
        flicker.screenOverlay = Overlay;
        bool burntOut = false;
        flicker.onBurnOut.AddListener(() => burntOut = true);
        Host.Frame();
        // After one frame the lamp is off, the emission colour is black and the sound is playing.
        // By 50 frames, one second, timeOut 1 has passed: onBurnOut has fired, _Color is white and
        // the overlay is at full intensity.
        Enter(flicker, player);
        Host.Frame();
        Assert.False(flicker._light.enabled);
        Assert.Equal(Color.black, flicker.materialsToFlick[0].GetColor("_EmissionColor"));
        Assert.True(flicker.GetComponent<AudioSource>().isPlaying);
        Host.Frames(50);
        Assert.True(burntOut);
        Assert.Equal(Color.white, flicker.materialsToFlick[0].GetColor("_Color"));
        Assert.Equal(1, Overlay.intensity);
    }

    [Fact]
    public void AJumpscareShowsItsObjectForAFifthOfASecondWithItsSound()
    {
        JumpscareTrigger scare = Level.Add<JumpscareTrigger>("Scare");
        scare.sound = Level.Clip(1);
        MeshRenderer face = Level.Add<MeshRenderer>("Face");
        face.enabled = false;
        scare.objectToFlick = face.gameObject;
        Enter(scare, player);
        // Nine frames, 0.18 s, still show the face with its sound; at eleven frames, 0.22 s, it is
        // hidden again.
        Host.Frames(9);
        Assert.True(face.enabled && scare.GetComponent<AudioSource>().isPlaying);
        Host.Frames(2);
        Assert.False(face.enabled);
    }

    [Fact]
    public void ATeleportVolumeMovesThePlayerOnce()
    {
        TeleportVolume volume = Level.Add<TeleportVolume>("Teleport");
        volume.offset = new Vector3(0, 0, 50);
        Enter(volume, player);
        // Entering twice moves the player 50 ahead, not 100.
        Enter(volume, player);
        Assert.Equal(new Vector3(0, 0, 50), player.transform.position);
    }

    [Fact]
    public void TheMenuCameraLooksWithinItsClampAndBobs()
    {
        HeadMovement head = Level.Add<HeadMovement>("Menu head");
        head.Target = Level.Thing("Camera", position: new Vector3(0, 2, 0));
        head.smoothing = 60;
        head.sensitivity = 1;
        head.bobFactor = 0.5f;
        head.renderTexture = new RenderTexture();
        head.oldCamera = Level.Add<Camera>("Old camera");
        head.oldCamera.targetTexture = head.renderTexture;
        head.newCamera = Level.Add<Camera>("New camera");
        head.newCamera.enabled = false;
        Input.SetAxis("Mouse X", 50);
        Input.SetAxis("Mouse Y", 50);
        // The first frame moves the render texture from the old camera to the newly enabled one.
        // Input of 50 on both axes ends at 20 degrees of yaw and a pitch of 330, which is 30
        // upward. The height becomes 2 plus half the sine of 0.02.
        Host.Frame();
        Assert.True(head.oldCamera.targetTexture == null && head.newCamera.enabled);
        Assert.Same(head.renderTexture, head.newCamera.targetTexture);
        Assert.Equal(new Vector3(330, 20, 0), head.Target.transform.eulerAngles);
        Assert.Equal(2 + Mathf.Sin(0.02f) * 0.5f, head.Target.transform.position.y, 5);
    }

    [Fact]
    public void LoadNoteReadsItsTextFromResourcesAndThrowsWithoutIt()
    {
        LoadNote note = Level.Add<LoadNote>("Diary");
        note.notePath = "note";
        Host.Frame();
        Assert.Equal("Day 3. The cellar door was open again.", note.noteContent);
        Level.Add<LoadNote>("Lost diary").notePath = "missing";
        // A path with no resource behind it makes the next frame throw NullReferenceException.
        Assert.Throws<NullReferenceException>(() => Host.Frame());
    }

    [Fact]
    public void ChooseClipPicksEveryClipOfTheArray()
    {
        AudioClipArray array = Level.Add<AudioClipArray>("Clips");
        AudioClip[] clips = { Level.Clip(1), Level.Clip(2), Level.Clip(3) };
        bool[] chosen = new bool[3];
        // SceneTest seeds Random with 1, so the 100 draws are the same on every run, and they must
        // include all three clips.
        for (int i = 0; i < 100; i++)
        {
            chosen[Array.IndexOf(clips, array.ChooseClip(clips))] = true;
        }
        Assert.All(chosen, Assert.True);
    }
}
