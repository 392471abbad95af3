/*
 * Runs a scrolling wave on a LineRenderer shared by two alternating players. Shape methods append
 * height samples to the Commands queue and register HitPoint markers whose index names the vertex
 * each will reach; FixedUpdate shifts all heights one vertex, feeds the next sample in at the last
 * vertex and counts marker indices down. A space press scores markers near the cursor at the
 * middle vertex, passed markers are flagged as missed, and when the last one passes Calculate
 * sends hit ratios to the active player's ValueHolder. Turns pass only when the queue is empty and
 * no markers remain.
 */
using UnityEngine;
using System.Collections.Generic;

public class TestWave : MonoBehaviour {
    public PlayerChoice p1;
    public PlayerChoice p2;

    public GameObject cursor;
    /// <summary>
    /// Local x of each vertex, i * 0.1 at start; SwitchDirection reverses the array so the same
    /// scrolling runs the other way on screen.
    /// </summary>
    private float[] normalXPos;
    public float speed = 1f;
    public int numVerts = 150;
    public float test;
    private LineRenderer lr;
    private int countDown;
    /// <summary>
    /// Queue of heights waiting to enter the line, one per advance; index 0 is the next to enter.
    /// </summary>
    public List<float> Commands = new List<float>();
    public int triangleSteepness;
    public int sawToothSteepness;
    public float sinSteepness;
    public float whiteSpaceMultiplier;
    /// <summary>
    /// Marker counts per shape. Calculate divides by these counts to turn hits into ratios.
    /// </summary>
    public enum HitSpotCount
    {
        Triangle = 3,
        SawTooth = 4,
        Sin = 5
    };
    public GameObject hitPointPrefab;
    public List<HitPoint> hps = new List<HitPoint>();
    /// <summary>
    /// A marker tied to one queued sample. index is the vertex that sample occupies now, or will
    /// once it enters; obj is created when index comes into 0..numVerts-1 and destroyed once it
    /// drops below 0. Being a struct, each Add stores its own copy, so shape methods reuse one
    /// local and only change index between adds.
    /// </summary>
    public struct HitPoint
    {
        public GameObject obj;
        public int index;
        public LineType Type;
    }
    /// <summary>
    /// True while player 1 has the turn; it picks which side HitSpotMissed checks, which
    /// ValueHolder Calculate updates and which player SwitchDirection asks to send.
    /// </summary>
    public bool Player1 = false;
    /// <summary>
    /// Copy of the waiting player's ready flag from the last advance; it only takes effect when the
    /// queue runs empty and no markers remain.
    /// </summary>
    private bool shouldSwitch = false;
    public int NumofSins = 0;
    public int NumofTriangle = 0;
    public int NumofSawTooth = 0;

    public int SucceededSins = 0;
    public int SucceededTriangle = 0;
    public int SucceededSawTooth = 0;

    public float SinsRatio = 0;
    public float TriangleRatio = 0;
    public float SawToothRatio = 0;


    public enum LineType
    {
        Sin,
        Triangle,
        SawTooth
    };

    public ValueHolder P1;
    public ValueHolder P2;
    // Key-down holds for one frame, which can run no fixed step or several, so a press is kept
    // here until the next fixed step takes it.
    private bool spaceDown;

    // Use this for initialization
    void Start()
    {
        lr = GetComponent<LineRenderer>();
        lr.numPositions = numVerts;
        normalXPos = new float[numVerts];
        for (int i = 0; i < numVerts; i++)
        {
            lr.SetPosition(i, new Vector3(i * 0.1f, 0f, 0f));
            normalXPos[i] = i * 0.1f;
        }

        // With speed above 1 the line advances once every (int)speed fixed steps; otherwise
        // countDown starts at 0 and the line advances every step.
        if(speed > 1f)
        {
            countDown = (int)speed;
        }
        // Player1 starts false, so this first call makes it true, calls p1.SendToWave and reverses
        // the x layout set up above.
        SwitchDirection();
    }

    private void Update()
    {
        spaceDown |= Input.GetKeyDown(KeyCode.Space);
    }

    private void FixedUpdate()
    {
        // The press is taken before Controller moves the cursor, so scoring uses the cursor
        // position from the previous step.
        if (spaceDown)
        {
            spaceDown = false;
            TryHitSpot();
        }

        // Cursor placement and miss checks run on every fixed step, even on steps where the line
        // does not advance.
        Controller();

        HitSpotMissed();
        // Post-decrement test. Example with speed 3: countDown 3 returns and becomes 2, 2 returns
        // and becomes 1, then 1 fails, drops to 0 and the line advances before being set back to
        // 3, so one advance per three steps.
        if (countDown-- > 1)
            return;
        if (speed > 1f)
        {
            countDown = (int)speed;
        }
        // Each vertex takes the height of the next one while keeping its own x, so the shape moves
        // one vertex along; the last vertex is set separately below.
        for (int i = 0; i < lr.numPositions - 1; i++)
        {
            lr.SetPosition(i, new Vector3(normalXPos[i], lr.GetPosition(i+1).y, 0f));
        }
        // An empty queue feeds flat zeros, and only in this state, with every marker gone and the
        // other player ready, does the turn pass.
        if(Commands.Count == 0)
        {
            Commands.Add(0);
            if (hps.Count == 0 && shouldSwitch)
            {
                SwitchDirection();
                shouldSwitch = false;
            }
        }
        float y = Commands[0];
        Commands.RemoveAt(0);
        lr.SetPosition(numVerts - 1, new Vector3(normalXPos[numVerts - 1], y, 0f));


        // Every marker index moves down one with the shift above. A marker whose index falls below
        // 0 is destroyed and removed, and i steps back so the entry sliding into its slot is not
        // skipped.
        for (int i = 0; i < hps.Count; i++)
        {
            HitPoint hp = hps[i];
            hp.index -= 1;
            if (hp.obj != null && hp.index < 0)
            {
                Destroy(hp.obj);
                hps.RemoveAt(i);
                i--;
                continue;
            }
            if(hp.index < numVerts && hp.obj == null && hp.index >= 0)
            {
                hp.obj = Instantiate(hitPointPrefab);
            }
            if (hp.obj != null && hp.index > 0 && hp.index < numVerts)
            {
                Vector3 vertex = lr.GetPosition(hp.index);
                // A Vector4 with w = 1 makes the matrix apply translation too, turning the local
                // vertex into a world point.
                hp.obj.transform.position = transform.localToWorldMatrix * new Vector4(vertex.x, vertex.y, vertex.z, 1f);
            }
            // The struct was copied out of the list, so the changed copy has to be written back.
            hps[i] = hp;
        }
        if (Player1)
        {
            shouldSwitch = p2.ready;
        }
        else
        {
            shouldSwitch = p1.ready;
        }
    }

    public void DoWhiteSpace()
    {
        for (int i = 0; i < speed * whiteSpaceMultiplier; i++)
            Commands.Add(0);
    }

    /// <summary>
    /// Reverses normalXPos in place by swapping mirrored pairs; with an odd numVerts the middle
    /// entry stays. The new order shows on the next advance. Then the turn flips, the new active
    /// player is told to send, and the cursor's first child turns 180 degrees about y.
    /// </summary>
    public void SwitchDirection()
    {
        for (int i = 0; i < numVerts / 2; i++)
        {
            float temp = normalXPos[numVerts - i - 1];
            normalXPos[numVerts - i - 1] = normalXPos[i];
            normalXPos[i] = temp;
        }

        Player1 = !Player1;
        if(Player1)
        {
            p1.SendToWave();
        }
        else
        {
            p2.SendToWave();
        }
        cursor.transform.GetChild(0).GetComponent<Transform>().Rotate(new Vector3(0f, 1f, 0f), 180);
    }

    private void Controller()
    {
        // The cursor sits on the middle vertex, numVerts / 2, pulled 0.1 along local z, and
        // follows that vertex's height as the wave moves.
        Vector3 pos = lr.GetPosition(numVerts / 2);
        pos.z -= 0.1f;
        cursor.transform.position = transform.localToWorldMatrix * new Vector4(pos.x, pos.y, pos.z, 1f);
    }

    /// <summary>
    /// Scoring uses world z distance between marker and cursor. A marker's Hit is 0 while pending,
    /// 1 once scored and 2 once passed.
    /// </summary>
    public void TryHitSpot()
    {
        bool HitNegative = false;

        for (int i = 0; i < hps.Count; i++)
        {
            if (hps[i].obj != null)
            {
                float dis = Mathf.Abs(hps[i].obj.transform.position.z - cursor.transform.position.z);
                // Within 0.6, the first pending marker found is scored for its shape, the matching
                // sound plays and the scan stops, so one press scores at most one marker.
                if (dis <= 0.6f)
                {
                    if (hps[i].obj.gameObject.GetComponent<HitSpotScript>().Hit == 0)
                    {
                        hps[i].obj.gameObject.GetComponent<HitSpotScript>().Hit = 1;
                        if (hps[i].Type == LineType.Sin)
                        {
                            SucceededSins++;
                            GetComponent<WaveSounds>().PlaySound(0);
                        }
                        else if (hps[i].Type == LineType.Triangle)
                        {
                            SucceededTriangle++;
                            GetComponent<WaveSounds>().PlaySound(1);
                        }
                        else if (hps[i].Type == LineType.SawTooth)
                        {
                            SucceededSawTooth++;
                            GetComponent<WaveSounds>().PlaySound(2);
                        }
                        break;
                    }
                }


                // A pending marker between 0.6 and 1.2 away costs its shape one success;
                // HitNegative limits this to one penalty per press.
                if (!HitNegative)
                {
                    if (hps[i].obj.gameObject.GetComponent<HitSpotScript>().Hit == 0 && dis <= 1.2f && dis > 0.6f)
                    {
                        if (hps[i].Type == LineType.Sin)
                        {
                            SucceededSins--;
                        }
                        else if (hps[i].Type == LineType.Triangle)
                        {
                            SucceededTriangle--;
                        }
                        else if (hps[i].Type == LineType.SawTooth)
                        {
                            SucceededSawTooth--;
                        }
                        HitNegative = true;
                    }
                }



            }
        }
    }
    /// <summary>
    /// The passing test depends on the turn because the wave flows opposite ways: for player 1 a
    /// marker has passed once it is more than 0.6 below the cursor in z, for player 2 once it is
    /// more than 0.5 above.
    /// </summary>
    private void HitSpotMissed()
    {
        if (Player1)
        {
            for (int i = 0; i < hps.Count; i++)
            {
                if (hps[i].obj != null)
                {
                    HitSpotScript hss = hps[i].obj.gameObject.GetComponent<HitSpotScript>();
                    if (hps[i].obj.transform.position.z + 0.6f < cursor.transform.position.z && (hss.Hit == 0))
                    {
                        hss.Hit = 2;
                    }
                }
            }

            // This check repeats each fixed step until the marker is removed, but later calls find
            // the shape counts reset to 0 and pass nothing on.
            if(hps.Count == 1 && hps[0].obj != null)
            {
                // A last marker that has not yet entered the line has no object and waits for
                // one.
                if (hps[0].obj.gameObject.GetComponent<HitSpotScript>().transform.position.z + 0.6f < cursor.transform.position.z)
                {
                    Calculate();
                }
            }
        }
        else
        {
            for (int i = 0; i < hps.Count; i++)
            {
                if (hps[i].obj != null)
                {
                    HitSpotScript hss = hps[i].obj.gameObject.GetComponent<HitSpotScript>();
                    if (hps[i].obj.transform.position.z - 0.5f > cursor.transform.position.z && (hss.Hit == 0))
                    {
                        hss.Hit = 2;
                    }
                }
            }

            if (hps.Count == 1 && hps[0].obj != null)
            {
                if (hps[0].obj.gameObject.GetComponent<HitSpotScript>().transform.position.z - 0.6f > cursor.transform.position.z)
                {
                    Calculate();
                }
            }
        }
    }

    /// <summary>
    /// Samples one period of sin(t) with t stepping by Time.deltaTime * sinSteepness; with
    /// deltaTime 0.02 and steepness 5 the step is 0.1, giving about 63 samples.
    /// </summary>
    public void Sin()
    {
        HitPoint hs = new HitPoint();
        hs.Type = LineType.Sin;
        bool first = false;
        bool second = false;
        bool third = true;
        float t = 0;

        // The - 1 points the first marker at the sample queued just before the shape.
        hs.index = Commands.Count + numVerts - 1;
        hps.Add(hs);
        while (t < Mathf.PI * 2)
        {
            t += Time.deltaTime * sinSteepness;
            float val = Mathf.Sin(t);
            // third arms after each extreme, so the zero band marks once after the peak and once
            // after the trough. With the start, peak and trough that gives 5 markers in total,
            // which matches HitSpotCount.Sin.
            if (!third && val < 0.1f && val > -0.1f)
            {
                hs.index = Commands.Count + numVerts;
                hps.Add(hs);
                third = true;
            }

            // Peak and trough markers need a sample within 0.005 of ±1, so the step must be small
            // enough to land there.
            if (!first && val > 0.995f)
            {

                // Commands.Count + numVerts names the sample about to be added: it is dequeued on
                // advance Count + 1 and lands on vertex numVerts - 1, where the index has counted
                // down to the same value.
                hs.index = Commands.Count + numVerts;
                hps.Add(hs);
                first = true;

                third = false;
            }
            if (!second && val <= -0.995f)
            {
                hs.index = Commands.Count + numVerts;
                hps.Add(hs);
                second = true;
                third = false;
            }
            Commands.Add(val);
        }
        // The final sample is forced to 0 so the line returns to its base height after the shape.
        Commands[Commands.Count - 1] = 0;
    }
    /// <summary>
    /// Example with steepness 4: samples 0, 0.25, 0.5, 0.75, 1, 0.75, 0.5, 0.25, with markers on
    /// the first 0, on the 1 and on the sample that follows the shape.
    /// </summary>
    public void Triangle()
    {
        HitPoint hs = new HitPoint();
        hs.Type = LineType.Triangle;
        int step = triangleSteepness;
        float change = 1f / step;
        float nextNum = 0;

        hs.index = Commands.Count + numVerts;
        hps.Add(hs);
        for (int i = 0; i < step; i++)
        {
            Commands.Add(nextNum);
            nextNum += change;
        }
        hs.index = Commands.Count + numVerts;
        hps.Add(hs);
        for (int i = 0; i < step; i++)
        {
            Commands.Add(nextNum);
            nextNum -= change;
        }
        hs.index = Commands.Count + numVerts;
        hps.Add(hs);
    }
    public void InvertedTriangle()
    {
        HitPoint hs = new HitPoint();
        hs.Type = LineType.Triangle;
        int step = triangleSteepness;
        float change = 1f / step;
        float nextNum = 0;
        hs.index = Commands.Count + numVerts;
        hps.Add(hs);
        for (int i = 0; i < step; i++)
        {
            Commands.Add(nextNum);
            nextNum -= change;
        }
        hs.index = Commands.Count + numVerts;
        hps.Add(hs);
        for (int i = 0; i < step; i++)
        {
            Commands.Add(nextNum);
            nextNum += change;
        }
        hs.index = Commands.Count + numVerts;
        hps.Add(hs);
    }
    /// <summary>
    /// A rising ramp, 10 flat samples, a falling ramp, then a 0. The four markers match
    /// HitSpotCount.SawTooth.
    /// </summary>
    public void SawTooth()
    {
        HitPoint hs = new HitPoint();
        hs.Type = LineType.SawTooth;
        int step = sawToothSteepness;
        float change = 1f / step;
        float nextNum = 0;
        hs.index = Commands.Count + numVerts;
        hps.Add(hs);
        for (int i = 0; i < step; i++)
        {
            Commands.Add(nextNum);
            nextNum += change;
        }
        // The - 1 points this marker at the last sample of the rise rather than the first flat
        // one.
        hs.index = Commands.Count + numVerts - 1;
        hps.Add(hs);
        for (int i = 0; i < 10; i++)
        {
            Commands.Add(0);
        }
        nextNum = 0;
        hs.index = Commands.Count + numVerts;
        hps.Add(hs);
        for (int i = 0; i < step; i++)
        {
            Commands.Add(nextNum);
            nextNum -= change;
        }
        hs.index = Commands.Count + numVerts - 1;
        hps.Add(hs);
        Commands.Add(0);
    }
    /// <summary>
    /// Each ratio is successes over markers sent, per-shape marker count times shapes sent.
    /// Example: 2 sines with 7 hits give 7 / (5 * 2) = 0.7; penalties can push a ratio below 0.
    /// </summary>
    public void Calculate()
    {
        SinsRatio = SucceededSins / ((float)HitSpotCount.Sin * NumofSins);
        TriangleRatio = SucceededTriangle / ((float)HitSpotCount.Triangle * NumofTriangle);
        SawToothRatio = SucceededSawTooth / ((float)HitSpotCount.SawTooth * NumofSawTooth);

        if(Player1)
        {
            // With a count of 0 the float division gives NaN or infinity, and these guards keep it
            // from the ValueHolder. Sine ratios feed attack, triangle ratios feed health.
            if(NumofSins > 0)
            {
                P1.UpdateAttack(SinsRatio);
            }
            if (NumofTriangle > 0)
            {
                P1.UpdateHealth(TriangleRatio);
            }
        }
        else
        {
            if (NumofSins > 0)
            {
                P2.UpdateAttack(SinsRatio);
            }
            if (NumofTriangle > 0)
            {
                P2.UpdateHealth(TriangleRatio);
            }
        }

        NumofSins = 0;
        NumofTriangle = 0;
        NumofSawTooth = 0;

        SucceededSins = 0;
        SucceededTriangle = 0;
        SucceededSawTooth = 0;

        SinsRatio = 0;
        TriangleRatio = 0;
        SawToothRatio = 0;
    }
}
