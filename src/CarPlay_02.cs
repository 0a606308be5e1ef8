/*
 * Drives a computer-controlled vehicle along a chain of child transforms under the scene object
 * Way_Points_For_Opp_1. Awake picks a level from PlayerPrefs and resets the shared lap and
 * waypoint counters. Start finds the helper transforms and fills the waypoint array, which every
 * Update then indexes. Update steers the front wheels toward the current point, leans the body by
 * slerping toward a helper rotation, and sets rear-right motor torque by speed band or braking.
 * FixedUpdate adjusts angular drag and adds righting or airborne torque. The counters are static,
 * so all instances share them.
 */
using System;
using UnityEngine;

[Serializable]
public class CarPlay_02 : MonoBehaviour
{
	/// <summary>
	/// Twice the rigidbody speed. Update writes it and FixedUpdate's drag rule reads it; before the
	/// first Update it is 0.
	/// </summary>
	private float CurSpeed;
	private float MaxSpeed;
	private float MinSpeed;
	private int[] Gears;
	/// <summary>
	/// Set to 1 to 4 by Update's speed bands while both rear wheels turn under 800 rpm.
	/// </summary>
	private int CurGear;
	private float Torque;
	private float MaxTorque;
	private float Freno;
	public WheelCollider WheelFL;
	public WheelCollider WheelFR;
	public WheelCollider WheelRL;
	public WheelCollider WheelRR;
	public Transform TireFrontLeftMesh;
	public Transform TireFrontRightMesh;
	public Transform TireRareLeftMesh;
	public Transform TireRareRightMesh;
	public float SteerAngle;
	private float RotVal1;
	private float RotVal2;
	private Transform toCenter;
	public Transform toLeft;
	public Transform toRight;
	private float SteerInput;
	public float CurrentSpeed;
	public bool brakeApply;
	public bool anim;
	public int level;
	/// <summary>
	/// Static counters shared by every instance: laps counts finishLine trigger entries and is
	/// reset in Awake, while CollNo counts ring entries.
	/// </summary>
	public static int laps;
	public static int CollNo;
	public AudioSource bikeSound;
	private GameObject Way_Points_For_Opp_1;
	private Transform[] waypoints;
	public float lean;
	public Quaternion origin;
	public Quaternion destination;
	public float speed;
	/// <summary>
	/// pointNo becomes the route point count in GetWaypoints; currentWaypoint is the shared index
	/// into waypoints, set to 5 in Awake.
	/// </summary>
	public static int pointNo = 1;
	public static int currentWaypoint = 1;

	/// <summary>
	/// Defaults only; Awake replaces level from PlayerPrefs before Start runs.
	/// </summary>
	public CarPlay_02()
	{
		this.Gears = new int[]
		{
			15,
			20,
			30,
			40,
			65,
			80,
			100
		};
		this.MaxSpeed = 100;
		this.Torque = 40;
		this.MaxTorque = 1000;
		this.Freno = -20;
		this.level = 1;
		this.speed = 0.5f;
	}

	public void Start()
	{
		// GameObject.Find returns null for a name not in the scene, so each helper object must
		// exist or reading .transform throws.
		this.toCenter = GameObject.Find("centre").transform;
		this.toLeft = GameObject.Find("Left").transform;
		this.toRight = GameObject.Find("Right").transform;
		this.Way_Points_For_Opp_1 = GameObject.Find("Way_Points_For_Opp_1");
		// Must run before the first Update, because NavigateTowardsWaypoint indexes waypoints
		// every frame.
		this.GetWaypoints();
		this.bikeSound = this.GetComponent<AudioSource>();
	}

	public void Awake()
	{
		int world = PlayerPrefs.GetInt("World");
		// The key is built from the world number, e.g. World 2 reads Level2Selected; Knockout mode
		// forces 3, which falls into the widest braking band.
		this.level = PlayerPrefs.GetInt("Level" + world + "Selected");
		PlayerPrefs.GetInt("1");
		if (PlayerPrefs.GetInt("Knockout") == 1)
		{
			this.level = 3;
		}
		CarPlay_02.laps = 0;
		// Driving starts at index 5, so the route needs at least six child points.
		CarPlay_02.currentWaypoint = 5;
		// SoundOff of 1 stops the AudioSource; any other value starts playback.
		if (PlayerPrefs.GetInt("SoundOff") == 1)
		{
			this.GetComponent<AudioSource>().Stop();
		}
		else
		{
			this.GetComponent<AudioSource>().Play();
		}
	}

	public void FixedUpdate()
	{
		// Above 50 (about 25 of rigidbody speed) the drag is 8 with the front-left wheel down and
		// 3 with it off the ground; at 50 or below the drag is left as it was.
		if (this.CurSpeed > 50 && this.WheelFL.isGrounded)
		{
			this.GetComponent<Rigidbody>().angularDrag = 8;
		}
		else
		{
			if (this.CurSpeed > 50 && !this.WheelFL.isGrounded)
			{
				new WaitForSeconds(1.5f);
				this.GetComponent<Rigidbody>().angularDrag = 3;
			}
		}
		// With front-left and rear-right grounded and the body tilted past 45 degrees from up,
		// device tilt rolls it around its forward axis; otherwise drag is raised to 8. In the air,
		// W and S pitch the body and D and A roll it.
		if (this.WheelFL.isGrounded && this.WheelRR.isGrounded)
		{
			if (Vector3.Angle(Vector3.up, this.transform.up) > 45 && Input.acceleration.x != 0)
			{
				this.GetComponent<Rigidbody>().AddRelativeTorque(Vector3.forward * 5000 * Input.acceleration.x);
			}
			else
			{
				this.GetComponent<Rigidbody>().angularDrag = 8;
			}
		}
		else
		{
			if (Input.GetKey(KeyCode.W))
			{
				this.GetComponent<Rigidbody>().AddRelativeTorque(Vector3.right * 1500 * Input.GetAxis("Vertical"));
			}
			if (Input.GetKey(KeyCode.S))
			{
				// Vector3.left * -1500 equals Vector3.right * 1500, so the sign comes from the
				// Vertical axis: at -1 the torque is right * -1500, the reverse of W's.
				this.GetComponent<Rigidbody>().AddRelativeTorque(Vector3.left * -1500 * Input.GetAxis("Vertical"));
			}
			if (Input.GetKey(KeyCode.D))
			{
				this.GetComponent<Rigidbody>().AddRelativeTorque(Vector3.back * 150 * Input.acceleration.x);
			}
			if (Input.GetKey(KeyCode.A))
			{
				// Likewise forward * -150 equals back * 150, so A and D add the same expression
				// and only the accelerometer sign decides the direction.
				this.GetComponent<Rigidbody>().AddRelativeTorque(Vector3.forward * -150 * Input.acceleration.x);
			}
		}
	}

	public void OnCollisionEnter(Collision collision)
	{
		foreach (ContactPoint contactPoint in collision.contacts)
		{
			// Each contact with a collider named Mesh zeroes spin and drag and cuts rear-right
			// drive; several such contacts repeat the same assignments.
			if (contactPoint.otherCollider.name.Equals("Mesh"))
			{
				this.GetComponent<Rigidbody>().angularDrag = 0;
				this.GetComponent<Rigidbody>().angularVelocity = Vector3.zero;
				this.WheelRR.motorTorque = 0;
			}
		}
	}

	public void Update()
	{
		// Runs first so SteerInput and brakeApply are current for the lean, torque and steering
		// below.
		this.NavigateTowardsWaypoint();
		this.CurrentSpeed = this.GetComponent<Rigidbody>().velocity.magnitude;
		this.origin = this.transform.rotation;
		this.toCenter.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
		this.destination = this.toCenter.rotation;
		// Each frame the side helpers are reset to yaw 50 and -50, with roll taken from their
		// previous euler x.
		this.toLeft.rotation = Quaternion.Euler(new Vector3(0, 50, this.toLeft.rotation.eulerAngles.x));
		this.toRight.rotation = Quaternion.Euler(new Vector3(0, -50, this.toRight.rotation.eulerAngles.x));
		this.lean = 0;
		this.speed = 1;
		// Halving angular velocity once per Update damps any spin the physics or FixedUpdate
		// torques produce.
		this.GetComponent<Rigidbody>().angularVelocity = this.GetComponent<Rigidbody>().angularVelocity * 0.5f;
		Vector3 angles;
		// Both turning branches build the same target: the current heading plus 15 * SteerInput of
		// yaw, and -50 * SteerInput of roll. With SteerInput 0.2 that is 3 degrees more yaw and
		// -10 degrees of roll. The Horizontal axis can pick the branch, but only SteerInput shapes
		// the angles.
		if (this.SteerInput < -0.005f || Input.GetAxis("Horizontal") < -0.0015f)
		{
			angles = new Vector3(0, 15 * this.SteerInput + this.transform.rotation.eulerAngles.y, 0 - this.SteerInput * 50);
			this.toLeft.rotation = Quaternion.Euler(angles);
			this.destination = this.toLeft.rotation;
		}
		else
		{
			if (this.SteerInput > 0.005f || Input.GetAxis("Horizontal") > 0.0015f)
			{
				angles = new Vector3(0, 15 * this.SteerInput + this.transform.rotation.eulerAngles.y, 0 - this.SteerInput * 50);
				this.toRight.rotation = Quaternion.Euler(angles);
				this.destination = this.toRight.rotation;
			}
			else
			{
				// Going straight, the target keeps the current yaw with zero pitch and roll.
				this.toCenter.rotation = Quaternion.Euler(new Vector3(0, this.transform.rotation.eulerAngles.y, 0));
				this.destination = this.toCenter.rotation;
			}
		}
		// lean was reset to 0 above, so it equals deltaTime; at 60 frames per second each Update
		// moves about one sixtieth of the remaining way to the target.
		this.lean += Time.deltaTime * this.speed;
		this.transform.rotation = Quaternion.Slerp(this.origin, this.destination, this.lean);
		this.CurSpeed = 2f * this.GetComponent<Rigidbody>().velocity.magnitude;
		// The ifs are checked in order and the last true one wins, e.g. CurSpeed 25 gives gear 3.
		// Every band applies torque 10, and a CurSpeed of exactly 0 leaves torque as it was. Once
		// either rear wheel reaches 800 rpm, drive is cut to 0.
		if (this.WheelRR.rpm < 800 && this.WheelRL.rpm < 800)
		{
			if (this.CurSpeed > 0)
			{
				this.CurGear = 1;
				this.WheelRR.motorTorque = 10;
			}
			if (this.CurSpeed > 10)
			{
				this.CurGear = 2;
				this.WheelRR.motorTorque = 10;
			}
			if (this.CurSpeed > 20)
			{
				this.CurGear = 3;
				this.WheelRR.motorTorque = 10;
			}
			if (this.CurSpeed > 40)
			{
				this.CurGear = 4;
				this.WheelRR.motorTorque = 10;
			}
			if (this.CurSpeed > 60)
			{
				this.CurGear = 4;
				this.WheelRR.motorTorque = 10;
			}
		}
		else
		{
			this.WheelRR.motorTorque = 0;
		}
		// Braking overrides the drive with -15 while the rear-right wheel still turns above 15
		// rpm.
		if (this.brakeApply && this.WheelRR.rpm > 15)
		{
			this.WheelRR.motorTorque = -15;
		}
		// rpm / 60 gives revolutions per second and * 360 gives degrees per second; times
		// deltaTime gives this frame's spin, e.g. 120 rpm over 0.02 s turns the mesh 14.4 degrees.
		this.TireFrontLeftMesh.Rotate(this.WheelFL.rpm / 60 * 360 * Time.deltaTime, 0, 0);
		this.TireFrontRightMesh.Rotate(this.WheelFR.rpm / 60 * 360 * Time.deltaTime, 0, 0);
		this.TireRareLeftMesh.Rotate(this.WheelRL.rpm / 60 * 360 * Time.deltaTime, 0, 0);
		this.TireRareRightMesh.Rotate(this.WheelRR.rpm / 60 * 360 * Time.deltaTime, 0, 0);
		// SteerInput is the right offset over the distance, within -1 to 1, so the wheels turn at
		// most 30 degrees each way.
		this.WheelFL.steerAngle = 30 * this.SteerInput;
		this.WheelFR.steerAngle = 30 * this.SteerInput;
		// anim turns on when the absolute SteerInput exceeds 0.04 and turns off only when
		// SteerInput is strictly between -0.04 and 0.04; at exactly plus or minus 0.04 it keeps
		// its value.
		if (this.SteerInput * 10f > 0.4f && !this.anim)
		{
			this.anim = true;
		}
		else
		{
			if (this.SteerInput * 10f < -0.4f && !this.anim)
			{
				this.anim = true;
			}
			else
			{
				if (!(this.SteerInput * 10f <= -0.4f) && !(this.SteerInput * 10f >= 0.4f))
				{
					this.anim = false;
				}
			}
		}
	}

	public void GetWaypoints()
	{
		Component[] waypointsInChildren = this.Way_Points_For_Opp_1.GetComponentsInChildren(typeof(Transform));
		// GetComponentsInChildren includes the parent itself, which the loop skips. That leaves
		// Length - 1 route points in hierarchy order.
		this.waypoints = new Transform[waypointsInChildren.Length - 1];
		int i = 0;
		// pointNo equals the route point count, so NavigateTowardsWaypoint treats the point named
		// point plus that count as the end of the lap.
		CarPlay_02.pointNo = waypointsInChildren.Length - 1;
		foreach (Transform waypoint in waypointsInChildren)
		{
			if (waypoint != this.Way_Points_For_Opp_1.transform)
			{
				this.waypoints[i] = waypoint;
				i++;
			}
		}
	}

	public void NavigateTowardsWaypoint()
	{
		// The waypoint is lifted to the car's own height so only the horizontal offset counts;
		// local x is the offset to the right.
		Vector3 relativeWaypointPosition = this.transform.InverseTransformPoint(new Vector3(this.waypoints[CarPlay_02.currentWaypoint].position.x, this.transform.position.y, this.waypoints[CarPlay_02.currentWaypoint].position.z));
		// x / magnitude is the sine of the bearing to the point. Level 1 brakes at 0.15 (about 8.6
		// degrees off the nose), level 2 at 0.30 (about 17.5 degrees), and any other level at 0.45
		// (about 26.7 degrees).
		if (this.level == 1)
		{
			if (relativeWaypointPosition.x / relativeWaypointPosition.magnitude * 100 >= 15 || relativeWaypointPosition.x / relativeWaypointPosition.magnitude * 100 <= -15)
			{
				this.brakeApply = true;
			}
			else
			{
				this.brakeApply = false;
			}
		}
		else
		{
			if (this.level == 2)
			{
				if (relativeWaypointPosition.x / relativeWaypointPosition.magnitude * 100 >= 30 || relativeWaypointPosition.x / relativeWaypointPosition.magnitude * 100 <= -30)
				{
					this.brakeApply = true;
				}
				else
				{
					this.brakeApply = false;
				}
			}
			else
			{
				if (relativeWaypointPosition.x / relativeWaypointPosition.magnitude * 100 >= 45 || relativeWaypointPosition.x / relativeWaypointPosition.magnitude * 100 <= -45)
				{
					this.brakeApply = true;
				}
				else
				{
					this.brakeApply = false;
				}
			}
		}
		// The same ratio drives steering, so a point 30 degrees to the right gives 0.5 and a 15
		// degree wheel angle.
		this.SteerInput = relativeWaypointPosition.x / relativeWaypointPosition.magnitude;
		// Within 2 units the point counts as reached. A point named point plus pointNo sends the
		// index back to 3, e.g. reaching point10 on a 10-point route; any other point advances the
		// index by one.
		if (relativeWaypointPosition.magnitude < 2f)
		{
			if (this.waypoints[CarPlay_02.currentWaypoint].name.Equals("point" + CarPlay_02.pointNo))
			{
				CarPlay_02.currentWaypoint = 3;
			}
			else
			{
				CarPlay_02.currentWaypoint++;
				MonoBehaviour.print("Current Way Point of Car 2 is : " + CarPlay_02.currentWaypoint);
			}
		}
	}

	public void OnTriggerEnter(Collider collider)
	{
		// Matching is by collider name only, for any trigger this object enters.
		if (collider.name.Equals("finishLine"))
		{
			CarPlay_02.laps++;
		}
		if (collider.name.Equals("ring"))
		{
			CarPlay_02.CollNo++;
		}
	}
}
