using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Player2Icons : MonoBehaviour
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
        if (Input.GetKeyDown(KeyCode.I))
        {
            curImage.color = Color.yellow;

            text1.text = "I";

            curState = iconOrder.Second;
        }
        if (Input.GetKeyDown(KeyCode.O))
        {
            curImage.color = Color.yellow;

            text1.text = "O";

            curState = iconOrder.Second;
        }
    }
    void SecondState()
    {
        curImage = myIcons[1].GetComponent<Image>();
        if (Input.GetKeyDown(KeyCode.I))
        {
            curImage.color = Color.yellow;

            text2.text = "I";

            curState = iconOrder.Third;
        }
        if (Input.GetKeyDown(KeyCode.O))
        {
            curImage.color = Color.yellow;

            text2.text = "O";

            curState = iconOrder.Third;
        }
    }
    void ThirdState()
    {
        curImage = myIcons[2].GetComponent<Image>();
        if (Input.GetKeyDown(KeyCode.I))
        {
            curImage.color = Color.yellow;

            text3.text = "I";

            // The state returns to First here, before the reset, so a press during the half-second
            // wait fills slot one and ResetText then clears it.
            curState = iconOrder.First;

            Invoke("ResetText", 0.5f);
        }
        if (Input.GetKeyDown(KeyCode.O))
        {
            curImage.color = Color.yellow;

            text3.text = "O";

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
