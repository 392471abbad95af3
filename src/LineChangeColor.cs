using UnityEngine;

/// <summary>
/// Picks a random colour for the menu wave every 1.5 seconds and redraws the sine each frame.
/// </summary>
public class LineChangeColor : MonoBehaviour
{
    private Renderer myRend;
    private TestWaveMenu myWave;

    private Color[] myColors = new Color[7];

    int randNum = 1;
    // Start is called before the first frame update
    void Start()
    {
        myWave = gameObject.GetComponent<TestWaveMenu>();
        myRend = gameObject.GetComponent<Renderer>();
        myColors[1] = Color.blue;
        myColors[2] = Color.red;
        myColors[3] = Color.green;
        myColors[0] = Color.magenta;
        myColors[4] = Color.cyan;
        myColors[5] = Color.magenta;
        myColors[6] = Color.yellow;

        InvokeRepeating("ChangeColor", 0.0f, 1.5f);

    }

    // Update is called once per frame
    void Update()
    {
        myWave.Sin();
    }

    void ChangeColor()
    {
        // The int overload excludes the upper bound, so the length reaches every slot.
        randNum = Random.Range(0, myColors.Length);
        myRend.material.color = myColors[randNum];
    }
}
