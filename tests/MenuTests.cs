/*
 * Drives the main menu with simulated clicks and checks what each one changes: the confirmation
 * and options groups, the fade into a new game, continuing from a saved map name, quitting, and
 * the volume and gamma steps with the values they save. The constructor builds a fresh menu for
 * each test and runs one frame before any click.
 */
using UnityEngine;
using UnityStandardAssets.ImageEffects;
using Xunit;

public class MenuTests : SceneTest
{
    /// <summary>
    /// The menu's buttons and sliders as Level.MainMenu returns them; the confirmation, menu and
    /// options groups are read through the yes button.
    /// </summary>
    readonly (Menu newGame, Menu yes, Menu no, Menu continueGame, Menu options, Menu exit, VolumeMenu volume, GammaMenu gamma) menu;

    public MenuTests()
    {
        menu = Level.MainMenu();
        Host.Frame();
    }

    /// <summary>
    /// Sends OnMouseDown as a real click would, then runs the given number of frames so delayed
    /// results such as fades can finish; with the default of 0 only immediate effects are visible.
    /// </summary>
    static void Click(Component button, int frames = 0)
    {
        button.SendMessage("OnMouseDown");
        Host.Frames(frames);
    }

    [Fact]
    public void NewGameAsksFirstNoGoesBackAndYesFadesIntoANewGame()
    {
        // A saved position of 4 must be reset to 0 once the new game starts.
        PlayerPrefs.SetFloat("SavePositionX", 4);
        Click(menu.newGame);
        Assert.True(menu.yes.confirmationGroup.activeSelf && !menu.yes.MenuGroup.activeSelf);
        Click(menu.no);
        Assert.True(!menu.yes.confirmationGroup.activeSelf && menu.yes.MenuGroup.activeSelf);

        Click(menu.newGame);
        Click(menu.yes, 50);
        // Fifty frames in, the fade overlay is partway up, between 0.5 and 0.99, and the empty
        // scene is still active; 100 more frames load Level.
        Assert.InRange(GameObject.FindGameObjectWithTag("MainCamera").GetComponent<ScreenOverlay>().intensity, 0.5f, 0.99f);
        Assert.Equal("", Scene);
        Host.Frames(100);
        Assert.Equal("Level", Scene);
        Assert.Equal(0, PlayerPrefs.GetFloat("SavePositionX"));
    }

    [Fact]
    public void ContinueDoesNothingWithoutASavedMapNameAndLoadsItWithOne()
    {
        // With no MapName saved, even 150 frames leave the menu group up and the scene unchanged.
        Click(menu.continueGame, 150);
        Assert.True(menu.yes.MenuGroup.activeSelf);
        Assert.Equal("", Scene);

        PlayerPrefs.SetString("MapName", "Cellar");
        Click(menu.continueGame, 150);
        Assert.Equal("Cellar", Scene);
    }

    [Fact]
    public void OptionsToggleTheirGroupAndExitQuits()
    {
        Click(menu.options);
        Assert.True(menu.yes.optionsGroup.activeSelf);
        Click(menu.options);
        Assert.False(menu.yes.optionsGroup.activeSelf);
        Click(menu.exit, 150);
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void VolumeStartsAtTheSavedOneAndStepsRoundDownToTenthsWithinATenthAndOne()
    {
        PlayerPrefs.SetFloat("Volume", 0.95f);
        // The static is set to 1 first, so reading 0.95 afterwards shows the saved value is the
        // one applied.
        VolumeMenu.volume = 1;
        Click(menu.options, 1);
        Assert.Equal(0.95f, AudioListener.volume);
        // From 0.95 a step of -0.2 gives 0.75, cut down to 0.7; 0.7 plus 1 is held at 1, and 1
        // minus 1 is held at 0.1.
        menu.volume.value = -0.2f;
        Click(menu.volume);
        Assert.Equal(0.7f, AudioListener.volume, 5);
        Assert.Equal(0.7f, PlayerPrefs.GetFloat("Volume"), 5);
        menu.volume.value = 1;
        Click(menu.volume);
        Assert.Equal(1, AudioListener.volume);
        menu.volume.value = -1;
        Click(menu.volume);
        Assert.Equal(0.1f, AudioListener.volume);
    }

    [Fact]
    public void GammaStepsRoundDownToTenthsWithinZeroAndTwoAndTheOverlayFollows()
    {
        Click(menu.options, 1);
        ScreenOverlay overlay = menu.gamma.gammaHandler.GetComponent<ScreenOverlay>();
        Assert.False(overlay.enabled);
        // A step of 0.55 is cut to 0.5 and the overlay takes its negative; 5 is held at 2, giving
        // -2, and -5 is held at 0, which saves 0 and turns the overlay off.
        menu.gamma.value = 0.55f;
        Click(menu.gamma);
        Assert.True(overlay.enabled);
        Assert.Equal(-0.5f, overlay.intensity, 5);
        menu.gamma.value = 5;
        Click(menu.gamma);
        Assert.Equal(-2, overlay.intensity);
        menu.gamma.value = -5;
        Click(menu.gamma);
        Assert.Equal(0, PlayerPrefs.GetFloat("Gamma"));
        Assert.False(overlay.enabled);
    }
}
