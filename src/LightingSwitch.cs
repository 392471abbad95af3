/*
 * After the GOM round is completed, each frame shows P1Light and hides P2Light while
 * TestWave.Player1 is true, and does the reverse otherwise; before completion it changes neither.
 */
using UnityEngine;

public class LightingSwitch : MonoBehaviour
{
    TestWave TW;
    GOM Barry;

    [SerializeField]
    GameObject Wave;
    [SerializeField]
    GameObject Skull;
    [SerializeField]
    GameObject P1Light;
    [SerializeField]
    GameObject P2Light;

    void Start()
    {
        TW = Wave.GetComponent<TestWave>();
        Barry = Skull.GetComponent<GOM>();
    }

    void Update()
    {
        if (TW.Player1 && Barry.completed == true)
        {
            P1Light.SetActive(true);
            P2Light.SetActive(false);
        }
        else if (TW.Player1 == false && Barry.completed == true)
        {
            P2Light.SetActive(true);
            P1Light.SetActive(false);
        }
    }
}
