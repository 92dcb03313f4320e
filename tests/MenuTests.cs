/*
 * Each test builds the splash, menu or loading scene through the Scenes helpers and reads
 * SceneManager.requested, which holds a scene name or index, to see where the game would go next.
 * The username panel gates menu input: until EndEditing runs, Space and L are ignored. The other
 * tests cover the random music pick, the two-step quit on Escape with its file and PlayerPrefs
 * cleanup, and how the loading scene chooses its target.
 */
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void SplashOpensTheMenuAfterTwoSeconds()
    {
        Scenes.Splash();
        // 1.8 s requests nothing and 2.2 s requests "Menu", bracketing two seconds.
        Engine.Run(1.8f);
        Assert.Null(SceneManager.requested);
        Engine.Run(0.4f);
        Assert.Equal("Menu", SceneManager.requested);
    }

    [Fact]
    public void TypedNameIsStoredAndHidesThePanel_AStoredNameHidesItAtStart()
    {
        Menu menu = Scenes.Menu();
        Engine.Frame();
        Assert.True(menu.username.Panel.activeSelf);
        menu.username.textInput.text = "Finn";
        // Ending the edit stores the text under "PlayerName" and hides the panel.
        menu.username.EndEditing();
        Assert.Equal("Finn", PlayerPrefs.GetString("PlayerName"));
        Assert.False(menu.username.Panel.activeSelf);

        // A reloaded menu with a stored name starts with the panel hidden.
        SceneManager.LoadScene("Menu");
        menu = Scenes.Menu();
        Engine.Frame();
        Assert.False(menu.username.Panel.activeSelf);
    }

    [Fact]
    public void SpaceFadesOutAndPlaysSceneOne_NotWhileTheNameIsTyped()
    {
        Menu menu = Scenes.Menu();
        Animator crossFade = GameObject.FindGameObjectWithTag("CrossFade").GetComponent<Animator>();
        // While the name is being typed, Space must not start the fade.
        Engine.Tap(KeyCode.Space);
        Assert.False(crossFade.GetBool("fadeOut"));

        menu.username.EndEditing();
        Engine.Tap(KeyCode.Space);
        Assert.True(crossFade.GetBool("fadeOut"));
        // Space starts the fade-out first; scene index 1 is requested only after about a second.
        Assert.Null(SceneManager.requested);
        Engine.Run(1.1f);
        Assert.Equal(1, SceneManager.requested);
    }

    [Fact]
    public void LTogglesTheLevelSelector_NotWhileTheNameIsTyped()
    {
        Menu menu = Scenes.Menu();
        Animator selector = menu.selectLevel.levelSelector;
        Engine.Tap(KeyCode.L);
        Assert.False(selector.GetBool("show"));

        menu.username.EndEditing();
        Engine.Tap(KeyCode.L);
        Assert.True(selector.GetBool("show"));
        Engine.Tap(KeyCode.L);
        Assert.False(selector.GetBool("show"));
    }

    [Fact]
    public void MusicPlaysOneClipAndShowsItsImageTitleAndArtist()
    {
        MusicPlayer music = Scenes.Menu().music;
        AudioSource source = music.GetComponent<AudioSource>();
        // The chosen clip's index in musicPlayers must be 0 or 1, and it picks the matching image,
        // title and artist from the parallel lists.
        int clip = music.musicPlayers.IndexOf(source.clip);
        Assert.True(source.isPlaying);
        Assert.InRange(clip, 0, 1);
        Assert.Equal(music.musicImages[clip], music.uiImage.texture);
        Assert.Equal(music.musicNames[clip], music.title.text);
        Assert.Equal(music.musicArtists[clip], music.artist.text);
    }

    [Fact]
    public void EscapeAsksFirst_ThenDeletesUpdateFilesAndQuits_ClearingDataOnlyWhenSet()
    {
        int quits = 0;
        // Counts quit requests through the quitting event so that no real exit is needed.
        Application.quitting += () => quits++;
        // The update installer and save.txt are created in dataPath to see which ones the quit
        // deletes.
        string update = Path.Combine(Application.dataPath, "Adventure update 1.0.exe");
        string save = Path.Combine(Application.dataPath, "save.txt");
        File.WriteAllText(update, "");
        File.WriteAllText(save, "");
        PlayerPrefs.SetInt("archivement[2]", 1);
        CloseGame close = Scenes.Menu().closeGame;

        // The first Escape only shows the confirmation buttons: no quit, and the update file
        // remains.
        Engine.Tap(KeyCode.Escape);
        Assert.True(close.ContainerButtons.GetBool("showing"));
        Assert.False(close.ScrollMenuView.GetBool("showed"));
        Assert.Equal(0, quits);
        Assert.True(File.Exists(update));

        // The second Escape quits and deletes the update file, while save.txt and PlayerPrefs
        // survive because ClearData is off.
        Engine.Tap(KeyCode.Escape);
        Assert.Equal(1, quits);
        Assert.False(File.Exists(update));
        Assert.True(File.Exists(save));
        Assert.True(PlayerPrefs.HasKey("archivement[2]"));

        close.ClearData = true;
        close.ButtonCloseGame();
        // With ClearData set, quitting wipes PlayerPrefs; the test removes save.txt itself.
        Assert.False(PlayerPrefs.HasKey("archivement[2]"));
        File.Delete(save);
    }

    [Fact]
    public void LoadingLoadsTheStoredScene_OneWhenNoneIsStoredOrOnWebGL()
    {
        // With no "sceneToLoad" stored, scene 1 is requested; with 3 stored, scene 3 is.
        Scenes.Loading();
        Engine.Frame();
        Assert.Equal(1, SceneManager.requested);

        PlayerPrefs.SetInt("sceneToLoad", 3);
        Scenes.Loading();
        Engine.Frame();
        Assert.Equal(3, SceneManager.requested);

        // On WebGL the stored 3 is ignored and scene 1 is requested.
        Application.platform = RuntimePlatform.WebGLPlayer;
        Scenes.Loading();
        Engine.Frame();
        Assert.Equal(1, SceneManager.requested);
    }
}
