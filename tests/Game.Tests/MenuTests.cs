/*
 * Starts the main menu with Play.Start, clicks through it, and checks the scene index, the save at
 * Play.SavePath and settings.es3. Play.Restart reloads the menu, so a save or setting written in
 * one run is checked in the next.
 */
using System.IO;
using UnityEngine;
using Xunit;

// M1 to M5: the main menu's new game, continue, options, language and exit.
public class MenuTests
{
    [Fact]
    public void NewGameWithoutASaveFadesIntoTheGame()
    {
        Play.Start();
        // New game fades first. At one second the scene is still 0, and at 2.5 seconds in total it
        // is 1.
        Play.Do("click New Game", "wait 1");
        Assert.Equal(0, Play.Scene);
        Assert.Contains("alpha=0.", Play.Show("Black fade"));
        Play.Do("wait 1.5");
        Assert.Equal(1, Play.Scene);
        Assert.Equal(0, Debug.ErrorCount);
    }

    [Fact]
    public void NewGameWithASaveAsksFirstNoGoesBackYesDeletesIt()
    {
        Play.Start();
        // Any file at the save path counts as a save, so an empty JSON object is enough to bring
        // up the delete prompt.
        File.WriteAllText(Play.SavePath, "{}");
        Play.Do("click New Game");
        Assert.Contains("active=True", Play.Show("Check delete"));
        Assert.Contains("active=False", Commands.Show(Object.FindObjectOfType<MainMenuFunctions>().mainPanel));
        // No returns to the main panel. Yes deletes the save before the fade.
        Play.Do("click No");
        Assert.Contains("active=True", Play.Show("Main panel"));
        Play.Do("click New Game", "click Yes");
        Assert.False(File.Exists(Play.SavePath));
        Play.Do("wait 2.5");
        Assert.Equal(1, Play.Scene);
    }

    [Fact]
    public void ContinueIsOnlyEnabledWithASaveAndRestoresIt()
    {
        Play.Start();
        Assert.Contains("interactable=False", Play.Show("Continue"));
        Play.Do("click New Game", "wait 3");
        // turnsDone is set by hand, so reading it back after Continue shows the save was loaded.
        GameManager.Instance.turnsDone = 4;
        SaveLoadManager.Instance.Save();

        Play.Restart();
        Assert.Contains("interactable=True", Play.Show("Continue"));
        Play.Do("click Continue", "wait 1");
        Assert.Equal(0, Play.Scene);
        Play.Do("wait 1.5");
        Assert.Equal(1, Play.Scene);
        Assert.Equal(4, GameManager.Instance.turnsDone);
    }

    [Fact]
    public void OptionsSetTheMixerAndMouseAndBackSavesThemForTheNextStart()
    {
        Play.Start();
        // SFX at 0.5 gives -40 on the mixer and Master at 0 gives -80. Music is kept as a
        // percentage, and mouse 0.3 gives a sensitivity of 3.
        Play.Do("click Options", "slide SFX 0.5", "slide Music 0.25", "slide Master 0", "slide Mouse 0.3");
        GameSettings.Instance.audioMixer.GetFloat("SFX", out float sfx);
        GameSettings.Instance.audioMixer.GetFloat("Master", out float master);
        Assert.Equal(-40f, sfx, 3);
        Assert.Equal(-80f, master, 3);
        Assert.Equal(0.25f, GameSettings.Instance.musicPercentage);
        Assert.Equal(3f, GameSettings.Instance.mouseSensitivity, 3);
        Play.Do("click Back");
        Assert.True(File.Exists(Path.Combine(Application.persistentDataPath, "settings.es3")));

        Play.Restart();
        Play.Do("click Options");
        Assert.Contains("value=0.50", Play.Show("SFX"));
        Assert.Contains("value=0.30", Play.Show("Mouse"));
        Assert.Equal(0f, GameSettings.Instance.masterPercentage);
    }

    [Fact]
    public void LanguageSwitchesEveryMenuTextAndIsSavedWithTheSettings()
    {
        Play.Start();
        // Option 1 is Spanish and relabels the menu at once. Back saves it, so after a restart the
        // dropdown and texts stay Spanish.
        Play.Do("choose Language 1");
        Assert.Equal(LANGUAGES.ES, LanguageManager.Instance.language);
        Assert.Contains("\"Nueva partida\"", Play.Show("New Game/Text"));
        Assert.Contains("\"Salir\"", Play.Show("Exit/Text"));
        Play.Do("click Options", "click Back");

        Play.Restart();
        Assert.Equal(LANGUAGES.ES, LanguageManager.Instance.language);
        Assert.Contains("value=1", Play.Show("Language"));
        Assert.Contains("\"Opciones\"", Play.Show("Options/Text"));
    }

    [Fact]
    public void ExitEndsTheProgram()
    {
        Play.Start();
        // The exit click's command returns false, and the host records QuitRequested.
        Assert.False(Commands.Execute("click Exit"));
        Assert.True(EngineHost.QuitRequested);
    }
}
