// The host's part for this game: the objects and wiring that each scene file holds, built in code on
// the Unity stand-in. Art and sounds are blank placeholders (an AudioClip or a Texture2D with a name).
using System.Collections.Generic;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the menu components that Scenes.Menu() builds and wires, so a caller can reach them after
/// it returns; it has no behaviour of its own.
/// </summary>
public class Menu
{
    public setUsername username;
    public MusicPlayer music;
    public PlayButton play;
    public SelectLevel selectLevel;
    public CloseGame closeGame;
}

/// <summary>
/// Holds references to what Scenes.Level() builds and wires, so a caller can reach those objects
/// after it returns.
/// </summary>
public class Level
{
    public GameManager gameManager;
    public AudioSource sounds;
    public PersonajeController player;
    public Camera camera;
    public GameObject ground, final;
    public Coin coin;
    public Chest chest;
    public Door door;
    public Snake snake;
    public Hyena hyena;
    public Vulture vulture;
    public Deceased boss;
    public BossHealthBar healthBar;
    public deceasedWallSensor wallSensor;
    public Deceasedlimits limits;
    public AchievementPanelManager achievementPanel;
    public Archivement1 archivement1;
    public ArchivementBoxCollider archivement2;
}

public static class Scenes
{
    public static loadMenu Splash() => Add<loadMenu>("Splash");

    public static Loading Loading() => Add<Loading>("Loading");

    public static Menu Menu()
    {
        Menu menu = new Menu();
        menu.username = Add<setUsername>("Username");
        // setUsername's Panel is the very object that holds the input field (named Name panel,
        // tagged Input), not a separate panel object.
        menu.username.textInput = Add<TMP_InputField>("Name panel", "Input");
        menu.username.Panel = menu.username.textInput.gameObject;

        GameObject music = new GameObject("Music");
        // Music stays inactive while its components are added and filled. AddComponent calls Awake
        // at once only on an active object, so any Awake of MusicPlayer runs at SetActive(true)
        // below, after its lists and UI fields are set.
        music.SetActive(false);
        music.AddComponent<AudioSource>();
        menu.music = music.AddComponent<MusicPlayer>();
        // The four lists line up by index: entry 0 of each is the first track (clip, cover, name,
        // artist) and entry 1 is the second, so they must keep one length and one order.
        menu.music.musicPlayers = new List<AudioClip> { new AudioClip { name = "Adventure theme" }, new AudioClip { name = "Island" } };
        menu.music.musicImages = new List<Texture2D> { new Texture2D { name = "theme.png" }, new Texture2D { name = "island.png" } };
        menu.music.musicNames = new List<string> { "Adventure theme", "Island" };
        menu.music.musicArtists = new List<string> { "Finn", "Jake" };
        menu.music.uiImage = Add<RawImage>("Cover");
        menu.music.title = Add<TextMeshProUGUI>("Title");
        menu.music.artist = Add<TextMeshProUGUI>("Artist");
        music.SetActive(true);

        // Not kept in Menu: the CrossFade object is named and tagged CrossFade, so other code can
        // reach it only by searching for that tag.
        Add<Animator>("CrossFade", "CrossFade");
        menu.play = Add<PlayButton>("Play button");
        menu.selectLevel = Add<SelectLevel>("Levels button");
        menu.selectLevel.levelSelector = Add<Animator>("Level selector");
        menu.closeGame = Add<CloseGame>("Close button");
        menu.closeGame.ContainerButtons = Add<Animator>("Confirm buttons");
        menu.closeGame.ScrollMenuView = Add<Animator>("Scroll menu");
        menu.closeGame.ScrollMenuView.SetBool("showed", true);
        return menu;
    }

    public static Level Level()
    {
        Level level = new Level();
        level.gameManager = Add<GameManager>("GameManager");
        level.sounds = Add<AudioSource>("AudioManager");
        level.sounds.gameObject.AddComponent<AudioManager>();

        // The player starts at (0, 1). Its Rigidbody2D is added before the first frame, when
        // PersonajeController's Start fetches it, and that body is what the walking, jumps and
        // bounces move.
        level.player = Add<PersonajeController>("Player", "Player", 0, 1);
        level.player.gameObject.AddComponent<Rigidbody2D>();
        level.player.gameObject.AddComponent<BoxCollider2D>();
        // Tagged MainCamera so that Camera.main finds it; its CameraController is given the
        // player's transform.
        level.camera = Add<Camera>("Main Camera", "MainCamera", 0, 5);
        level.camera.gameObject.AddComponent<CameraController>().personaje = level.player.transform;
        level.ground = Add<BoxCollider2D>("Ground", "Plataformas").gameObject;

        level.coin = Add<Coin>("Coin", "Untagged", 3, 1);
        level.coin.valor = 10;
        level.coin.sonido = new AudioClip { name = "coin.wav" };

        // Like CrossFade, these two objects are named and tagged alike and kept nowhere in Level,
        // so only a tag search reaches them.
        Add<Animator>("Chest key", "Chest key");
        Add<TextMeshProUGUI>("Chest key q", "Chest key q");
        level.chest = Add<Chest>("Chest", "Untagged", 6, 1);
        level.chest.gameObject.AddComponent<Animator>();
        level.chest.key = Add<Animator>("Chest key hint").gameObject;
        level.chest.openChestAudioSource = level.chest.gameObject.AddComponent<AudioSource>();
        level.chest.quantasLlavesSuma = 1;

        level.door = Add<Door>("Door", "Untagged", 9, 1);
        level.door.keyHelp = Add<Animator>("Door key hint");
        level.door.doorSpriteAnimator = Add<Animator>("Door sprite");
        level.door.doorSpriteBoxCollider = level.door.doorSpriteAnimator.gameObject.AddComponent<BoxCollider2D>();
        level.door.doorFail = new AudioClip { name = "door fail.wav" };
        level.door.doorSuccess = new AudioClip { name = "door success.wav" };
        level.door.audioSource = level.door.gameObject.AddComponent<AudioSource>();

        level.snake = Body<Snake>("Snake", -4);
        // The hyena starts at x 14, inside its minX 12 to maxX 20 range. Likewise the vulture's
        // range of 20 to 30 holds its start at x 25, and the snake starts left of the player, at x
        // -4.
        level.hyena = Body<Hyena>("Hyena", 14);
        level.hyena.Velocidad = 3;
        level.hyena.minX = 12;
        level.hyena.maxX = 20;

        // Animator and Explosion are added after the prefab is built and already inactive, so none
        // of them wakes; each clone copies every component and wakes its own copies.
        GameObject misile = Prefab<Misile>("Misile");
        misile.AddComponent<Animator>();
        misile.AddComponent<Explosion>();
        level.vulture = Add<Vulture>("Vulture", "Untagged", 25, 8);
        level.vulture.gameObject.AddComponent<Rigidbody2D>();
        level.vulture.minX = 20;
        level.vulture.maxX = 30;
        level.vulture.misilePrefab = misile;

        // The boss starts before its health bar: Unity's Start order is not the scene's.
        level.final = new GameObject("Final");
        // Tagged Deceased because PersonajeController, on landing on top of an object with that
        // tag, calls Die on its Deceased component.
        level.boss = Body<Deceased>("Deceased", 40, "Deceased");
        level.boss.ball = Prefab<deceasedBall>("Deceased ball");
        level.healthBar = Add<Slider>("Boss health bar").gameObject.AddComponent<BossHealthBar>();
        level.healthBar.fillImage = Add<Image>("Fill");
        // healthBar, velocity and final are private fields of Deceased, as is deceased on
        // Deceasedlimits below. Their names must match exactly, or GetField returns null and the
        // call throws.
        Set(level.boss, "healthBar", level.healthBar);
        Set(level.boss, "velocity", 3f);
        Set(level.boss, "final", level.final);
        level.wallSensor = Add<deceasedWallSensor>("Deceased wall sensor");
        level.wallSensor.deceased = level.boss;
        level.limits = Add<Deceasedlimits>("Deceased limits");
        Set(level.limits, "deceased", level.boss);

        // The panel's Animator sits on the panel's own object. Both achievement components share
        // this one panel, and only the second is given a number (2).
        level.achievementPanel = Add<AchievementPanelManager>("Achievement panel");
        level.achievementPanel.animator = level.achievementPanel.gameObject.AddComponent<Animator>();
        level.archivement1 = Add<Archivement1>("Archivement 1");
        level.archivement1.achievementPanelManager = level.achievementPanel;
        level.archivement2 = Add<ArchivementBoxCollider>("Archivement 2");
        level.archivement2.ArchivementNumber = 2;
        level.archivement2.achievementPanelManager = level.achievementPanel;
        return level;
    }

    /// <summary>
    /// Every object made here is active, so T's Awake runs inside AddComponent, before the caller
    /// sets any field on the returned component; z is always 0.
    /// </summary>
    static T Add<T>(string name, string tag = "Untagged", float x = 0, float y = 0) where T : Component, new()
    {
        GameObject gameObject = new GameObject(name) { tag = tag };
        gameObject.transform.position = new Vector3(x, y, 0);
        return gameObject.AddComponent<T>();
    }

    // An enemy: animated, with a body and a collider.
    static T Body<T>(string name, float x, string tag = "Untagged") where T : Component, new()
    {
        T enemy = Add<T>(name, tag, x, 1);
        enemy.gameObject.AddComponent<Animator>();
        enemy.gameObject.AddComponent<Rigidbody2D>();
        enemy.gameObject.AddComponent<BoxCollider2D>();
        return enemy;
    }

    // A prefab: kept inactive, so that only its clones wake and run. Tagged with its name for the host's contacts.
    static GameObject Prefab<T>(string name) where T : Component, new()
    {
        GameObject prefab = new GameObject(name) { tag = name };
        // Deactivated before its components are added, so none of them wakes on the prefab. Clone
        // activates each copy, which wakes that copy's components.
        prefab.SetActive(false);
        prefab.AddComponent<Rigidbody2D>();
        prefab.AddComponent<BoxCollider2D>();
        prefab.AddComponent<T>();
        return prefab;
    }

    // A private serialized field, as the scene file sets it.
    static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);
}
