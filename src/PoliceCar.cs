/*
 * Rotates its object every frame so its forward axis faces the assigned Target00 transform.
 */
using UnityEngine;

[System.Serializable]
public class PoliceCar : MonoBehaviour
{
    public Transform Target00;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        transform.LookAt(Target00);
    }

    public virtual void Main()
    {
    }
}
