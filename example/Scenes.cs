// The engine's part that Unity's scenes play: the build list, and for each scene its objects with
// the components and inspector values that its scripts need. No art: objects have names, and
// materials and clips are blank.
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using BrateLor.ParticleSystems;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Each scene method builds objects with Obj and sets up their scripts with Add. A GameObject
/// records SceneManager.current when it is made, so objects join whichever scene is current while
/// the method runs.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Returns early once the build list holds any scene, so a second call adds no duplicates.
    /// </summary>
    public static void Register()
    {
        if (SceneManager.sceneCountInBuildSettings > 0)
            return;
        SceneManager.AddToBuildList("Splash", SplashScene);
        SceneManager.AddToBuildList("MainMenu", MainMenuScene);
        SceneManager.AddToBuildList("Game", GameScene);
        SceneManager.AddToBuildList("Credits", CreditsScene);
        SceneManager.AddToBuildList("PauseMenu", PauseMenuScene);
        SceneManager.AddToBuildList("Player1Wins", () => WinnerScene("Player 1 wins"));
        SceneManager.AddToBuildList("Player2Wins", () => WinnerScene("Player 2 wins"));
    }

    /// <summary>
    /// What the inspector does: sets a public or [SerializeField] field of a script, a typed
    /// value or its text.
    /// </summary>
    public static void Set(Component c, string field, object value)
    {
        // Searches public and non-public instance fields, so a private [SerializeField] field is
        // found by name. With no such field, f is null and the next use of it throws
        // NullReferenceException.
        FieldInfo f = c.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        // Only text meant for a non-string field is converted, using the invariant culture: "0.05"
        // for a float field becomes 0.05f. Values that are not strings, as Add passes them, reach
        // SetValue unchanged.
        if (value is string text && f.FieldType != typeof(string))
            value = System.Convert.ChangeType(text, f.FieldType, CultureInfo.InvariantCulture);
        f.SetValue(c, value);
    }

    /// <summary>
    /// Fields come in name-value pairs, e.g. "text", "Title", so an odd count makes fields[i + 1]
    /// throw IndexOutOfRangeException. AddComponent has already sent Awake, so Awake sees the field
    /// defaults, not these values.
    /// </summary>
    static T Add<T>(GameObject go, params object[] fields) where T : Component, new()
    {
        T c = go.AddComponent<T>();
        for (int i = 0; i < fields.Length; i += 2)
            Set(c, (string)fields[i], fields[i + 1]);
        return c;
    }

    static GameObject Obj(string name, float x = 0f, float y = 0f, float z = 0f, Transform parent = null)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent;
        go.transform.position = new Vector3(x, y, z);
        return go;
    }

    static GameObject Label(string name, string text)
    {
        GameObject go = Obj(name);
        Add<Text>(go, "text", text);
        return go;
    }

    /// <summary>
    /// The two controls of the pause and winner screens: one loads MainMenu by scene name, the
    /// other carries Quit.
    /// </summary>
    static void Buttons(string menuName, string quitName)
    {
        Add<ButtonLoadScene>(Obj(menuName), "SceneName", "MainMenu");
        Add<Quit>(Obj(quitName));
    }

    static Material Mat(string name)
    {
        return new Material { name = name };
    }

    static AudioClip Clip(string name)
    {
        return new AudioClip { name = name };
    }

    static void SplashScene()
    {
        Add<Splash>(Label("Splash", "Splash"), "sceneNum", 1);
    }

    /// <summary>
    /// LineRenderer is added first on MenuLine and on Background, so it already exists when Awake
    /// is sent to each script added after it.
    /// </summary>
    static void MainMenuScene()
    {
        Add<ButtonLoadScene>(Obj("Play"), "SceneName", "Game");
        Add<ButtonLoadScene>(Obj("CreditsButton"), "SceneName", "Credits");
        Add<Quit>(Obj("Quit"));
        Add<TextChangeColor>(Label("Title", "Title"));
        GameObject line = Obj("MenuLine");
        Add<LineRenderer>(line, "material", Mat("MenuLine"));
        Add<TestWaveMenu>(line, "sinSteepness", 10f, "triangleSteepness", 5, "sawToothSteepness", 5, "whiteSpaceMultiplier", 10f);
        Add<LineChangeColor>(line);
        GameObject background = Obj("Background", 0f, -3f, 0f);
        Add<LineRenderer>(background, "material", Mat("Background"));
        Add<WaveController>(background);
        Add<MusicController>(Obj("Music"));
    }

    static void CreditsScene()
    {
        Add<Credits>(Label("Credits", "Credits"), "moveSpeed", 0.05f);
    }

    static void PauseMenuScene()
    {
        Label("Paused", "Paused");
        Buttons("PauseMenuButton", "PauseQuitButton");
    }

    static void WinnerScene(string text)
    {
        Label("Winner", text);
        Buttons("WinMenuButton", "WinQuitButton");
    }

    static void GameScene()
    {
        // Prefabs wait under an inactive parent; their copies are active.
        GameObject prefabs = Obj("Prefabs");
        prefabs.SetActive(false);
        // Scripts on these prefab objects never get Start, FixedUpdate or Update, because the
        // frame loop runs only objects whose parents are all active. GameObject.Find and
        // FindObjectsOfType also pass them by.
        GameObject effect = Obj("HitEffect", parent: prefabs.transform);
        GameObject marker = Obj("HitSpot", parent: prefabs.transform);
        Add<Renderer>(marker);
        // Effect is a sibling of HitSpot, not a child, so every clone of HitSpot keeps pointing at
        // this one inactive HitEffect rather than at a copy of its own.
        Add<HitSpotScript>(marker, "normal", Mat("Normal"), "hit", Mat("Hit"), "missed", Mat("Missed"), "Effect", effect);
        GameObject shock = Obj("ShockWave", parent: prefabs.transform);
        // The Collider lets each shock-wave copy raise OnTriggerEnter with a pillar, which also
        // has one, once the two come within one unit.
        Add<Collider>(shock);
        Add<InstantiateWave>(shock);

        // The skull comes first, so that its Start hides the wave before the wave's own Start.
        GameObject skull = Obj("Skull", 0f, 3f, 0f);
        GameObject camera = Obj("Main Camera", 0f, 5f, -15f);
        Add<Camera>(camera);
        Add<AudioSource>(camera);
        GameObject cursor = Obj("Cursor");
        Obj("CursorArrow", parent: cursor.transform);

        // Turned so that the wave's local x runs along world z, where TryHitSpot measures.
        GameObject wave = Obj("Wave");
        wave.transform.eulerAngles = new Vector3(0f, 90f, 0f);
        Add<LineRenderer>(wave, "material", Mat("Wave"));
        // Markers stand more than 1.2 apart, beyond a tap's near miss of its neighbour.
        TestWave testWave = Add<TestWave>(wave, "cursor", cursor, "hitPointPrefab", marker, "sinSteepness", 5.5f,
            "triangleSteepness", 13, "sawToothSteepness", 13, "whiteSpaceMultiplier", 15f);
        Add<WaveSounds>(wave, "clips", new[] { Clip("SineHit"), Clip("TriangleHit"), Clip("SawToothHit") });
        Add<AudioSource>(wave);

        // Each bar gets the other player's winner scene: P1Health carries Player2Wins and P2Health
        // carries Player1Wins.
        HealthManager health1 = Bar("P1Health", "Player2Wins");
        HealthManager health2 = Bar("P2Health", "Player1Wins");
        testWave.P1 = health1.GetComponent<ValueHolder>();
        testWave.P2 = health2.GetComponent<ValueHolder>();
        // Each ValueHolder gets the other as otherPlayer, which can only be done once both bars
        // exist.
        Set(testWave.P1, "otherPlayer", testWave.P2);
        Set(testWave.P2, "otherPlayer", testWave.P1);

        GameObject start1 = Label("P1Start", "Player 1 starts");
        GameObject start2 = Label("P2Start", "Player 2 starts");
        GameObject light1 = Obj("P1Light", -5f, 5f, 0f);
        GameObject light2 = Obj("P2Light", 5f, 5f, 0f);
        // These are hidden after creation, so GameObject.Find and Show skip them; GOM reaches them
        // only through its fields.
        foreach (GameObject hidden in new[] { start1, start2, light1, light2 })
            hidden.SetActive(false);
        // Add<Animator>(skull) is evaluated as an argument first, so the skull's Animator comes
        // before GOM in its components, and GOM's controller field holds it.
        Add<GOM>(skull, "laugh", Clip("Laugh"), "controller", Add<Animator>(skull), "SpotlightP1", light1, "SpotlightP2", light2,
            "wave", wave, "cursor", cursor, "player1Start", start1, "player2Start", start2, "player1", health1, "player2", health2);

        testWave.p1 = Choice("P1Choice", testWave, KeyCode.Q, KeyCode.W);
        testWave.p2 = Choice("P2Choice", testWave, KeyCode.I, KeyCode.O);
        Add<PlayerIcons>(Obj("P1Icons"), "myIcons", Icons("P1Icon"));
        Add<Player2Icons>(Obj("P2Icons"), "myIcons", Icons("P2Icon"));
        Add<LightingSwitch>(Obj("Lighting"), "Wave", wave, "Skull", skull, "P1Light", light1, "P2Light", light2);

        Pillar("Pillar1", "Player1", health1, -10f);
        // Only the second pillar is kept. The Shooter at z -8, nearer the first pillar at z -10,
        // gets it as Pillar.
        GameObject pillar2 = Pillar("Pillar2", "Player2", health2, 10f);
        // The second argument is the name of a bool field, so the first light gets Left = true and
        // the second gets Right = true.
        PlatformLight("PlatformLight1", "Left");
        PlatformLight("PlatformLight2", "Right");
        Add<Platform_Raiser>(Obj("Raiser"), "playerPlatform", Obj("Platform"), "PlayerEnd", new Vector3(0f, 2f, 0f));
        Add<ShootWave>(Obj("Shooter", 0f, 0f, -8f), "WaveType", shock, "Pillar", pillar2);
        Add<Pause>(Obj("Pause"));

        GameObject embers = Obj("Embers");
        Add<ParticleSystem>(embers);
        Add<IgnoreTimeScale>(embers);
        Add<DestroyAfterTime>(Obj("Smoke"), "time", 3f);
    }

    /// <summary>
    /// AddComponent swaps any Transform into the first slot, so the RectTransform replaces the
    /// plain Transform from Obj and Show reports the bar's width. ValueHolder comes before
    /// HealthManager, so it is present when HealthManager's Awake runs.
    /// </summary>
    static HealthManager Bar(string name, string winName)
    {
        GameObject bar = Obj(name);
        Add<RectTransform>(bar);
        Add<Image>(bar);
        Add<ValueHolder>(bar, "attactMulti", 40, "healthMulti", 10);
        return Add<HealthManager>(bar, "winName", winName);
    }

    static PlayerChoice Choice(string name, TestWave wave, KeyCode sinKey, KeyCode triKey)
    {
        return Add<PlayerChoice>(Obj(name), "wave", wave, "sinKey", sinKey, "triKey", triKey, "maxChoices", 10, "choices", new List<int>());
    }

    /// <summary>
    /// Builds three icons, each a grey Image with a child holding a Text. For "P1Icon" they are
    /// P1Icon1 to P1Icon3, and the second has the child P1Icon2Text.
    /// </summary>
    static GameObject[] Icons(string name)
    {
        GameObject[] icons = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            icons[i] = Obj(name + (i + 1));
            Add<Image>(icons[i], "color", Color.grey);
            Add<Text>(Obj(name + (i + 1) + "Text", parent: icons[i].transform));
        }
        return icons;
    }

    /// <summary>
    /// The player is a child of its pillar, 2 above it at the same z. Both get a Rigidbody, but
    /// only the pillar has a Collider, so only the pillar takes part in trigger checks.
    /// </summary>
    static GameObject Pillar(string name, string playerName, HealthManager health, float z)
    {
        GameObject pillar = Obj(name, 0f, 0f, z);
        Add<Animator>(pillar);
        Add<Rigidbody>(pillar);
        Add<Collider>(pillar);
        GameObject player = Obj(playerName, 0f, 2f, z, pillar.transform);
        Add<Rigidbody>(player);
        Add<PushCtrl>(pillar, "myHeath", health, "player", player, "playerPillar", pillar);
        return pillar;
    }

    static void PlatformLight(string name, string swingFirst)
    {
        GameObject spot = Obj(name, 0f, 6f, 0f);
        Add<PlatformLight>(spot, "StartTime", 2, "EndTime", 2);
        Add<LightRotation>(spot, swingFirst, true, "LeftAngle", 30f, "RightAngle", 150f);
    }
}
