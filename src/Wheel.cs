/*
 * Spawns the Smoke object at this wheel's pose while its WheelCollider touches ground and slips
 * past SkidStart. Sideways slip triggers in either direction, but forward slip triggers only when
 * positive.
 */
using System;
using UnityEngine;

[System.Serializable]
public class Wheel : UnityEngine.MonoBehaviour
{
    public UnityEngine.WheelHit hit;
    public UnityEngine.WheelCollider wheel;
    public float ForwardSlipValue;
    public float SidewaysSlipValue;
    public float SkidStart;
    public UnityEngine.GameObject Smoke;

    public Wheel()
    {
        SkidStart = 0.5f;
    }

    public virtual void Start()
    {
        wheel = (UnityEngine.WheelCollider) (GetComponent(typeof(UnityEngine.WheelCollider)));
    }

    public virtual void Update()
    {
        if (wheel.GetGroundHit(out hit))
        {
            ForwardSlipValue = hit.forwardSlip;
            SidewaysSlipValue = hit.sidewaysSlip;
            // With SkidStart at 0.5, a sideways slip of -0.6 spawns smoke, but a forward slip of
            // -0.6 does not.
            if (SidewaysSlipValue > SkidStart || SidewaysSlipValue < -SkidStart || ForwardSlipValue > SkidStart)
            {
                // Creates one new instance for every frame the slip condition holds.
                Instantiate(Smoke, transform.position, transform.rotation);
            }
        }
    }

    public virtual void Main()
    {
    }

}
