using UnityEngine;

/// <summary>
/// Moves forward one unit every frame in local space and destroys itself on any trigger contact.
/// </summary>
public class InstantiateWave : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        gameObject.transform.Translate(Vector3.forward);
        
    }
    void OnTriggerEnter(Collider Player)
    {
        Destroy(gameObject);
    }
}
