/*
 * Lets keys drive the scrolling wave without turns or scoring: 1, 2 and 3 queue a sine, triangle
 * or sawtooth in Commands followed by a flat gap, and space reverses the direction. Presses are
 * latched in Update and taken by FixedUpdate, which shifts every vertex height one place and feeds
 * the next queued sample in at the last vertex, at the pace set by speed. HitPoint markers are
 * recorded with their vertex index and counted down with each advance.
 */
using UnityEngine;
using System.Collections.Generic;

public class TestWaveMenu : MonoBehaviour {
    private float[] normalXPos;
    public float speed = 1f;
    public int numVerts = 50;
    public float test;
    private LineRenderer lr;
    public List<float> Commands;
    private int countDown;
    public int triangleSteepness;
    public int sawToothSteepness;
    public float sinSteepness;
    public float whiteSpaceMultiplier;
    public struct HitPoint
    {
        public GameObject obj;
        public int index;
    }
    public List<HitPoint> hps = new List<HitPoint>();
    public bool Player1 = true;
    // Key-down holds for one frame, which can run no fixed step or several, so presses are kept
    // here until the next fixed step takes them.
    private bool spaceDown, alpha1Down, alpha2Down, alpha3Down;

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

        // Start replaces Commands with an empty list, so values set in the inspector are dropped.
        Commands = new List<float>();
        if (speed > 1f)
        {
            countDown = (int)speed;
        }
    }

    private void Update()
    {
        spaceDown |= Input.GetKeyDown(KeyCode.Space);
        alpha1Down |= Input.GetKeyDown(KeyCode.Alpha1);
        alpha2Down |= Input.GetKeyDown(KeyCode.Alpha2);
        alpha3Down |= Input.GetKeyDown(KeyCode.Alpha3);
    }

    private void FixedUpdate()
    {
        // Reversal happens before any shapes are queued this step; the new x order appears on the
        // next advance.
        if (spaceDown)
            SwitchDirection();

        bool comm = false;

        // Several keys in one step queue their shapes in the order sine, triangle, sawtooth,
        // followed by a single block of flat samples.
        if (alpha1Down)
        {
            Sin();
            comm = true;
        }
        if (alpha2Down)
        {
            Triangle();
            comm = true;
        }
        if (alpha3Down)
        {
            SawTooth();
            comm = true;
        }
        spaceDown = alpha1Down = alpha2Down = alpha3Down = false;


        // Adds ceil(speed * whiteSpaceMultiplier) zeros as a gap, since the integer counter runs
        // while below the float product.
        if (comm)
        {
            for (int i = 0; i < speed * whiteSpaceMultiplier; i++)
                Commands.Add(0);
        }

        

        // One advance every (int)speed fixed steps when speed exceeds 1, otherwise every step.
        if (countDown-- > 1)
            return;


        if (speed > 1f)
        {
            countDown = (int)speed;
        }
        for (int i = 0; i < lr.numPositions - 1; i++)
        {
            lr.SetPosition(i, new Vector3(normalXPos[i], lr.GetPosition(i + 1).y, 0f));
        }



        // An empty queue feeds 0, keeping the line flat between shapes.
        if (Commands.Count == 0)
        {
            Commands.Add(0);
        }
        float y = Commands[0];
        Commands.RemoveAt(0);





        lr.SetPosition(numVerts - 1, new Vector3(normalXPos[numVerts - 1], y, 0f));


        // Marker indices count down with each advance so they keep tracking their sample's vertex;
        // an entry whose object exists has it destroyed once its index falls below 0, and entries
        // stay in the list.
        for (int i = 0; i < hps.Count; i++)
        {
            HitPoint hp = hps[i];
            hp.index -= 1;
            if (hp.obj != null && hp.index < 0)
            {
                Destroy(hp.obj);
            }
            hps[i] = hp;
        }


        Controller();
    }

    /// <summary>
    /// Reverses normalXPos by swapping mirrored pairs and flips Player1; it tells no player and
    /// turns no cursor.
    /// </summary>
    private void SwitchDirection()
    {
        for (int i = 0; i < numVerts / 2; i++)
        {
            float temp = normalXPos[numVerts - i - 1];
            normalXPos[numVerts - i - 1] = normalXPos[i];
            normalXPos[i] = temp;
        }

        Player1 = !Player1;
    }

    private void Controller()
    {
        Vector3 pos = lr.GetPosition(numVerts / 2);
        pos.z -= 0.1f;
    }

    private void HitSpotMissed()
    {
        if (Player1)
        {
            for (int i = 0; i < hps.Count; i++)
            {
            }
        }
    }

    public void Sin()
    {
        HitPoint hs = new HitPoint();
        bool first = false;
        bool second = false;
        bool third = true;
        float t = 0;

        hs.index = Commands.Count + numVerts - 1;
        hps.Add(hs);
        while (t < Mathf.PI * 2)
        {
            t += Time.deltaTime * sinSteepness;
            float val = Mathf.Sin(t);
            if (!third && val < 0.1f && val > -0.1f)
            {
                hs.index = Commands.Count + numVerts;
                hps.Add(hs);
                third = true;
            }

            // The peak marker needs a value above 0.999, a narrower band than the trough's -0.995.
            if(!first && val > 0.999f)
            {
                hs.index = Commands.Count + numVerts;
                hps.Add(hs);
                first = true;
                third = false;
            }
            if(!second && val <= -0.995f)
            {
                hs.index = Commands.Count + numVerts;
                hps.Add(hs);
                second = true;
                third = false;
            }
            Commands.Add(val);
        }
        Commands[Commands.Count - 1] = 0;
    }
    public void Triangle()
    {
        HitPoint hs = new HitPoint();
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
    public void SawTooth()
    {
        HitPoint hs = new HitPoint();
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
}
