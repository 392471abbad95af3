/*
 * Shows three key presses, Q or W, across three icon slots, moving through a First, Second and
 * Third state machine run each frame through a dictionary. Each state marks its slot yellow,
 * writes the letter and moves to the next state. The third press also schedules ResetText for half
 * a second later, which greys all three icons, clears the letters and returns to the first slot.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerIcons : MonoBehaviour
{
    /// <summary>
    /// Needs three entries, each with an Image and a child Text, which Start and the states look
    /// up.
    /// </summary>
    [SerializeField]
    private GameObject[] myIcons = new GameObject[3];

    enum iconOrder
    {
        First,
        Second,
        Third
    }

    iconOrder curState;

    Dictionary<iconOrder, System.Action> ico = new Dictionary<iconOrder, System.Action>();

    Image curImage;

    Text text1;
    Text text2;
    Text text3;

    void Start()

    {

        text1 = myIcons[0].GetComponentInChildren<Text>();
        text2 = myIcons[1].GetComponentInChildren<Text>();
        text3 = myIcons[2].GetComponentInChildren<Text>();

        ico.Add(iconOrder.First, FirstState);
        ico.Add(iconOrder.Second, SecondState);
        ico.Add(iconOrder.Third, ThirdState);

    }

    // Update is called once per frame
    void Update()
    {
        ico[curState]();
    }

    void FirstState()
    {
        curImage = myIcons[0].GetComponent<Image>();
        if (Input.GetKeyDown(KeyCode.Q))
        {
            curImage.color = Color.yellow;

            text1.text = "Q";

            curState = iconOrder.Second;
        }
        // Both key checks run in the same call, so if Q and W go down in one frame, both act on
        // the same slot and the W is the letter that stays.
        if (Input.GetKeyDown(KeyCode.W))
        {
            curImage.color = Color.yellow;

            text1.text = "W";

            curState = iconOrder.Second;
        }
    }
    void SecondState()
    {
        curImage = myIcons[1].GetComponent<Image>();
        if (Input.GetKeyDown(KeyCode.Q))
        {
            curImage.color = Color.yellow;

            text2.text = "Q";

            curState = iconOrder.Third;
        }
        if (Input.GetKeyDown(KeyCode.W))
        {
            curImage.color = Color.yellow;

            text2.text = "W";

            curState = iconOrder.Third;
        }
    }
    void ThirdState()
    {
        curImage = myIcons[2].GetComponent<Image>();
        if (Input.GetKeyDown(KeyCode.Q))
        {
            curImage.color = Color.yellow;

            text3.text = "Q";

            // The state returns to First here, before the reset, so a press during the half-second
            // wait fills slot one and ResetText then clears it.
            curState = iconOrder.First;

            Invoke("ResetText", 0.5f);
        }
        if (Input.GetKeyDown(KeyCode.W))
        {
            curImage.color = Color.yellow;

            text3.text = "W";

            curState = iconOrder.First;

            Invoke("ResetText", 0.5f);
        }
    }

    /// <summary>
    /// Forces the state back to First and leaves every slot grey and empty, whatever was pressed in
    /// the meantime.
    /// </summary>
    void ResetText()
    {
        curImage = myIcons[0].GetComponent<Image>();
        curImage.color = Color.grey;

        curImage = myIcons[1].GetComponent<Image>();
        curImage.color = Color.grey;

        curImage = myIcons[2].GetComponent<Image>();
        curImage.color = Color.grey;

        curState = iconOrder.First;

        text1.text = string.Empty;
        text2.text = string.Empty;
        text3.text = string.Empty;
    }
}
