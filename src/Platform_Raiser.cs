using UnityEngine;

/// <summary>
/// Space flags damage, and the next frame snaps the platform to PlayerEnd.
/// </summary>
public class Platform_Raiser : MonoBehaviour
{
    public GameObject playerPlatform;         // Platform the player is currently sitting on
    [HideInInspector]public bool isDamaged;   // Bool that determines Player is damaged

    public Vector3 playerStart;         //Players platform start position
    public Vector3 PlayerEnd;           //Players platform End position

    // Start is called before the first frame update
    void Start()
    {
        isDamaged = false;
        playerStart = playerPlatform.transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        DamageCheck();

        //when space is pressed set isDamaged to true.
        if(Input.GetKeyDown(KeyCode.Space))
        {
            isDamaged  = true;
        }
        

        // The start point is re-sampled every frame, so it always follows the platform's current
        // position.
        playerStart = playerPlatform.transform.position;
    }

    void DamageCheck()
    {
        if (isDamaged)
        {
            // Lerp clamps t to the range 0 to 1, so a t of 5 jumps straight to PlayerEnd instead
            // of easing toward it.
            playerPlatform.transform.position = Vector3.Lerp(playerStart, PlayerEnd, 5);
            isDamaged = false;
        }
        else
        {
            Debug.Log("Player is fine");
        }
    }
}
