/*
 * Each frame reads the health from a HealthManager and sets the pillar Animator's Push integer by
 * band. Fall detaches the player, stops the animator and turns on gravity for both rigidbodies.
 */
using UnityEngine;

public class PushCtrl : MonoBehaviour
{
    [SerializeField]
    private HealthManager myHeath;
    [SerializeField]
    private GameObject player;
    [SerializeField]
    private GameObject playerPillar;

    Animator playerPillarAnim;

    Rigidbody playerRB;
    Rigidbody playerPRB;

    float curHealth;

    // Start is called before the first frame update
    void Start()
    {
        playerPillarAnim = playerPillar.GetComponent<Animator>();

        playerRB = player.GetComponent<Rigidbody>();
        playerPRB = playerPillar.GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    void Update()
    {
        curHealth = myHeath.GetHealth();

        ManageAnim();
    }

    void ManageAnim()
    {
        // The bands are 75 to just above 50 for 1, 50 to above 25 for 2, 25 to above 0 for 3, and
        // 0 or less for 4; a health of 40 gives 2, and above 75 Push keeps its current value.
        if (curHealth <= 75 && curHealth > 50)
        {
            playerPillarAnim.SetInteger("Push", 1);
        }
        if (curHealth <= 50 && curHealth > 25)
        {
            playerPillarAnim.SetInteger("Push", 2);
        }
        if (curHealth <= 25 && curHealth > 0)
        {
            playerPillarAnim.SetInteger("Push", 3);
        }
        if (curHealth <= 0)
        {
            playerPillarAnim.SetInteger("Push", 4);
        }

    }

    public void Fall()
    {
        // Unparenting first lets the player's rigidbody fall on its own instead of following the
        // pillar.
        player.transform.parent = null;

        playerPillarAnim.enabled = false;

        playerRB.useGravity = true;
        playerPRB.useGravity = true;
    }
}
