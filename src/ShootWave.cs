/*
 * Each frame computes a point Offset units in front of this object, which is 2 units by default.
 * When WaveComplete is true, it spawns one WaveType there with this object's rotation, clears
 * WaveComplete and sets PillarHit. pillarHit then clears PillarHit in the same frame.
 */
using UnityEngine;

public class ShootWave : MonoBehaviour
{
    [SerializeField]
    public GameObject WaveType;
    [SerializeField]
    public GameObject Pillar;


    public bool WaveComplete;
    public bool PillarHit;
    public int Offset = 2;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
            Vector3 Point1 = transform.position + transform.forward * Offset;
            ShootWeapon(Point1);
        pillarHit();
    }

    void ShootWeapon(Vector3 Pos)
    {
        if ( WaveComplete)
        {
            

                
            Instantiate(WaveType, Pos, transform.rotation);
            
            WaveComplete = false;
            PillarHit = true;

        }
        

    }

    void pillarHit()
    {
        if (PillarHit)
        {
         
            PillarHit = false;
        }

       
    }
}
