/*
 * Steers a car along a loop of scene waypoints and drives it with wheel colliders. Awake reads the
 * difficulty level and sound setting from PlayerPrefs, and resets the lap count. Start finds the
 * helper transforms and the waypoint parent by name, then fills the waypoint array. That array
 * must be ready before the first Update, because NavigateTowardsWaypoint indexes it every frame to
 * set SteerInput and brakeApply. Update then uses SteerInput to tilt the body, set drive and brake
 * torque, spin the tire meshes and steer the front wheels, while FixedUpdate adjusts spin from
 * wheel contact and input.
 */
using System;
using UnityEngine;

[System.Serializable]
public class CarPlay_01 : MonoBehaviour
{
    private float CurSpeed;
    private float MaxSpeed = 400f;
    private float MinSpeed;
    private int[] Gears = new int[] { 15, 30, 60, 120, 240, 350, 400 };
    private int CurGear;
    private float Torque = 40;
    private float MaxTorque = 1000;
    private float Freno = -20;

    public WheelCollider WheelFL;
    public WheelCollider WheelFR;
    public WheelCollider WheelRL;
    public WheelCollider WheelRR;
    public Transform TireFrontLeftMesh;
    public Transform TireFrontRightMesh;
    public Transform TireRareLeftMesh;
    public Transform TireRareRightMesh;
    public float SteerAngle;

    private float RotVal1, RotVal2;
    private Transform toCenter;
    public Transform toLeft;
    public Transform toRight;

    private float SteerInput;
    public float CurrentSpeed = 5f;
    public bool brakeApply;
    public bool anim;
    public int level = 1;
    public int pointNo;
    /// <summary>
    /// Static, so every instance of this class shares one lap count and one ring count; Awake sets
    /// laps back to zero, while CollNo is not reset here.
    /// </summary>
    public static int laps;
    public static int CollNo;

    // OpponentsCar Object
    public AudioSource carSound;
    GameObject Way_Points_For_Opp_1;
    Transform[] waypoints;
    public int currentWaypoint = 0;

    // Rotation for Car
    public float lean;
    public Quaternion origin;
    public Quaternion destination;
    public float speed = 0.5f;

    void Start()
    {
        // GameObject.Find returns null for a missing name, so each of these objects must exist in
        // the scene or reading .transform throws.
        toCenter = GameObject.Find("centre").transform;
        toLeft = GameObject.Find("Left").transform;
        toRight = GameObject.Find("Right").transform;
        Way_Points_For_Opp_1 = GameObject.Find("Way_Points_For_Opp_1");
        GetWaypoints();
        carSound = GetComponent<AudioSource>();
    }

    void Awake()
    {
        int world = PlayerPrefs.GetInt("World");
        // The key is built from the world number; for example, world 2 reads "Level2Selected".
        level = PlayerPrefs.GetInt("Level" + world + "Selected");
        PlayerPrefs.GetInt("1");
        // Knockout forces level 3, which falls into the widest ±45 braking band in
        // NavigateTowardsWaypoint, as any level other than 1 or 2 does.
        if (PlayerPrefs.GetInt("Knockout") == 1)
            level = 3;
        laps = 0;
        if (PlayerPrefs.GetInt("SoundOff") == 1)
            audio.Stop();
        else
            audio.Play();
    }

    void FixedUpdate()
    {
        if (CurSpeed > 50 && WheelFL.isGrounded)
            rigidbody.angularDrag = 8;
        else if (CurSpeed > 50 && !WheelFL.isGrounded)
        {
            new WaitForSeconds(1.5f);
            rigidbody.angularDrag = 3;
        }
        if (WheelFL.isGrounded && WheelRR.isGrounded)
        {
            // With the front-left and rear-right wheels grounded but the body tilted over 45° from
            // up, device tilt rolls the car; for example, acceleration.x of 0.2 applies 1000
            // around the forward axis.
            if (Vector3.Angle(Vector3.up, transform.up) > 45 && Input.acceleration.x != 0)
            {
                rigidbody.AddRelativeTorque(Vector3.forward * 5000 * Input.acceleration.x);
            }
            else
                rigidbody.angularDrag = 8;
        }
        else
        {
            // Airborne branch: W and S pitch the car, scaled by the Vertical axis, and D and A
            // roll it, scaled by device tilt.
            if (Input.GetKey(KeyCode.W))
                rigidbody.AddRelativeTorque(Vector3.right * 1500 * Input.GetAxis("Vertical"));
            if (Input.GetKey(KeyCode.S))
                rigidbody.AddRelativeTorque(Vector3.left * -1500 * Input.GetAxis("Vertical"));
            if (Input.GetKey(KeyCode.D))
                rigidbody.AddRelativeTorque(Vector3.back * 150 * Input.acceleration.x);
            if (Input.GetKey(KeyCode.A))
                rigidbody.AddRelativeTorque(Vector3.forward * -150 * Input.acceleration.x);
        }
    }

    void OnCollisionEnter(Collision collision)
    {
        // Touching any collider named "Mesh" kills the spin and cuts the drive torque on the one
        // driven wheel.
        foreach (ContactPoint point in collision.contacts)
        {
            if (point.otherCollider.name.Equals("Mesh"))
            {
                rigidbody.angularDrag = 0;
                rigidbody.angularVelocity = Vector3.zero;
                WheelRR.motorTorque = 0;
            }
        }
    }

    void Update()
    {
        // Push the Car to the Waypoint
        NavigateTowardsWaypoint();

        CurrentSpeed = rigidbody.velocity.magnitude;

        // Turning left and rihgt motion for car's body 
        origin = transform.rotation;
        toCenter.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
        destination = toCenter.rotation;
        toLeft.rotation = Quaternion.Euler(new Vector3(0,50,toLeft.rotation.eulerAngles.x));
        toRight.rotation = Quaternion.Euler(new Vector3(0,-50, toRight.rotation.eulerAngles.x));
        lean = 0;
        speed = 5f;
        rigidbody.angularVelocity = rigidbody.angularVelocity * .5f;

        Vector3 angles;
       
        // If the car is turning left
        if (SteerInput < -0.005f || Input.GetAxis("Horizontal") < -0.0015f)
        {
            // Yaw shifts by 15·SteerInput and roll by −50·SteerInput; for example, SteerInput −0.3
            // gives −4.5° of yaw and +15° of roll.
            angles = new Vector3(0, transform.rotation.eulerAngles.y + 15 * SteerInput, 0 + (0 - SteerInput * 50));
            toLeft.rotation = Quaternion.Euler(angles);
            destination = toLeft.rotation;
        }
        // Not turning left - right
        else if (SteerInput > 0.005f || Input.GetAxis("Horizontal") > 0.0015f)
        {
            angles = new Vector3(0, transform.rotation.eulerAngles.y + 15 * SteerInput, 0 + (0 - SteerInput * 50));
            toRight.rotation = Quaternion.Euler(angles);
            destination = toRight.rotation;
        }
        else
        {
            toCenter.rotation = Quaternion.Euler(new Vector3(0, transform.rotation.eulerAngles.y, 0));
            destination = toCenter.rotation;
        }
        // lean starts at 0 every frame, so the Slerp factor is deltaTime·5; at 0.02 s per frame
        // the body moves 10% of the way toward its target.
        lean += Time.deltaTime * speed;
        transform.rotation = Quaternion.Slerp(origin, destination, lean); 

        // Twice the velocity magnitude; for example, 15 m/s gives 30.
        CurSpeed = ((rigidbody.velocity.magnitude) * 2f);
        // The checks run in order and later ones overwrite earlier ones, so the highest matching
        // band wins; for example, CurSpeed 45 sets gear 4 and torque 30. At exactly 0, nothing is
        // assigned and the torque keeps its previous value.
        if ((WheelRR.rpm < 800) && (WheelRL.rpm < 800) && (WheelFL.rpm < 800) && (WheelFR.rpm < 800))
        {
            if (CurSpeed > 0)
            {
                CurGear = 1;
                WheelRR.motorTorque = 20;
            }
            if (CurSpeed > 10)
            {
                CurGear = 2;
                WheelRR.motorTorque = 20;
            }
            if (CurSpeed > 20)
            {
                CurGear = 3;
                WheelRR.motorTorque = 20;
            }
            if (CurSpeed > 40)
            {
                CurGear = 4;
                WheelRR.motorTorque = 30;
            }
            if (CurSpeed > 60)
            {
                CurGear = 4;
                WheelRR.motorTorque = 30;
            }
        }
        else
            WheelRR.motorTorque = 0;
        // This comes after the speed bands, so when braking it overrides them with reverse torque,
        // as long as the wheel still turns above 15 rpm.
        if ((brakeApply) && (WheelRR.rpm>15))
            WheelRR.motorTorque = -15;

        // rpm/60·360 is degrees per second; for example, 120 rpm gives 720°/s, scaled here to one
        // frame.
        TireFrontLeftMesh.Rotate(WheelFL.rpm / 60 * 360 * Time.deltaTime, 0, 0);
        TireFrontRightMesh.Rotate(WheelFR.rpm / 60 * 360 * Time.deltaTime, 0, 0);
        TireRareLeftMesh.Rotate(WheelRL.rpm / 60 * 360 * Time.deltaTime, 0, 0);
        TireRareRightMesh.Rotate(WheelRR.rpm / 60 * 360 * Time.deltaTime, 0, 0);

        // SteerInput lies in [−1, 1], so the steer angle stays within ±30°.
        WheelFL.steerAngle = 30 * (SteerInput);
        WheelFR.steerAngle = 30 * (SteerInput);
        // anim turns on when |SteerInput| exceeds 0.04 and off when it falls below; exactly ±0.04
        // leaves it unchanged.
        if (((SteerInput * 10) > .4f) && (anim == false))
            anim = true;
        else if (((SteerInput * 10) < -.4f) && (anim == false))
            anim = true;
        else if (((SteerInput * 10) > -.4f) && ((SteerInput * 10) < .4) && (anim == true))
            anim = false;
    }

    public void GetWaypoints()
    {
        Component[] waypointsInChildren;
        // The result includes the parent's own Transform, hence one slot fewer in the array and
        // the skip below; pointNo ends up as the child count.
        waypointsInChildren = Way_Points_For_Opp_1.GetComponentsInChildren(typeof(Transform));
        waypoints = new Transform[waypointsInChildren.Length - 1];
        int i = 0;
        pointNo = waypointsInChildren.Length - 1;
        foreach (Transform waypoint in waypointsInChildren)
        {
            if (waypoint != Way_Points_For_Opp_1.transform)
            {
                waypoints[i] = waypoint;
                i++;
            }
        }
    }

    public void NavigateTowardsWaypoint()
    {
        // The waypoint is moved to the car's own height, so only the horizontal offset counts;
        // local x is the sideways offset.
        Vector3 relativeWaypointPosition = transform.InverseTransformPoint(new Vector3(waypoints[currentWaypoint].position.x, transform.position.y, waypoints[currentWaypoint].position.z));
        
        if (level == 1)
        {
            // x/magnitude·100 is the sideways share of the distance in percent. Level 1 brakes
            // above 15; for example, a waypoint 10 m away and 2 m to the side gives 20, so the car
            // brakes.
            if (relativeWaypointPosition.x / relativeWaypointPosition.magnitude * 100 < 15 && relativeWaypointPosition.x / relativeWaypointPosition.magnitude * 100 > -15)
                brakeApply = false;
            else
                brakeApply = true;
        }
        else if (level == 2)
        {
            if (relativeWaypointPosition.x / relativeWaypointPosition.magnitude * 100 < 30 && relativeWaypointPosition.x / relativeWaypointPosition.magnitude * 100 > -30)
                brakeApply = false;
            else
                brakeApply = true;
        }
        else
        {
            if (relativeWaypointPosition.x / relativeWaypointPosition.magnitude * 100 < 45 && relativeWaypointPosition.x / relativeWaypointPosition.magnitude * 100 > -45)
                brakeApply = false;
            else
                brakeApply = true;
        }
        // A ratio in [−1, 1]: negative to the left, positive to the right.
        SteerInput = relativeWaypointPosition.x / relativeWaypointPosition.magnitude;

        // Within 2 units the car moves on; reaching the waypoint named "point" plus pointNo sets
        // the index back to 1.
        if (relativeWaypointPosition.magnitude < 2)
        {
            if (waypoints[currentWaypoint].name.Equals("point" + pointNo))
                currentWaypoint = 1;
            else
            {
                currentWaypoint++;
                print("Current Way Point of Car 1 is : " + currentWaypoint);
            }
        }
    }

    /// <summary>
    /// Matching is by collider name, and both counters are the static ones shared across every
    /// instance.
    /// </summary>
    void OnTriggerEnter(Collider collider)
    {
        if (collider.name.Equals("finishLine"))
        {
            laps++;
        }
        if (collider.name.Equals("ring"))
        {
            CollNo++;
        }
    }
}
