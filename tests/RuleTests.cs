/*
 * Pins the mechanisms the job tests rest on, each test starting from a fresh Game load: the health
 * bar's thresholds and cap, Calculate's arithmetic, pick batching and sending, the hit windows,
 * the skull's lock and the turn handover. Values are driven directly, so each expected number can
 * be traced by hand.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The rules that the jobs rest on, related cases together.
/// </summary>
public class RuleTests
{
    [Fact]
    public void HealthBarStatesMoveOneStepAFrame()
    {
        Play.Load("Game");
        HealthManager health = Play.Get<HealthManager>("P1Health");
        Image bar = Play.Get<Image>("P1Health");
        Animator pillar = Play.Get<Animator>("Pillar1");
        // Subtracting 39 from 100 leaves 61, which the bar width matches; the bar stays green and
        // Push counts 1.
        health.SetHealth(-39f);
        Engine.Wait(0.1f);
        Assert.Equal(Color.green, bar.color);
        Assert.Equal(61f, Play.Get<RectTransform>("P1Health").sizeDelta.x);
        Assert.Equal(1, pillar.parameters["Push"]);

        health.SetHealth(-1f);
        // Health drops to 60 at once, but yellow shows only on the second frame, because the bar's
        // state moves one step a frame.
        Engine.Frame();
        Assert.Equal(Color.green, bar.color);
        Engine.Frame();
        Assert.Equal(Color.yellow, bar.color);

        health.SetHealth(-30f);
        // 60 - 30 = 30 turns the bar red and sets Push to 2, but no winner scene loads while
        // health is above zero.
        Engine.Wait(0.1f);
        Assert.Equal(Color.red, bar.color);
        Assert.Equal(2, pillar.parameters["Push"]);
        Assert.Equal(new[] { "Game" }, SceneManager.loaded);

        // Rising, 31 is yellow again and 61 green; adding 200 is capped at 100.
        health.SetHealth(1f);
        Engine.Wait(0.1f);
        Assert.Equal(Color.yellow, bar.color);
        health.SetHealth(30f);
        Engine.Wait(0.1f);
        Assert.Equal(Color.green, bar.color);
        health.SetHealth(200f);
        Engine.Wait(0.1f);
        Assert.Equal(Color.green, bar.color);
        Assert.Equal(100f, health.GetHealth());
    }

    [Fact]
    public void CalculateTurnsRatiosIntoAttackAndHealth()
    {
        Play.Load("Game");
        TestWave wave = Play.Spin(KeyCode.Z);
        HealthManager p1 = Play.Get<HealthManager>("P1Health");
        HealthManager p2 = Play.Get<HealthManager>("P2Health");
        p1.SetHealth(-50f);
        wave.NumofSins = 2;
        wave.SucceededSins = 8;
        wave.NumofTriangle = 1;
        wave.SucceededTriangle = 3;
        wave.Calculate();
        // Player 2 loses 40 scaled by 0.8 (8 succeeded of two sines at five markers each), player
        // 1 gains 10 from 50, and every counter resets.
        Assert.Equal(100f - 40f * 0.8f, p2.GetHealth(), 3);
        Assert.Equal(50f + 10f, p1.GetHealth(), 3);
        Assert.Equal(0, wave.NumofSins + wave.SucceededSins + wave.NumofTriangle + wave.SucceededTriangle);

        // Player 2's turn, with no triangles picked: their ratio is skipped.
        wave.Player1 = false;
        wave.NumofSins = 1;
        wave.SucceededSins = 5;
        wave.SucceededTriangle = 2;
        wave.Calculate();
        // 5 of one sine's five markers is a full ratio, so player 1 loses all 40, going from 60 to
        // 20; with NumofTriangle 0, SucceededTriangle 2 heals nothing and player 2 stays at 68.
        Assert.Equal(60f - 40f, p1.GetHealth(), 3);
        Assert.Equal(68f, p2.GetHealth(), 3);
    }

    [Fact]
    public void PicksComeInFivesUpToTheMaximumAndAreSentOnce()
    {
        Play.Load("Game");
        PlayerChoice p1 = Play.Get<PlayerChoice>("P1Choice");
        PlayerChoice p2 = Play.Get<PlayerChoice>("P2Choice");
        Play.Press(KeyCode.Q);
        Assert.Equal(new[] { 0, 0, 0, 0, 0 }, p1.choices);
        Play.Press(KeyCode.W, KeyCode.Q, KeyCode.I, KeyCode.I);
        Assert.Equal(new[] { 0, 0, 0, 0, 0, 1, 1, 1, 1, 1 }, p1.choices);
        Assert.True(p1.ready);

        PlayerChoice.autoSend = true;
        // The autoSend frame sends player 1's picks once: the list empties, ready clears and
        // autoSend is consumed.
        Engine.Frame();
        Assert.Empty(p1.choices);
        Assert.False(p1.ready);
        Assert.Equal(10, p2.choices.Count);
        Assert.False(PlayerChoice.autoSend);

        p1.ready = true;
        Play.Press(KeyCode.Q);
        Assert.Empty(p1.choices);
    }

    [Fact]
    public void TapsHitNearMarkersCostNearMissesAndPassedMarkersAreMissed()
    {
        Play.Load("Game");
        TestWave wave = Play.Spin(KeyCode.Z);
        Play.Press(KeyCode.Q, KeyCode.Q);
        Play.Until(() => wave.hps[0].obj != null && Play.Distance(wave.hps[0].obj, wave) <= 1.2f);
        GameObject first = wave.hps[0].obj;
        GameObject second = wave.hps[1].obj;
        // At 1.2 from the cursor a tap is a near miss: SucceededSins drops to -1 and the marker
        // stays unhit.
        wave.TryHitSpot();
        Assert.Equal(-1, wave.SucceededSins);
        Assert.Equal(0, first.GetComponent<HitSpotScript>().Hit);

        Play.Until(() => Play.Distance(first, wave) <= 0.6f);
        // Within 0.6 the tap hits, bringing SucceededSins back to 0; the Hit material shows a
        // frame later.
        wave.TryHitSpot();
        Assert.Equal(0, wave.SucceededSins);
        Assert.Equal(1, first.GetComponent<HitSpotScript>().Hit);
        Engine.Frame();
        Assert.Equal("Hit", first.GetComponent<Renderer>().material.name);

        Play.Until(() => second.GetComponent<HitSpotScript>().Hit != 0);
        // An untapped marker gets Hit 2 once it lies more than 0.6 past the cursor, and it shows
        // Missed a frame later.
        Assert.Equal(2, second.GetComponent<HitSpotScript>().Hit);
        Assert.True(second.transform.position.z + 0.6f < wave.cursor.transform.position.z);
        Engine.Frame();
        Assert.Equal("Missed", second.GetComponent<Renderer>().material.name);

        // The last marker's passing ends the turn.
        Play.Until(() => wave.hps.Count == 0);
        Assert.Equal(0, wave.NumofSins);
    }

    [Fact]
    public void SkullIgnoresEarlyTurnsAndPicksEitherWay()
    {
        Play.Load("Game");
        GOM skull = Play.Get<GOM>("Skull");
        // During the 2.5 s lock, 18 turns leave the skull unturned; after the lock, 17 fall short
        // and the 18th picks player 2.
        for (int i = 0; i < 18; i++)
            Play.Press(KeyCode.Return);
        Assert.Equal(0f, skull.transform.rotation.y);
        Engine.Wait(2.5f);
        for (int i = 0; i < 17; i++)
            Play.Press(KeyCode.Return);
        Assert.False(skull.completed);
        Play.Press(KeyCode.Return);
        Assert.Equal(2, skull.GetStart());
        Assert.NotNull(GameObject.Find("P2Start"));

        // Player 2 starting: the skull laughs and the wave flips once, after its own first flip.
        Engine.Wait(1f);
        Assert.Equal(true, Play.Get<Animator>("Skull").parameters["Laugh"]);
        Assert.False(Play.Get<TestWave>("Wave").Player1);
    }

    [Fact]
    public void TurnPassesOnceTheOtherPlayerIsReady()
    {
        Play.Load("Game");
        TestWave wave = Play.Spin(KeyCode.Z);
        Play.Press(KeyCode.Q, KeyCode.Q);
        Play.Turn(wave, false);
        // Player 2 has no picks yet, so a second after player 1's markers are gone it is still
        // player 1's turn.
        Engine.Wait(1f);
        Assert.True(wave.Player1);

        float cursor = wave.cursor.transform.position.z;
        float arrow = wave.cursor.transform.GetChild(0).eulerAngles.y;
        Play.Press(KeyCode.I, KeyCode.O);
        Play.Until(() => !wave.Player1);
        Assert.Equal(5, wave.NumofSins);
        Assert.Equal(5, wave.NumofTriangle);
        Assert.Empty(wave.p2.choices);
        Engine.Wait(0.04f);
        Assert.Equal(cursor - 0.1f, wave.cursor.transform.position.z, 3);
        Assert.Equal(arrow - 180f, wave.cursor.transform.GetChild(0).eulerAngles.y, 3);
    }
}
