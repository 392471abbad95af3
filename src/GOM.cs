/*
 * Once a 2.5 second delay has passed, Z and Return turn this object 5 degrees either way about Y.
 * Turning it 90 degrees in one direction marks the round completed and records player 1 or 2 as
 * the starter. It also restores the original rotation, shows that player's start object and sets
 * PlayerChoice.autoSend. While completed, the wave and cursor are activated every frame, but
 * either HealthManager reporting game over hides them again later in the same frame. Other scripts
 * read completed and GetStart to follow the outcome.
 */
using UnityEngine;

public class GOM : MonoBehaviour
{
    int playerStart;

    public bool completed;
    bool stopSwitching;
    bool start;

    public AudioClip laugh;
    public Animator controller;

    Quaternion ogRot;

    [SerializeField]
    GameObject SpotlightP1;
    [SerializeField]
    GameObject SpotlightP2;
    [SerializeField]
    GameObject wave;
    [SerializeField]
    GameObject cursor;
    [SerializeField]
    GameObject player1Start;
    [SerializeField]
    GameObject player2Start;
    [SerializeField]
    HealthManager player1;
    [SerializeField]
    HealthManager player2;

    // Start is called before the first frame update
    void Start()
    {
        ogRot = this.transform.rotation;

        wave.SetActive(false);
        cursor.SetActive(false);

        Invoke("BoolSwitch", 2.5f);
    }

    void Update()
    {
       
        if (Input.GetKeyDown(KeyCode.Z) && completed == false && start == true)
        {
            this.transform.Rotate(0, 5, 0);
        }

        if (Input.GetKeyDown(KeyCode.Return) && completed == false && start == true)
        {
            this.transform.Rotate(0, -5, 0);
        }

        // A quaternion's y is the sine of half the Y angle, so 0.7071068 is reached at 90 degrees,
        // which is 18 presses of Z from a zero Y rotation.
        if (this.gameObject.transform.rotation.y >= 0.7071068f && completed == false && start == true)
        {
            completed = true;
            
            playerStart = 1;

            this.gameObject.transform.rotation = ogRot;

            player1Start.SetActive(true);
            PlayerChoice.autoSend = true;
        }
        if (this.gameObject.transform.rotation.y <= -0.7071068f && completed == false && start == true)
        {
            completed = true;

            playerStart = 2;

            this.gameObject.transform.rotation = ogRot;

            player2Start.SetActive(true);
            PlayerChoice.autoSend = true;
        }

        // The wave is only active once completed is set; stopSwitching limits the laugh, sound and
        // direction switch to a single time when player 2 starts.
        if (stopSwitching == false && wave.activeSelf == true && playerStart == 2) 
        {
            controller.SetBool("Laugh", true);

            Camera.main.GetComponent<AudioSource>().PlayOneShot(laugh);
            stopSwitching = true;

            wave.GetComponent<TestWave>().SwitchDirection();
        }

        if (completed == true)
        { 
            wave.SetActive(true);
            cursor.SetActive(true);
        }

        // These checks come after the activation above, so a game over keeps the wave and cursor
        // hidden even though completed stays true.
        if (player1.GetGameOver()) 
        {
            wave.SetActive(false);
            cursor.SetActive(false);
        }
        if (player2.GetGameOver())
        {
            wave.SetActive(false);
            cursor.SetActive(false);
        }
    }

    public int GetStart()
    {
        return playerStart;
    }

    /// <summary>
    /// Invoked from Start; until it runs, key presses and the completion checks are ignored.
    /// </summary>
    void BoolSwitch()
    {
        start = true;
    }
}
