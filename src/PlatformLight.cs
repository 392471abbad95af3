using UnityEngine;

/// <summary>
/// Timer read by LightRotation. It counts seconds since the last reset, and the two limits are
/// whole seconds.
/// </summary>
public class PlatformLight : MonoBehaviour
{
    [SerializeField]
    int StartTime;
    [SerializeField]
    int EndTime;

    float lastChange;

    // Start is called before the first frame update
    void Start()
    {
        ResetTimeSinceLastTransition();
    }

    // Update is called once per frame
    void Update()
    {
        lastChange += Time.deltaTime;
    }

    public int GetStartTime()
    {
        return StartTime;
    }

    public int GetEndTime()
    {
        return EndTime;
    }

    public float GetTime()
    {
        return lastChange;
    }

    public void ResetTimeSinceLastTransition()
    {
        lastChange = 0;
    }
}
