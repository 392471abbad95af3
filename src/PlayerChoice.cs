using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Collects one player's wave picks from two keys and sends them to the shared TestWave in random
/// order.
/// </summary>
public class PlayerChoice : MonoBehaviour
{
    public TestWave wave;       // reference the test wave controller to show but not play waves yet
    public KeyCode sinKey;
    public KeyCode triKey;

    /// <summary>
    /// Each key press adds five picks, so a maxChoices that is not a multiple of 5 can be overshot.
    /// </summary>
    public int maxChoices;      // number of picks a player can make before sending
    public List<int> choices;

    public bool ready;          // When a player is ready to send their wave

    /// <summary>
    /// Static, so it is shared by every PlayerChoice. The first one to fill its picks clears it,
    /// and the other does not send.
    /// </summary>
    public static bool autoSend = false;

    System.Random rand = new System.Random();

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        GetChoices();

        if (Input.GetKeyDown(KeyCode.Space))
        {
            //hit Spot
            wave.TryHitSpot();
        }

    }

    // Handling penalties for players picking the wrong number of cards
    public void Penalize()
    {
    }

    // Send wave modifier picks to wave
    public void SendToWave()
    {
        // Penalize has no effect, so a wrong count is still sent.
        if (choices.Count != maxChoices)
        { Penalize(); }

        while (choices.Count > 0)
        {
            // Picks a random remaining entry. Modulo on a non-negative Next keeps the index in
            // range.
            int i = rand.Next() % choices.Count;
            switch (choices[i])
            {
                case 0:
                    wave.Sin();
                    wave.NumofSins++;
                    break;
                case 1:
                    wave.Triangle();
                    wave.NumofTriangle++;
                    break;
            }

            // Whitespace follows each segment, and unknown pick values still get one.
            wave.DoWhiteSpace();
            
            choices.RemoveAt(i);
        }
        
        ready = false;
    }

    // This should allow players to start/stop picking wave modifiers
    void GetChoices()
    {

        GetKeyChoices();

        // Picks count as ready when full, but they are only sent while autoSend is set.
        if (choices.Count >= maxChoices)
        {
            ready = true;

            if (autoSend)
            {
                SendToWave();
                autoSend = false;
            }
        }
    }

    void GetKeyChoices()
    {
        // No new picks are taken once full or ready. Note that SendToWave clears ready, which lets
        // picking start again.
        if (choices.Count >= maxChoices || ready == true)
            return;

        if (Input.GetKeyDown(sinKey))
            for(int i =0; i < 5; i++)
                choices.Add(0);
        else if (Input.GetKeyDown(triKey))
            for (int i = 0; i < 5; i++)
                choices.Add(1);
    }
}
