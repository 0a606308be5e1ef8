/*
 * Chooses a follow target from a saved car index at start, then each frame places the camera
 * behind and above that target. Start reads the integer under SelectedCar and maps 0, 1, 2, -1 and
 * -2 to the five car slots. For any other value, target keeps whatever the Inspector assigned.
 * LateUpdate eases yaw and height toward the target's, then looks at it, and it returns at once
 * while target is unset.
 */
using System;
using UnityEngine;

[Serializable]
[AddComponentMenu("Camera-Control/Smooth Follow")]
public class SmoothFollow : MonoBehaviour
{
    public Transform car0o;

    public Transform car1o;

    public Transform car2o;

    public Transform car3o;

    public Transform car4o;

    public Transform target;

    public float distance;

    public float height;

    public float heightDamping;

    public float rotationDamping;

    public float speed;

    public SmoothFollow()
    {
        distance = 10f;
        height = 5f;
        heightDamping = 5f;
        rotationDamping = 3f;
        speed = 10;
    }

    public virtual void Awake()
    {
        Application.targetFrameRate = 300;
    }

    public virtual void Start()
    {
        Application.targetFrameRate = 300;
        if (PlayerPrefs.GetInt("SelectedCar") == 0)
        {
            target = car0o;
            print("0 Target");
        }
        else if (PlayerPrefs.GetInt("SelectedCar") == 1)
        {
            target = car1o;
            print("1 Target");
        }
        else if (PlayerPrefs.GetInt("SelectedCar") == 2)
        {
            target = car2o;
            print("2 Target");
        }
        else if (PlayerPrefs.GetInt("SelectedCar") == -1)
        {
            target = car3o;
            print("-1 Target");
        }
        else if (PlayerPrefs.GetInt("SelectedCar") == -2)
        {
            target = car4o;
            print("-2 Target");
        }
    }

    public virtual void LateUpdate()
    {
        if (!target) return; 
        float wantedRotationAngle = target.eulerAngles.y;
        float wantedHeight = target.position.y + height;
        float currentRotationAngle = transform.eulerAngles.y;
        float currentHeight = transform.position.y;
        // The step is damping times frame time: with 3 and a 60 fps frame of about 0.0167 s, t is
        // 0.05, so a yaw of 0 heading for 90 moves to 4.5. LerpAngle takes the short way across
        // 360.
        currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);
        currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);
        Quaternion rotation = Quaternion.Euler(0f, currentRotationAngle, 0f);
        transform.position = target.position;
        // Only yaw sets the offset: at yaw 0 and distance 10 the camera sits 10 units along -z
        // from the target. The y set here is then replaced by the damped height.
        transform.position -= rotation * Vector3.forward * distance; 
        Vector3 position = transform.position; 
        position.y = currentHeight;
        transform.position = position; 
        transform.LookAt(target);
    }

    public virtual void Update()
    {
        transform.Rotate(Vector3.right * Time.deltaTime * speed);
    }
}
