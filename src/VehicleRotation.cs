/*
 * Spins its object about the vertical axis by 0.35 degrees per physics step, which is 17.5 degrees
 * per second at a 0.02 s step.
 */
using System;
using UnityEngine;

[Serializable]
public class VehicleRotation : MonoBehaviour
{
    public VehicleRotation()
    {
    }

    public virtual void Start()
    {
        // A time scale of 0 would stop FixedUpdate, so it is reset to 1 here.
        Time.timeScale = 1;
    }

    public virtual void FixedUpdate()
    {
        Quaternion rotation = transform.rotation; 
        Vector3 eulerAngles = rotation.eulerAngles; 
        eulerAngles.y += 0.35f;
        rotation.eulerAngles = eulerAngles; 
        transform.rotation = rotation;
    }
}
