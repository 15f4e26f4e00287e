/*
 * Checks the menu scene started through Play.Start: the cover that waits for any key, the panel
 * buttons, saving settings to ConfigData.save and reading them back, volumes set per audio source
 * tag, and the language dropdown. Passing a folder to Play.Start makes the settings file live
 * there, so a second start with the same folder reads what the first one saved. Panel and button
 * methods are called directly on MenuController, and settings are changed by setting the controls'
 * values before Save.
 */
using System.IO;
using System.Linq;
using TMPro;
using UnityEngine;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// Finds the first text by object name; First throws when no such text exists.
    /// </summary>
    private static TMP_Text Label(string name) => Object.FindObjectsOfType<TMP_Text>().First(t => t.name == name);

    [Fact]
    public void CoverSlashesOnAnyKeyThenOpensTheMenuAndGoes()
    {
        Host host = Play.Start("Menu");
        Cover cover = Play.Find<Cover>();
        MenuController menu = Play.Find<MenuController>();
        Assert.True(cover.texts[0].gameObject.activeSelf);

        host.Press(KeyCode.E);
        Assert.True(cover.animator.GetBool("Slash"));
        // Any key starts the slash: the press-any-key text hides and the main menu stays hidden
        // until the animation ends.
        Assert.False(cover.texts[0].gameObject.activeSelf);
        Assert.False(menu.mainMenu.activeSelf);

        AudioSource slash = cover.GetComponent<AnimationEventReceiver>().audioSource;
        // SendMessage calls the handlers on the cover's receiver at once, so the slash sound can
        // be checked starting and stopping.
        cover.gameObject.SendMessage("PlaySound");
        Assert.True(slash.isPlaying);
        cover.gameObject.SendMessage("OnAnimationEnd");
        Assert.False(slash.isPlaying);
        host.Run();
        // One step after the animation ends, the main menu, the video image with its fade-in and
        // one select sound appear.
        Assert.True(menu.mainMenu.activeSelf);
        Assert.True(menu.rawImage.activeSelf);
        Assert.True(menu.videoPlayer.isPlaying);
        Assert.True(menu.rawImage.GetComponent<Animator>().GetBool("FadeIn"));
        Assert.Single(menu.selectSound.played);

        host.Run(1.9f);
        Assert.True(cover != null);
        host.Run(0.2f);
        // The cover itself is destroyed between 1.9 and 2.1 s later.
        Assert.True(cover == null);
    }

    [Fact]
    public void MenuButtonsSwitchPanelsQuitAndStartTheGame()
    {
        Host host = Play.Start("Menu");
        MenuController menu = Play.Find<MenuController>();

        menu.OptionsMenu();
        Assert.True(menu.optionsMenu.activeSelf && !menu.mainMenu.activeSelf);
        menu.MainMenu();
        Assert.True(menu.mainMenu.activeSelf && !menu.optionsMenu.activeSelf);
        menu.CreditsMenu();
        Assert.True(menu.creditsMenu.activeSelf && !menu.mainMenu.activeSelf);
        menu.ExitGame();
        // In the stub, Quit only raises a flag, which the host exposes here; the run carries on.
        Assert.True(host.QuitRequested);

        menu.NewGame();
        host.Run();
        Assert.Equal("Level_1", host.Scene);
        Assert.NotNull(Play.Find<Player>());
    }

    [Fact]
    public void SaveWritesAndAppliesSettingsAndTheNextStartReadsThemBack()
    {
        string folder = Play.NewFolder();
        Play.Start("Menu", folder);
        MenuController menu = Play.Find<MenuController>();
        menu.resolution.value = 2;
        menu.quality.value = (int)Quality.High;
        menu.FPS.value = 0;
        menu.limitFPS.isOn = true;
        menu.WindowMode.isOn = true;
        menu.VSinc.isOn = true;
        menu.GlobalVolume.value = 0.5f;
        menu.MusicVolume.value = 0.8f;
        menu.SFXVolume.value = 0.4f;

        menu.Save();

        Assert.Contains("<width>1920</width>", File.ReadAllText(Path.Combine(folder, "ConfigData.save")));
        // Resolution index 2 is 1920 by 1080, and the window-mode toggle on gives fullScreen
        // false.
        Assert.Equal((1920, 1080, false), (Screen.width, Screen.height, Screen.fullScreen));
        Assert.Equal((int)Quality.High, QualitySettings.GetQualityLevel());
        // FPS option 0 with the limit on gives a target of 30, and VSync on gives a count of 1.
        Assert.Equal(30, Application.targetFrameRate);
        Assert.Equal(1, QualitySettings.vSyncCount);
        // The music source gets the product of global 0.5 and music 0.8.
        Assert.Equal(0.4f, GameObject.FindWithTag("music").GetComponent<AudioSource>().volume, 3);
        Assert.True(menu.mainMenu.activeSelf);

        // A second start with the same folder loads the file back into the controls.
        Play.Start("Menu", folder);
        menu = Play.Find<MenuController>();
        Assert.Equal(2, menu.resolution.value);
        Assert.Equal((int)Quality.High, menu.quality.value);
        Assert.True(menu.limitFPS.isOn && menu.WindowMode.isOn && menu.VSinc.isOn);
        Assert.Equal(0.8f, menu.MusicVolume.value);
    }

    [Fact]
    public void WithNoOrABrokenSettingsFileNothingIsAppliedUntilSave()
    {
        // Set beforehand so the check below can show start-up left the screen alone.
        Screen.SetResolution(640, 480, true);
        string output = Play.Output(() => Play.Start("Menu"));

        Assert.Contains("Configs é nulo", output);
        Assert.Equal(640, Screen.width);
        Assert.Equal(0, Play.Find<MenuController>().resolution.value);

        string folder = Play.NewFolder();
        // A file cut off mid-tag fails to load and gives the same message as no file at all.
        File.WriteAllText(Path.Combine(folder, "ConfigData.save"), "<?xml version=\"1.0\"?><ConfigModel><resolution><wid");
        output = Play.Output(() => Play.Start("Menu", folder));
        Assert.Contains("Configs é nulo", output);
        Assert.Equal(640, Screen.width);

        MenuController menu = Play.Find<MenuController>();
        menu.OptionsMenu();
        menu.resolution.value = 1;
        menu.Save();
        Assert.Contains("<width>1280</width>", File.ReadAllText(Path.Combine(folder, "ConfigData.save")));
        // After Save the new resolution is written and applied, and the menu returns to the main
        // panel.
        Assert.Equal(1280, Screen.width);
        Assert.True(menu.mainMenu.activeSelf);
    }

    [Fact]
    public void VolumesFollowTheSourceTag()
    {
        // Set before the scene is built, since SceneController applies them to the sources when it
        // starts.
        SceneConfiguration.globalVolume = 0.5f;
        SceneConfiguration.musicVolume = 0.8f;
        SceneConfiguration.sfxVolume = 0.4f;
        Play.Start(() =>
        {
            foreach (string tag in new[] { "music", "sfx", "music_half_volume", "Untagged" })
                Program.Make(tag, tag: tag).AddComponent<AudioSource>();
            new GameObject("SceneController").AddComponent<SceneController>();
        });

        float Volume(string tag) => Object.FindObjectsOfType<AudioSource>().First(s => s.tag == tag).volume;
        // With global 0.5, music 0.8 and sfx 0.4: music gets 0.4, sfx 0.2, the half-volume music
        // tag half of 0.4, and an untagged source the global 0.5.
        Assert.Equal(0.4f, Volume("music"), 3);
        Assert.Equal(0.2f, Volume("sfx"), 3);
        Assert.Equal(0.2f, Volume("music_half_volume"), 3);
        Assert.Equal(0.5f, Volume("Untagged"), 3);
    }

    [Fact]
    public void TheLanguageDropdownSavesTheLanguageAndSwitchesEveryText()
    {
        string folder = Play.NewFolder();
        Host host = Play.Start("Menu", folder);
        MenuController menu = Play.Find<MenuController>();
        menu.MainMenu();
        host.Run();
        Assert.Equal("Novo Jogo", Label("new_game").text);

        // Setting value fires onValueChanged because it changes the selection, and that handler
        // switches the texts, stores the language and writes the file.
        menu.language.value = (int)Language.English;

        Assert.Equal("New Game", Label("new_game").text);
        Assert.Equal("Press any key to continue", Label("PressAnyKey").text);
        Assert.Equal((int)Language.English, PlayerPrefs.GetInt("SelectedLanguage"));
        Assert.Contains("<language>English</language>", File.ReadAllText(Path.Combine(folder, "ConfigData.save")));

        string output = Play.Output(() => host = Play.Start("Menu", folder));
        // A start that finds English already saved must load without any exception reaching the
        // console.
        Assert.DoesNotContain("Exception", output);
        menu = Play.Find<MenuController>();
        menu.MainMenu();
        host.Run();
        Assert.Equal((int)Language.English, menu.language.value);
        Assert.Equal("New Game", Label("new_game").text);

        menu.resolution.value = 3;
        menu.language.value = (int)Language.Portuguese;
        Assert.Equal("Novo Jogo", Label("new_game").text);
        // Changing the language back must not reset the resolution chosen just before.
        Assert.Equal(3, menu.resolution.value);
    }
}
