/*
 * Drives a health bar through a Green, Orange and Dead state machine, running the current state's
 * method each frame through a dictionary and then setting the bar width to the health value.
 * SetHealth adds a change and clamps it to 0–100. The thresholds overlap by one point each way:
 * Green drops at 60, Orange returns to Green at 61, drops to Dead at 30 and Dead returns at 31.
 * Only one step happens per frame, so going from 100 to 0 reaches Orange, then Dead, then loads
 * winName additively on the third frame. gameOver makes that load happen only once.
 */
using System.Collections.Generic;
using UnityEngine;

using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class HealthManager : MonoBehaviour
{
    enum HealthStates
    {
    Green,
    Orange,
    Dead
    }

    Dictionary<HealthStates, System.Action> hmg = new Dictionary<HealthStates, System.Action>();

    /// <summary>
    /// Starts as Green, the enum's first value.
    /// </summary>
    HealthStates curState;
    float curHealth = 0;

    Image myImage;
    bool gameOver;

    RectTransform myRT;

    [SerializeField]
    string winName;

    // Start is called before the first frame update
    void Start()
    {
        curHealth = 100;

        hmg.Add(HealthStates.Green, GreenState);
        hmg.Add(HealthStates.Orange, OrangeState);
        hmg.Add(HealthStates.Dead, DeadState);

        myRT = this.gameObject.GetComponent<RectTransform>();
        myImage = this.gameObject.GetComponent<Image>();
    }

    // Update is called once per frame
    void Update()
    {
        hmg[curState]();

        UpdateSize();
    }

    void GreenState()
    {
        myImage.color = Color.green;

        if (curHealth <= 60)
        {
            SetState(HealthStates.Orange);
        }
    }

    void OrangeState()
    {
        myImage.color = Color.yellow;

        if (curHealth <= 30)
        {
            SetState(HealthStates.Dead);
        }
        else if (curHealth >= 61)
        {
            SetState(HealthStates.Green);
        }
    }

    void DeadState()
    {
        myImage.color = Color.red;

        if (!gameOver && curHealth <= 0)
        {
            SceneManager.LoadScene(winName, LoadSceneMode.Additive);
            gameOver = true;
        }

        if (curHealth >= 31)
        {
            SetState(HealthStates.Orange);
        }
    }

    void UpdateSize()
    {
        // The width equals health in units, from 0 to 100, so a health of 55 draws a bar 55 wide.
        myRT.sizeDelta = new Vector2(curHealth, 21.3f);
    }

    void SetState(HealthStates name)
    {
        curState = name;
    }

    public void SetHealth(float health)
    {
        curHealth += health;

        if (curHealth > 100)
            curHealth = 100;
        if (curHealth < 0)
            curHealth = 0;
    }

    public float GetHealth()
    {
        return curHealth;
    }

    public bool GetGameOver()
    {
        return gameOver;
    }
}
