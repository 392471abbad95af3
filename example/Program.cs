// The start: does the engine's part. Registers the build list, loads SCENE (by default the first of
// the list) and plays frames from the commands on standard input until it ends:
//   KEY [KEY ...]            those keys go down together and one frame runs
//   wait SECONDS             frames run with no key
//   send OBJECT METHOD       calls METHOD on the object's scripts, as a UI button or animation event does
//   set OBJECT FIELD VALUE   sets a field of the object's scripts, as an animation clip or the inspector does
//   show                     the loaded scenes, then each active object as a player would see it
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

Scenes.Register();
Application.quitting += () => Environment.Exit(0);
if (args.Length > 0)
    SceneManager.LoadScene(args[0]);
else
    SceneManager.LoadScene(0);

string line;
while ((line = Console.ReadLine()) != null)
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    try
    {
        if (words.Length == 0)
            continue;
        else if (words[0] == "wait")
            Engine.Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
        else if (words[0] == "send")
            Find(words[1]).SendMessage(words[2]);
        else if (words[0] == "set")
            Set(Find(words[1]), words[2], words[3]);
        else if (words[0] == "show")
            Show();
        else
            Engine.Frame(words.Select(Enum.Parse<KeyCode>).ToArray());
    }
    catch (Exception e)
    {
        Console.WriteLine("? " + e.Message);
    }
}

static GameObject Find(string name)
{
    return GameObject.Find(name) ?? throw new KeyNotFoundException("no active object " + name);
}

static void Set(GameObject go, string field, string value)
{
    foreach (MonoBehaviour script in go.GetComponents<MonoBehaviour>())
        if (script.GetType().GetField(field, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic) != null)
            Scenes.Set(script, field, value);
}

static void Show()
{
    Console.WriteLine("Scenes: " + string.Join(", ", SceneManager.loaded));
    foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
    {
        GameObject go = t.gameObject;
        List<string> parts = new List<string> { go.name, "at " + t.position, "turn " + t.eulerAngles };
        if (go.GetComponent<Text>() is Text text)
            parts.Add("text \"" + text.text + "\" colour " + text.color);
        if (go.GetComponent<Image>() is Image image)
            parts.Add("colour " + image.color);
        if (t is RectTransform rect)
            parts.Add("width " + rect.sizeDelta.x.ToString(CultureInfo.InvariantCulture));
        if (go.GetComponent<LineRenderer>() is LineRenderer lr)
        {
            // One bar a vertex, from -1 (lowest) to 1 (highest).
            char[] bars = new char[lr.numPositions];
            for (int i = 0; i < bars.Length; i++)
                bars[i] = "▁▂▃▄▅▆▇█"[Math.Clamp((int)Math.Round((lr.GetPosition(i).y + 1f) * 3.5f), 0, 7)];
            parts.Add("line " + new string(bars));
        }
        if (go.GetComponent<Renderer>() is Renderer rend && rend.material != null)
            parts.Add("material " + rend.material.name + " " + rend.material.color);
        if (go.GetComponent<Animator>() is Animator anim)
            parts.Add("animator" + (anim.enabled ? "" : " (off)") + string.Concat(anim.parameters.Select(p => " " + p.Key + "=" + p.Value)));
        if (go.GetComponent<Rigidbody>() is Rigidbody body && body.useGravity)
            parts.Add("gravity");
        if (go.GetComponent<ParticleSystem>() is ParticleSystem particles)
            parts.Add("particles " + particles.time.ToString("F2", CultureInfo.InvariantCulture) + " s");
        Console.WriteLine("  " + string.Join("  ", parts));
    }
}
