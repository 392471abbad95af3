/*
 * Swings this object back and forth about Y, timed by the PlatformLight on the same object.
 * InitState waits until Right or Left is set and then enters that rotating state; if neither is
 * set, it stays put. Each rotating state eases toward targetAngle. Once the light's timer passes
 * StartTime while rotating left, or EndTime while rotating right, it aims at the other edge angle,
 * switches state and resets the timer.
 */
using System.Collections.Generic;
using UnityEngine;

public class LightRotation : MonoBehaviour
{
    private PlatformLight target;

    public bool Right;
    public bool Left;

    [SerializeField]
    [Range(0f, 360f)]
    public float LeftAngle = 0;
    [SerializeField]
    [Range(0f, 360f)]
    public float RightAngle = 360;

    /// <summary>
    /// This is the first target, whichever direction the swing starts in.
    /// </summary>
    public Vector3 targetAngle = new Vector3(0, 76, 0);
    Vector3 currentAngle;

    enum RotationStates
    {
        RotLeft,
        RotRight,
        InitState
    }

    RotationStates curState = RotationStates.InitState;

    Dictionary<RotationStates, System.Action> rsm = new Dictionary<RotationStates, System.Action>();

    // Start is called before the first frame update
    void Start()
    {
        currentAngle = transform.eulerAngles;

        target = GetComponent<PlatformLight>();

        rsm.Add(RotationStates.RotLeft, RotLeftState);
        rsm.Add(RotationStates.RotRight, RotRightState);
        rsm.Add(RotationStates.InitState, InitState);
    }

    // Update is called once per frame
    void Update()
    {
        rsm[curState]();
    }

    void RotLeftState()
    {
        // LerpAngle covers deltaTime of the remaining gap each frame: at 60 fps, going from 0
        // toward 76 moves about 1.3 degrees on the first frame and less after that.
        currentAngle = new Vector3(0, Mathf.LerpAngle(currentAngle.y, targetAngle.y, Time.deltaTime), 0);

        transform.eulerAngles = currentAngle;

        if (target.GetTime() > target.GetStartTime())
        {
            targetAngle = new Vector3(0, RightAngle, 0);
            SetState(RotationStates.RotRight);
            target.ResetTimeSinceLastTransition();
        }
    }

    void RotRightState()
    {
        currentAngle = new Vector3(0, Mathf.LerpAngle(currentAngle.y, targetAngle.y, Time.deltaTime), 0);

        transform.eulerAngles = currentAngle;

        if (target.GetTime() > target.GetEndTime())
        {
            targetAngle = new Vector3(0, LeftAngle, 0);
            SetState(RotationStates.RotLeft);
            target.ResetTimeSinceLastTransition();
        }
    }

    void InitState()
    {
        if (Right)
            SetState(RotationStates.RotRight);
        else if (Left)
            SetState(RotationStates.RotLeft);
    }

    void SetState(RotationStates newState)
    {
        curState = newState;
    }
}
