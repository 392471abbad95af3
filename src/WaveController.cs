/*
 * Scrolls a line each frame: every vertex takes its neighbour's height and the last vertex gets a
 * sine of its x times scale plus accumulated time times speed. scale drifts by a random walk, so
 * the wave slowly stretches and compresses.
 */
using UnityEngine;
using System;

public class WaveController : MonoBehaviour {
    private float totalTime;
    private float[] normalXPos;
    public float speed = 1f;
    public int numVerts = 50;
    public float test;
    private float freqVelocity;
    public float scale;
    private System.Random rand = new System.Random();

    // Use this for initialization
    void Start()
    {
        gameObject.GetComponent<LineRenderer>().numPositions = numVerts;
        normalXPos = new float[numVerts];
        scale = 1f;
        for (int i = 0; i < numVerts; i++)
        {
            gameObject.GetComponent<LineRenderer>().SetPosition(i, new Vector3(i * 0.1f, 0f, 0f));
            normalXPos[i] = i * 0.1f;
        }

    }
	
	// Update is called once per frame
	void Update () {
        // freqVelocity changes by a uniform step in [-0.0025, 0.0025) per frame, so scale drifts
        // smoothly rather than jumping.
        freqVelocity += ((float)rand.NextDouble() - 0.5f) * 0.005f;
        scale += freqVelocity * Time.deltaTime;
        for (int i = 0; i < gameObject.GetComponent<LineRenderer>().numPositions - 1; i++)
        {
            gameObject.GetComponent<LineRenderer>().SetPosition(i, new Vector3(normalXPos[i], gameObject.GetComponent<LineRenderer>().GetPosition(i + 1).y, 0f));
        }
        totalTime += Time.deltaTime * speed;
        gameObject.GetComponent<LineRenderer>().SetPosition(numVerts - 1, new Vector3(normalXPos[numVerts - 1], Mathf.Sin(normalXPos[numVerts - 1] * scale + totalTime), 0f));
    
        Controller();
    }

    private void Controller()
    {
        // test is the sine of the newest vertex's height, so it stays within about ±0.84.
        test = Mathf.Sin(Mathf.Sin(normalXPos[numVerts-1] * scale + totalTime));
    }
}
