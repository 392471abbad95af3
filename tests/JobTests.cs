/*
 * Plays each feature of the example through Play: a scene load, then key presses, SendMessage
 * calls and Engine.Wait or Engine.Frame, then checks on SceneManager.loaded, found objects and
 * component fields. Timed jobs are bracketed: a wait just short of the threshold shows nothing
 * changed, and 0.1 s more shows the change. Each test starts with Play.Load, whose single-mode
 * load destroys the previous test's objects and clears the loaded list.
 */
using System.IO;
using System.Linq;
using BrateLor.ParticleSystems;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// One test a job of the design, played through the example's scenes.
/// </summary>
public class JobTests
{
    [Fact]
    public void SplashLoadsTheMainMenuAfterSixSeconds()
    {
        Play.Load("Splash");
        // 5.9 s and then 0.1 s bracket the six-second switch; afterwards only MainMenu is listed
        // because a single load clears the list.
        Engine.Wait(5.9f);
        Assert.Equal(new[] { "Splash" }, SceneManager.loaded);
        Engine.Wait(0.1f);
        Assert.Equal(new[] { "MainMenu" }, SceneManager.loaded);
    }

    [Fact]
    public void ButtonsLoadTheirSceneLaterAndQuitQuits()
    {
        Play.Load("MainMenu");
        GameObject.Find("Play").SendMessage("Clicked");
        // The click's load is delayed: still MainMenu at 2.4 s, Game alone by 2.5 s.
        Engine.Wait(2.4f);
        Assert.Equal(new[] { "MainMenu" }, SceneManager.loaded);
        Engine.Wait(0.1f);
        Assert.Equal(new[] { "Game" }, SceneManager.loaded);

        // The handler is removed right after QuitGame, so the flag records only this call and no
        // handler stays attached for later tests.
        bool quit = false;
        System.Action quitting = () => quit = true;
        Application.quitting += quitting;
        Play.Load("MainMenu");
        GameObject.Find("Quit").SendMessage("QuitGame");
        Application.quitting -= quitting;
        Assert.True(quit);
    }

    [Fact]
    public void TitleTakesAColourOfItsList()
    {
        Play.Load("MainMenu");
        GameObject.Find("Title").SendMessage("ChangeColor");
        Assert.Contains(Play.Get<Text>("Title").color, new[] { Color.magenta, Color.blue, Color.red, Color.green, Color.cyan });
    }

    [Fact]
    public void MenuWaveQueuesShapesFlipsAndRecolours()
    {
        Play.Load("MainMenu");
        TestWaveMenu wave = Play.Get<TestWaveMenu>("MenuLine");
        Play.Press(KeyCode.Alpha2);
        int queued = wave.Commands.Count;
        Engine.Frame();
        // The next fixed step takes the press: the triangle and its white space, moved on by one
        // step; the frame's sine comes after.
        float[] triangle = { 0f, 0.2f, 0.4f, 0.6f, 0.8f, 1f, 0.8f, 0.6f, 0.4f, 0.2f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f };
        // Rounding to three places keeps float error in the 0.2 steps from failing the exact
        // comparison.
        Assert.Equal(triangle, wave.Commands.GetRange(queued - 1, 20).Select(v => (float)System.Math.Round(v, 3)));
        queued = wave.Commands.Count;
        Play.Press(KeyCode.Space);
        Engine.Frame();
        Assert.False(wave.Player1);
        // Space flips the wave to player 2 and, within that frame, adds 2 * (32 - 1) = 62 entries
        // past the count taken after the triangle frame.
        Assert.Equal(queued + 2 * (32 - 1), wave.Commands.Count);

        Material line = Play.Get<LineRenderer>("MenuLine").material;
        // Forcing white first means the only change seen, absent at 1.35 s and present by 1.45 s,
        // comes from the recolour timer.
        line.color = Color.white;
        Engine.Wait(1.35f);
        Assert.Equal(Color.white, line.color);
        Engine.Wait(0.1f);
        Assert.NotEqual(Color.white, line.color);
    }

    [Fact]
    public void BackgroundWaveScrollsASineOfDriftingScale()
    {
        Play.Load("MainMenu");
        Engine.Wait(1f);
        LineRenderer line = Play.Get<LineRenderer>("Background");
        float height = line.GetPosition(10).y;
        Engine.Frame();
        // Index 10's sample sits at index 9 one frame later, so the wave scrolls one position a
        // frame; the nonzero height keeps a flat line from passing, and a scale other than 1 shows
        // drift.
        Assert.Equal(height, line.GetPosition(9).y);
        Assert.NotEqual(0f, height);
        Assert.NotEqual(1f, Play.Get<WaveController>("Background").scale);
    }

    [Fact]
    public void CreditsScrollUpThenGoBackToTheMenu()
    {
        Play.Load("Credits");
        Transform credits = GameObject.Find("Credits").transform;
        float y = credits.position.y;
        Engine.Wait(23.9f);
        Assert.True(credits.position.y > y);
        Assert.Equal(new[] { "Credits" }, SceneManager.loaded);
        Engine.Wait(0.1f);
        Assert.Equal(new[] { "MainMenu" }, SceneManager.loaded);
    }

    [Fact]
    public void EscapeTogglesThePauseMenuOverTheGame()
    {
        Play.Load("Game");
        Play.Press(KeyCode.Escape);
        // Escape adds the pause menu additively, so Game stays first; the second press unloads it
        // along with its objects, Paused among them.
        Assert.Equal(new[] { "Game", "PauseMenu" }, SceneManager.loaded);
        Play.Press(KeyCode.Escape);
        Assert.Equal(new[] { "Game" }, SceneManager.loaded);
        Assert.Null(GameObject.Find("Paused"));
    }

    [Fact]
    public void SkullPicksTheStarter()
    {
        Play.Load("Game");
        Play.Spin(KeyCode.Z);
        // A pick of 1 shows only P1Start, creates the wave and cursor, and turns on autoSend,
        // which Play.Load resets to false for each test.
        Assert.Equal(1, Play.Get<GOM>("Skull").GetStart());
        Assert.NotNull(GameObject.Find("P1Start"));
        Assert.Null(GameObject.Find("P2Start"));
        Assert.NotNull(GameObject.Find("Wave"));
        Assert.NotNull(GameObject.Find("Cursor"));
        Assert.True(PlayerChoice.autoSend);
    }

    [Fact]
    public void PicksGoToTheWaveAndFillTheIcons()
    {
        Play.Load("Game");
        TestWave wave = Play.Spin(KeyCode.Z);
        Play.Press(KeyCode.Q, KeyCode.W, KeyCode.I);
        // The two picks give five sines and five triangles; the expected total, 5 * 5 + 5 * 3 =
        // 40, counts five markers per sine and three per triangle.
        Assert.Equal(5, wave.NumofSins);
        Assert.Equal(5, wave.NumofTriangle);
        Assert.Equal(5 * 5 + 5 * 3, wave.hps.Count);
        Assert.Equal(Color.yellow, Play.Get<Image>("P1Icon2").color);
        Assert.Equal("W", Play.Get<Text>("P1Icon2Text").text);
        Assert.Equal("I", Play.Get<Text>("P2Icon1Text").text);

        Play.Press(KeyCode.Q);
        Assert.Equal("Q", Play.Get<Text>("P1Icon3Text").text);
        Engine.Wait(0.5f);
        Assert.Equal(Color.grey, Play.Get<Image>("P1Icon3").color);
        Assert.Equal("", Play.Get<Text>("P1Icon1Text").text);
    }

    [Fact]
    public void RoundTurnsHitsIntoAttackAndPassesTheTurn()
    {
        Play.Load("Game");
        TestWave wave = Play.Spin(KeyCode.Z);
        Play.Press(KeyCode.Q, KeyCode.Q, KeyCode.I, KeyCode.O);
        TextWriter stdout = System.Console.Out;
        StringWriter printed = new StringWriter();
        // Output is captured only for the turn and restored before the asserts, so a failing
        // assert leaves the console writer as it was.
        System.Console.SetOut(printed);
        Play.Turn(wave, true);
        System.Console.SetOut(stdout);

        Assert.Contains("Sound: SineHit", printed.ToString());
        Assert.NotNull(GameObject.Find("HitEffect(Clone)"));
        Assert.Equal(100f - 40f, Play.Get<HealthManager>("P2Health").GetHealth());
        Play.Until(() => !wave.Player1);
        Assert.False(wave.Player1);

        // A sine whose first sample already lies in the zero band still gets five markers.
        int markers = wave.hps.Count;
        wave.sinSteepness = 4f;
        wave.Sin();
        Assert.Equal(markers + 5, wave.hps.Count);

        // A last marker still outside the line (a triangle's end, 160 samples on) stops no turn.
        Play.Load("Game");
        wave = Play.Spin(KeyCode.Z);
        wave.triangleSteepness = 160;
        Play.Press(KeyCode.W, KeyCode.W);
        Play.Turn(wave, false);
        Assert.Equal(0, wave.NumofTriangle);
    }

    [Fact]
    public void HealthAtZeroEndsTheRound()
    {
        Play.Load("Game");
        Play.Spin(KeyCode.Z);
        // SetHealth applies a change, not a level: -100 from full reaches zero, and within 0.1 s
        // the bar is 0 wide and red, Player2Wins loads over Game, the wave and cursor are gone and
        // Push reaches 4.
        Play.Get<HealthManager>("P1Health").SetHealth(-100f);
        Engine.Wait(0.1f);
        Assert.Equal(0f, Play.Get<RectTransform>("P1Health").sizeDelta.x);
        Assert.Equal(Color.red, Play.Get<Image>("P1Health").color);
        Assert.Equal(new[] { "Game", "Player2Wins" }, SceneManager.loaded);
        Assert.Null(GameObject.Find("Wave"));
        Assert.Null(GameObject.Find("Cursor"));
        Assert.Equal(4, Play.Get<Animator>("Pillar1").parameters["Push"]);

        GameObject.Find("Pillar1").SendMessage("Fall");
        // Fall detaches Player1 from its parent, turns on gravity for it and the pillar, and
        // disables the pillar's animator.
        Assert.Null(GameObject.Find("Player1").transform.parent);
        Assert.True(Play.Get<Rigidbody>("Player1").useGravity);
        Assert.True(Play.Get<Rigidbody>("Pillar1").useGravity);
        Assert.False(Play.Get<Animator>("Pillar1").enabled);
    }

    [Fact]
    public void LightsFollowTheTurnAndSwingOnTheirTimer()
    {
        Play.Load("Game");
        Assert.Null(GameObject.Find("P1Light"));
        Play.Spin(KeyCode.Return);
        Assert.NotNull(GameObject.Find("P2Light"));
        Assert.Null(GameObject.Find("P1Light"));

        // Its first swing ended at 2 s; it now turns to its left angle, from 4 s to its right one.
        Transform spot = GameObject.Find("PlatformLight2").transform;
        float turn = spot.eulerAngles.y;
        Engine.Wait(1f);
        Assert.True(spot.eulerAngles.y < turn);
        turn = spot.eulerAngles.y;
        Engine.Wait(2f);
        Assert.True(spot.eulerAngles.y > turn);
    }

    [Fact]
    public void SpaceRaisesThePlatform()
    {
        Play.Load("Game");
        Play.Press(KeyCode.Space);
        Engine.Frame();
        Assert.Equal(new Vector3(0f, 2f, 0f), GameObject.Find("Platform").transform.position);
    }

    [Fact]
    public void ShootWaveFiresOneWaveThatFliesUntilItHits()
    {
        Play.Load("Game");
        ShootWave shooter = Play.Get<ShootWave>("Shooter");
        shooter.WaveComplete = true;
        // Setting WaveComplete by hand fires once in the next frame, which clears the flag; the
        // wave starts at z = -6, moves one unit a frame and is gone within 0.5 s.
        Engine.Frame();
        InstantiateWave shot = Assert.Single(Object.FindObjectsOfType<InstantiateWave>());
        Assert.Equal(new Vector3(0f, 0f, -6f), shot.transform.position);
        Assert.False(shooter.WaveComplete);
        Engine.Frame();
        Assert.Equal(new Vector3(0f, 0f, -5f), shot.transform.position);
        Engine.Wait(0.5f);
        Assert.Empty(Object.FindObjectsOfType<InstantiateWave>());
    }

    [Fact]
    public void ParticleHelpersStepVanishAndMakeNoise()
    {
        Play.Load("Game");
        ParticleSystem particles = Play.Get<ParticleSystem>("Embers");
        float time = particles.time;
        Engine.Wait(1f);
        // Particle time follows game time, one waited second adding one to three places; Smoke
        // lasts past 1 s but not to 3 s.
        Assert.Equal(time + 1f, particles.time, 3);
        Assert.NotNull(GameObject.Find("Smoke"));
        Engine.Wait(2f);
        Assert.Null(GameObject.Find("Smoke"));

        PerlinNoise a = new PerlinNoise { amplitude = 3f, frequency = 2f };
        PerlinNoise b = new PerlinNoise { amplitude = 3f, frequency = 2f };
        a.init();
        b.init();
        // Equal settings still give different values, so init gives each noise its own state; over
        // 20 s in 0.05 s steps every value stays within ±1.5, half the amplitude of 3.
        Assert.NotEqual(a.getValue(1f), b.getValue(1f));
        for (float t = 0f; t < 20f; t += 0.05f)
            Assert.InRange(a.getValue(t), -1.5f, 1.5f);
    }
}
