/*
 * A component with empty Start and Update hooks, so it adds no behavior.
 */
using System;
using UnityEngine;

[Serializable]
public class VehicleColors : MonoBehaviour
{
    public VehicleColors()
    {
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }
}
