using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in keeps global state: one test at a time, each from a fresh load.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the example's scenes as a player would: loads one, presses keys and runs frames.
/// </summary>
static class Play
{
    public static void Load(string scene)
    {
        Scenes.Register();
        PlayerChoice.autoSend = false;
        SceneManager.LoadScene(scene);
        Engine.Frame();
    }

    public static T Get<T>(string name) where T : Component
    {
        return GameObject.Find(name).GetComponent<T>();
    }

    public static void Press(params KeyCode[] keys)
    {
        foreach (KeyCode key in keys)
            Engine.Frame(key);
    }

    /// <summary>
    /// Turns the skull with one key, once its lock is off, until it picks; then one frame more,
    /// which shows the wave.
    /// </summary>
    public static TestWave Spin(KeyCode key)
    {
        GOM skull = Get<GOM>("Skull");
        Engine.Wait(2.5f);
        for (int i = 0; i < 40 && !skull.completed; i++)
            Engine.Frame(key);
        Engine.Frame();
        return Get<TestWave>("Wave");
    }

    public static void Until(System.Func<bool> done)
    {
        for (int i = 0; i < 5000 && !done(); i++)
            Engine.Frame();
    }

    public static float Distance(GameObject marker, TestWave wave)
    {
        return Mathf.Abs(marker.transform.position.z - wave.cursor.transform.position.z);
    }

    /// <summary>
    /// Runs frames until the wave has no markers left, pressing Space as a marker reaches the
    /// cursor when hitting.
    /// </summary>
    public static void Turn(TestWave wave, bool hitting)
    {
        for (int i = 0; i < 5000 && wave.hps.Count > 0; i++)
        {
            bool near = wave.hps.Any(h => h.obj != null && h.obj.GetComponent<HitSpotScript>().Hit == 0 && Distance(h.obj, wave) <= 0.3f);
            if (hitting && near)
                Engine.Frame(KeyCode.Space);
            else
                Engine.Frame();
        }
    }
}
