/*
 * Picks this object's material each frame from Hit: 0 leaves it as it is, 1 uses the hit material
 * and spawns Effect once, and any other value uses missed.
 */
using UnityEngine;

public class HitSpotScript : MonoBehaviour
{
    public int Hit;
    public Material missed;
    public Material hit;
    public Material normal;

    public GameObject Effect;
    bool played;
    public GameObject tmp;

    // Start is called before the first frame update
    void Start()
    {
        gameObject.GetComponent<Renderer>().material = normal;
    }

    // Update is called once per frame
    void Update()
    {
        if (Hit == 0) {
        }
        else
        if (Hit == 1)
        {
            gameObject.GetComponent<Renderer>().material = hit;
            if (!played)
            { 
                // tmp keeps the spawned effect so that later frames can move it to follow this
                // object.
                tmp = Instantiate(Effect, transform.position, Quaternion.identity);
                played = true; 
            }
            else 
                tmp.transform.position = transform.position;
        }
        else
           gameObject.GetComponent<Renderer>().material = missed;
    }
}
