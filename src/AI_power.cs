/*
 * Drives a computer-controlled car along a list of waypoints using wheel colliders and its
 * rigidbody. Start parents four marker objects to the car as line-cast endpoints and moves the
 * center of mass. It then calls setupCar, which loads per-lap speed, steering, torque and boost
 * tables from this car's mingci row. Each physics step after GlobalVariate.delaytime, waitStart
 * updates the waypoint index and applies torque through drive. It also respawns a car that has
 * stopped making progress, spins the wheel meshes, probes for obstacles and walls, and steers
 * toward the current waypoint's rotation. FixedUpdate then copies the lap's table entries into
 * Max_speed, m_Max_speed, _engine_power and the AIenergyControl boost value, which AIenergyControl
 * in turn reads and adjusts.
 */
using System.Collections.Generic;
using UnityEngine;

public class AI_power : MonoBehaviour
{
	/// <summary>
	/// Per-lap top speed, indexed by lap; Start replaces it with a five-element array and setupCar
	/// fills the first gameCirle entries.
	/// </summary>
	public int[] speed;

	/// <summary>
	/// Per-lap Slerp rate used when turning toward the current waypoint's rotation.
	/// </summary>
	public float[] angleSteer;

	/// <summary>
	/// Per-lap base motor torque, copied into _engine_power each physics step.
	/// </summary>
	public int[] speedUp;

	/// <summary>
	/// Per-lap boost amount pushed into AIenergyControl.danqi_First_Speed_Up.
	/// </summary>
	public int[] N2O;

	public int carPath;

	/// <summary>
	/// Lap index read from selfAttribute.circleCount in drive; it selects which table entries
	/// apply.
	/// </summary>
	private int circle;

	public Vector3 AIcarPoint;

	public int AIcarInitMingci;

	public List<GameObject> waypoints;

	/// <summary>
	/// Index of the targeted waypoint; m_count holds the value from the previous step so a change
	/// can reset timeWork.
	/// </summary>
	public int count;

	public int m_count;

	public Transform _currentPoint;

	/// <summary>
	/// Seconds without the waypoint index changing; from 3 to 5 seconds nearby waypoints are
	/// searched, and at 5 the car is respawned.
	/// </summary>
	public float timeWork;

	public float AnglechangeValue = 4f;

	public Transform wheelFL;

	public Transform wheelFR;

	public Transform wheelRL;

	public Transform wheelRR;

	public WheelCollider frontwheel1;

	public WheelCollider frontwheel2;

	public WheelCollider frontwheel3;

	public WheelCollider frontwheel4;

	public Transform mass;

	private float rearWheelSlideSpeed = 4f;

	/// <summary>
	/// Threshold on the absolute value of directionChange above which isMarking is set.
	/// </summary>
	public float driftValue;

	/// <summary>
	/// Dot product of the direction to the current waypoint with that waypoint's right axis, so it
	/// lies in -1..1 and is 0 when that direction has no sideways component.
	/// </summary>
	public float directionChange;

	[HideInInspector]
	public GameObject viewPointLeftGO;

	[HideInInspector]
	public GameObject viewPointRightGO;

	[HideInInspector]
	public GameObject viewPointLeftEND;

	[HideInInspector]
	public GameObject viewPointRightEND;

	public float _rankingTime;

	private float _time;

	public int mingci;

	/// <summary>
	/// Speed cap in the units returned by Carspeed2KM; overwritten from the lap table and raised by
	/// AIenergyControl during boosts.
	/// </summary>
	public int Max_speed = 275;

	public float Engine_power = 830f;

	/// <summary>
	/// Static, so every AI car writes the same flag; the last instance to run waitStart in a step
	/// decides its value.
	/// </summary>
	public static bool isMarking = false;

	/// <summary>
	/// Static lap count bounding how many table entries setupCar loads; it must be set before Start
	/// runs.
	/// </summary>
	public static int gameCirle;

	public float accelerateTime;

	public float Vertical;

	private bool leftForwardDirection;

	private bool rightForwardDirection;

	private bool leftDirection;

	private bool rightDirection;

	private bool isForwardDirection;

	private bool brake;

	private bool isturnLeft;

	private bool isturnRight;

	private int brakeSpeed;

	private float turnTime;

	private AIenergyControl aiEnergy;

	/// <summary>
	/// Speed derived from the first front wheel's rpm, clamped to 0..Max_speed; AIenergyControl
	/// reads it.
	/// </summary>
	public int currentspeed;

	/// <summary>
	/// Unboosted cap for the lap; AIenergyControl adds boost on top of it and restores Max_speed
	/// from it.
	/// </summary>
	public int m_Max_speed;

	/// <summary>
	/// Extra torque added to the drive wheels; AIenergyControl sets it during boosts and zeroes it
	/// otherwise.
	/// </summary>
	public float _speedupScale;

	private float RotationValue;

	/// <summary>
	/// Maps currentspeed / Max_speed to the blend factor that eases torque toward 80 at high rpm.
	/// </summary>
	public AnimationCurve speedAC;

	private float _engine_power;

	private JointSpring js;

	private void Start()
	{
		_engine_power = Engine_power;
		aiEnergy = gameObject.GetComponent<AIenergyControl>();
		speed = new int[5];
		angleSteer = new float[5];
		speedUp = new int[5];
		N2O = new int[5];
		Vertical = 1f;
		_time = (6 - mingci) * 4f;
		// The GO markers sit 2 units ahead and 0.5 to each side; the END markers sit 20 ahead, 8
		// to each side and 1 up, so changeDirection casts diagonal lines forward-left and
		// forward-right.
		viewPointLeftGO = new GameObject("viewPointLeftGO");
		viewPointLeftGO.transform.parent = transform;
		viewPointLeftGO.transform.position = transform.position + transform.TransformDirection(Vector3.forward * 2f + Vector3.left * 0.5f);
		viewPointLeftGO.transform.rotation = transform.rotation;
		viewPointLeftEND = new GameObject("viewPointLeftEND");
		viewPointLeftEND.transform.parent = transform;
		viewPointLeftEND.transform.position = transform.position + transform.TransformDirection(Vector3.forward * 20f + Vector3.left * 8f + Vector3.up * 1f);
		viewPointLeftEND.transform.rotation = transform.rotation;
		viewPointRightGO = new GameObject("viewPointRightGO");
		viewPointRightGO.transform.parent = transform;
		viewPointRightGO.transform.position = transform.position + transform.TransformDirection(Vector3.forward * 2f + Vector3.right * 0.5f);
		viewPointRightGO.transform.rotation = transform.rotation;
		viewPointRightEND = new GameObject("viewPointRightEND");
		viewPointRightEND.transform.parent = transform;
		viewPointRightEND.transform.position = transform.position + transform.TransformDirection(Vector3.forward * 20f + Vector3.right * 8f + Vector3.up * 1f);
		viewPointRightEND.transform.rotation = transform.rotation;
		// The mass marker must be assigned, since its local position becomes the rigidbody's
		// center of mass.
		rigidbody.centerOfMass = mass.localPosition;
		// Must run after the arrays are allocated, because setupCar writes into them using mingci
		// - 1.
		setupCar();
	}

	private void FixedUpdate()
	{
		// The car is not driven until the level has run for GlobalVariate.delaytime seconds, but
		// the table copy below still runs every step.
		if (Time.timeSinceLevelLoad >= GlobalVariate.delaytime)
		{
			waitStart();
		}
		// Runs after waitStart, so a lap index changed in drive takes effect in the same step; lap
		// indices other than 0 to 2 leave the previous values in place.
		switch (circle)
		{
		case 0:
			Max_speed = speed[circle];
			m_Max_speed = speed[circle];
			_engine_power = speedUp[circle];
			aiEnergy.danqi_First_Speed_Up = N2O[circle];
			break;
		case 1:
			Max_speed = speed[circle];
			m_Max_speed = speed[circle];
			_engine_power = speedUp[circle];
			aiEnergy.danqi_First_Speed_Up = N2O[circle];
			break;
		case 2:
			Max_speed = speed[circle];
			m_Max_speed = speed[circle];
			_engine_power = speedUp[circle];
			aiEnergy.danqi_First_Speed_Up = N2O[circle];
			break;
		}
	}

	/// <summary>
	/// Spins all four wheel meshes about their local X axis from the average point velocity of the
	/// two front wheel mounts, signed by whether the car moves forward along its local Z.
	/// </summary>
	private void WheelRoll()
	{
		float wheelSpeed = (rigidbody.GetPointVelocity(wheelFL.transform.parent.position).magnitude + rigidbody.GetPointVelocity(wheelFR.transform.parent.position).magnitude) / 2f;
		float distance = wheelSpeed * 3f;
		// Example: a wheel speed of 10 gives a distance of 30 and rpm = 900 / π ≈ 286.5, so at a
		// 0.02 s step the meshes turn about 17.2 degrees.
		float rpm = distance * 30f / Mathf.PI * (transform.InverseTransformDirection(rigidbody.velocity).z > 0f ? 1f : -1f);
		wheelFL.transform.rotation = wheelFL.transform.parent.rotation * Quaternion.Euler(RotationValue, 0f, 0f);
		wheelFR.transform.rotation = wheelFR.transform.parent.rotation * Quaternion.Euler(RotationValue, 0f, 0f);
		wheelRL.transform.rotation = wheelRL.transform.parent.rotation * Quaternion.Euler(RotationValue, 0f, 0f);
		wheelRR.transform.rotation = wheelRR.transform.parent.rotation * Quaternion.Euler(RotationValue, 0f, 0f);
		RotationValue += rpm * 3f * Time.deltaTime;
	}

	/// <summary>
	/// Only colliders on the colliderside layer tagged leftSide or rightSide count. A hit on the
	/// left diagonal yaws the car half a degree clockwise seen from above, and a hit on the right
	/// diagonal yaws it the other way. The left check wins when both lines hit.
	/// </summary>
	private void changeDirection()
	{
		LayerMask sideMask = 1 << LayerMask.NameToLayer("colliderside");
		if (Physics.Linecast(viewPointLeftGO.transform.position, viewPointLeftEND.transform.position, out var leftHit, sideMask.value) && (leftHit.collider.tag == "leftSide" || leftHit.collider.tag == "rightSide"))
		{
			transform.Rotate(Vector3.up, 0.5f, Space.World);
		}
		else if (Physics.Linecast(viewPointRightGO.transform.position, viewPointRightEND.transform.position, out var rightHit, sideMask.value) && (rightHit.collider.tag == "leftSide" || rightHit.collider.tag == "rightSide"))
		{
			transform.Rotate(Vector3.up, -0.5f, Space.World);
		}
	}

	private int rankingModel()
	{
		_time -= Time.deltaTime;
		if (_time > 0f)
		{
			switch (mingci)
			{
			case 1:
				return 0;
			case 2:
				return 0;
			case 3:
				return 0;
			case 4:
				return 0;
			case 5:
				return 0;
			case 6:
				return 0;
			}
		}
		return 0;
	}

	/// <summary>
	/// Only the first two wheel colliders receive motor torque.
	/// </summary>
	private void drive()
	{
		circle = gameObject.GetComponent<selfAttribute>().circleCount;
		currentspeed = Mathf.Clamp((int)Carspeed2KM(frontwheel1.radius, frontwheel1.rpm), 0, Max_speed);
		if (currentspeed <= Max_speed)
		{
			// Below 700 rpm the full lap torque applies. Above it, SmoothStep eases from
			// _engine_power toward 80 by speedAC at the speed fraction: a curve value of 0.5 with
			// _engine_power 830 gives 455.
			if (frontwheel1.rpm <= 700f)
			{
				Engine_power = _engine_power;
			}
			else
			{
				Engine_power = Mathf.SmoothStep(_engine_power, 80f, speedAC.Evaluate((float)currentspeed / Max_speed));
			}
		}
		// Boost torque from AIenergyControl is added on top.
		frontwheel1.motorTorque = Engine_power + _speedupScale;
		frontwheel2.motorTorque = Engine_power + _speedupScale;
	}

	private void waitStart()
	{
		// Counts only time spent moving faster than 2 units per second.
		if (rigidbody.velocity.magnitude > 2f)
		{
			accelerateTime += Time.deltaTime;
		}
		if (Mathf.Abs(directionChange) > driftValue)
		{
			isMarking = true;
		}
		else
		{
			isMarking = false;
		}
		// A change of waypoint index restarts the stall timer.
		if (m_count != count)
		{
			m_count = count;
			timeWork = 0f;
		}
		else
		{
			timeWork += Time.deltaTime;
		}
		drive();
		// The updates below keep count within 0..Count - 2 if it starts there, so the waypoint at
		// count + 1 always exists.
		if (count < waypoints.Count - 1)
		{
			Vector3 toWaypoint = waypoints[count].transform.position - transform.position;
			directionChange = Vector3.Dot(toWaypoint.normalized, waypoints[count].transform.TransformDirection(Vector3.right));
		}
		_currentPoint = waypoints[count].transform;
		// Within 22 units of the target, advance by one, wrapping to 0 after index Count - 2.
		// Otherwise, within 22 units of the next waypoint, skip ahead by two, wrapping once count
		// reaches Count - 3. With 10 waypoints, being near index 8 while targeting 7 wraps to 0.
		if (Vector3.Distance(transform.position, _currentPoint.transform.position) < 22f)
		{
			if (count == waypoints.Count - 2)
			{
				count = 0;
			}
			else
			{
				count++;
			}
		}
		else if (Vector3.Distance(transform.position, waypoints[count + 1].transform.position) < 22f)
		{
			if (count >= waypoints.Count - 3)
			{
				count = 0;
			}
			else
			{
				count += 2;
			}
		}
		// Between 3 and 5 seconds without progress, retarget the first waypoint from the current
		// index on that lies within 25 units. The early return skips wheel spin, avoidance and
		// steering for that step.
		if (timeWork >= 3f && timeWork < 5f)
		{
			if (count + 1 == waypoints.Count - 1)
			{
				count = 0;
				timeWork = 0f;
			}
			for (int i = count; i < waypoints.Count - 1; i++)
			{
				if (Vector3.Distance(transform.position, waypoints[i].transform.position) < 25f)
				{
					count = i;
					return;
				}
			}
		}
		// After 5 seconds without progress the car is placed back at its current waypoint.
		if (timeWork >= 5f)
		{
			FlipCar();
		}
		WheelRoll();
		duckCar();
		changeDirection();
		// A pending avoidance turn from duckCar yaws the car a quarter degree per step for 0.25 s
		// and overrides waypoint steering.
		if (isturnLeft)
		{
			turnTime += Time.deltaTime;
			transform.Rotate(Vector3.up, -0.25f, Space.World);
			if (turnTime >= 0.25f)
			{
				isturnLeft = false;
				turnTime = 0f;
			}
		}
		else if (isturnRight)
		{
			turnTime += Time.deltaTime;
			transform.Rotate(Vector3.up, 0.25f, Space.World);
			if (turnTime >= 0.25f)
			{
				isturnRight = false;
				turnTime = 0f;
			}
		}
		else if (circle < angleSteer.Length)
		{
			transform.rotation = Quaternion.Slerp(transform.rotation, waypoints[count].transform.rotation, Time.deltaTime * angleSteer[circle]);
		}
		else
		{
			transform.rotation = Quaternion.Slerp(transform.rotation, waypoints[count].transform.rotation, Time.deltaTime * angleSteer[angleSteer.Length - 1]);
		}
	}

	/// <summary>
	/// Puts the car one unit along the current waypoint's local up axis with that waypoint's
	/// rotation, clears the stall timer and sends CarFlash with true to this object's components.
	/// </summary>
	public void FlipCar()
	{
		transform.localPosition = _currentPoint.transform.TransformPoint(0f, 1f, 0f);
		transform.localRotation = _currentPoint.transform.localRotation;
		timeWork = 0f;
		SendMessage("CarFlash", true);
	}

	/// <summary>
	/// Casts two forward rays from points 0.7 units left and right of center against the npc,
	/// player and colliderside layers. Any hit brakes all four wheels, harder the closer it is, and
	/// sets a turn flag toward the clear side.
	/// </summary>
	private void duckCar()
	{
		LayerMask npcMask = 1 << LayerMask.NameToLayer("npc");
		LayerMask playerMask = 1 << LayerMask.NameToLayer("player");
		LayerMask sideMask = 1 << LayerMask.NameToLayer("colliderside");
		Vector3 forward = transform.TransformDirection(Vector3.forward);
		Vector3 rightStart = transform.position + transform.TransformDirection(Vector3.right * 0.7f + Vector3.up * 0.7f);
		Vector3 leftStart = transform.position + transform.TransformDirection(Vector3.left * 0.7f + Vector3.up * 0.7f);
		Vector3 leftEnd = transform.position + transform.TransformDirection(Vector3.left * 4f + Vector3.forward * 10f + Vector3.up * 0.7f);
		Vector3 rightEnd = transform.position + transform.TransformDirection(Vector3.right * 4f + Vector3.forward * 10f + Vector3.up * 0.7f);
		Vector3 left = transform.TransformDirection(Vector3.left);
		Vector3 right = transform.TransformDirection(Vector3.right);
		Vector3 rightSideStart = transform.position + transform.TransformDirection(Vector3.right * 1.3f + Vector3.up * 0.7f);
		Vector3 leftSideStart = transform.position + transform.TransformDirection(Vector3.left * 1.3f + Vector3.up * 0.7f);
		float brakeTorque;
		if (Physics.Raycast(leftStart, forward, out var leftHit, 10f, npcMask.value) || Physics.Raycast(leftStart, forward, out leftHit, 10f, playerMask.value) || Physics.Raycast(leftStart, forward, out leftHit, 10f, sideMask.value))
		{
			isForwardDirection = true;
			// At 9 units the torque is 2000 and at 4.5 units it is 2500; hits between 9 and 10
			// units stay at 2000 because Lerp clamps its factor.
			brakeTorque = Mathf.Lerp(2000f, 3000f, 1f - leftHit.distance / 9f);
			frontwheel1.brakeTorque = brakeTorque;
			frontwheel2.brakeTorque = brakeTorque;
			frontwheel3.brakeTorque = brakeTorque;
			frontwheel4.brakeTorque = brakeTorque;
		}
		else if (Physics.Raycast(rightStart, forward, out var rightHit, 10f, npcMask.value) || Physics.Raycast(rightStart, forward, out rightHit, 10f, playerMask.value) || Physics.Raycast(rightStart, forward, out rightHit, 10f, sideMask.value))
		{
			isForwardDirection = true;
			brakeTorque = Mathf.Lerp(2000f, 3000f, 1f - rightHit.distance / 9f);
			frontwheel1.brakeTorque = brakeTorque;
			frontwheel2.brakeTorque = brakeTorque;
			frontwheel3.brakeTorque = brakeTorque;
			frontwheel4.brakeTorque = brakeTorque;
		}
		else
		{
			isForwardDirection = false;
			brakeSpeed = 0;
			frontwheel1.brakeTorque = 0f;
			frontwheel2.brakeTorque = 0f;
			frontwheel3.brakeTorque = 0f;
			frontwheel4.brakeTorque = 0f;
		}
		// Diagonal rays toward points 4 units out and 10 ahead detect obstacles ahead-left and
		// ahead-right.
		if (Physics.Raycast(leftStart, leftEnd - leftStart, out var leftForwardHit, 10f, npcMask.value) || Physics.Raycast(leftStart, leftEnd - leftStart, out leftForwardHit, 10f, playerMask.value) || Physics.Raycast(leftStart, leftEnd - leftStart, out leftForwardHit, 10f, sideMask.value))
		{
			leftForwardDirection = true;
		}
		else
		{
			leftForwardDirection = false;
		}
		if (Physics.Raycast(rightStart, rightEnd - rightStart, out var rightForwardHit, 10f, npcMask.value) || Physics.Raycast(rightStart, rightEnd - rightStart, out rightForwardHit, 10f, playerMask.value) || Physics.Raycast(rightStart, rightEnd - rightStart, out rightForwardHit, 10f, sideMask.value))
		{
			rightForwardDirection = true;
		}
		else
		{
			rightForwardDirection = false;
		}
		// The side rays use the default layer mask, so any collider within 3 units counts.
		if (Physics.Raycast(leftSideStart, left, out var leftSideHit, 3f))
		{
			leftDirection = true;
		}
		else
		{
			leftDirection = false;
		}
		if (Physics.Raycast(rightSideStart, right, out var rightSideHit, 3f))
		{
			rightDirection = true;
		}
		else
		{
			rightDirection = false;
		}
		// When blocked ahead and ahead-left, turn right only if the right diagonal and right side
		// are clear. When blocked ahead with ahead-left clear, prefer left unless something is
		// beside the left, then fall back to right. Flags are only set here and are cleared in
		// waitStart after the turn time.
		if (isForwardDirection && leftForwardDirection)
		{
			if (!rightForwardDirection && !rightDirection)
			{
				isturnRight = true;
			}
		}
		else if (isForwardDirection && !leftForwardDirection)
		{
			if (!leftDirection)
			{
				isturnLeft = true;
			}
			else if (!rightForwardDirection && !rightDirection)
			{
				isturnRight = true;
			}
		}
	}

	/// <summary>
	/// Draws in the editor the same rays duckCar casts, so both sets of offsets must be kept
	/// matching.
	/// </summary>
	private void OnDrawGizmos()
	{
		Vector3 rightStart = transform.position + transform.TransformDirection(Vector3.right * 0.7f + Vector3.up * 0.7f);
		Vector3 leftStart = transform.position + transform.TransformDirection(Vector3.left * 0.7f + Vector3.up * 0.7f);
		Vector3 rightSideStart = transform.position + transform.TransformDirection(Vector3.right * 1.3f + Vector3.up * 0.7f);
		Vector3 leftSideStart = transform.position + transform.TransformDirection(Vector3.left * 1.3f + Vector3.up * 0.7f);
		Vector3 leftEnd = transform.position + transform.TransformDirection(Vector3.left * 4f + Vector3.forward * 10f + Vector3.up * 0.7f);
		Vector3 rightEnd = transform.position + transform.TransformDirection(Vector3.right * 4f + Vector3.forward * 10f + Vector3.up * 0.7f);
		Gizmos.color = Color.red;
		Vector3 forward = transform.TransformDirection(Vector3.forward) * 10f;
		Vector3 left = transform.TransformDirection(Vector3.left) * 3f;
		Vector3 right = transform.TransformDirection(Vector3.right) * 3f;
		Gizmos.DrawRay(rightStart, forward);
		Gizmos.DrawRay(leftStart, forward);
		Gizmos.DrawRay(leftSideStart, left);
		Gizmos.DrawRay(rightSideStart, right);
		Gizmos.DrawLine(rightStart, rightEnd);
		Gizmos.DrawLine(leftStart, leftEnd);
	}

	private int brakeStart()
	{
		return brakeSpeed;
	}

	/// <summary>
	/// Copies mingci to selfAttribute and loads row mingci - 1 of each saveData table, so mingci
	/// starts at 1. It then points AIWaypointEditor at the folder and prefix for carPath; 0 or any
	/// value above 5 leaves those settings unchanged.
	/// </summary>
	private void setupCar()
	{
		gameObject.GetComponent<selfAttribute>().mingCi = mingci;
		for (int i = 0; i < gameCirle; i++)
		{
			Debug.Log(gameCirle);
			speed[i] = saveData.getInstance().AI_Car_Speed[mingci - 1, i];
			angleSteer[i] = saveData.getInstance().AI_Car_Angle[mingci - 1, i];
			speedUp[i] = saveData.getInstance().AI_Car_SpeedUp[mingci - 1, i];
			N2O[i] = saveData.getInstance().AI_Car_N2O[mingci - 1, i];
		}
		switch (carPath)
		{
		case 0:
			break;
		case 1:
			gameObject.GetComponent<AIWaypointEditor>().folderName = "Waypoints";
			gameObject.GetComponent<AIWaypointEditor>().preName = "Waypoint_";
			break;
		case 2:
			gameObject.GetComponent<AIWaypointEditor>().folderName = "Waypoints1";
			gameObject.GetComponent<AIWaypointEditor>().preName = "Waypoint1_";
			break;
		case 3:
			gameObject.GetComponent<AIWaypointEditor>().folderName = "Waypoints2";
			gameObject.GetComponent<AIWaypointEditor>().preName = "Waypoint2_";
			break;
		case 4:
			gameObject.GetComponent<AIWaypointEditor>().folderName = "Waypoints3";
			gameObject.GetComponent<AIWaypointEditor>().preName = "Waypoint3_";
			break;
		case 5:
			gameObject.GetComponent<AIWaypointEditor>().folderName = "Waypoints4";
			gameObject.GetComponent<AIWaypointEditor>().preName = "Waypoint4_";
			break;
		}
	}

	private void Mass2down()
	{
		js = new JointSpring();
		js.spring = 9500f + 15000f * ((float)currentspeed / Max_speed);
		js.damper = 500f;
		rigidbody.AddForceAtPosition(Vector3.down * (rigidbody.mass * ((float)currentspeed / Max_speed)), frontwheel1.transform.position);
		rigidbody.AddForceAtPosition(Vector3.down * (rigidbody.mass * ((float)currentspeed / Max_speed)), frontwheel2.transform.position);
		rigidbody.AddForceAtPosition(Vector3.down * (rigidbody.mass * ((float)currentspeed / Max_speed)), frontwheel3.transform.position);
		rigidbody.AddForceAtPosition(Vector3.down * (rigidbody.mass * ((float)currentspeed / Max_speed)), frontwheel4.transform.position);
		frontwheel1.suspensionSpring = js;
		frontwheel2.suspensionSpring = js;
		frontwheel3.suspensionSpring = js;
		frontwheel4.suspensionSpring = js;
	}

	private void rayWall()
	{
		LayerMask sideMask = 1 << LayerMask.NameToLayer("colliderside");
		Vector3 origin = transform.position + transform.TransformDirection(Vector3.up * 0.7f);
		Vector3 left = transform.InverseTransformDirection(Vector3.left);
		Vector3 right = transform.InverseTransformDirection(Vector3.right);
		if (Physics.Raycast(origin, left, out var leftHit, 6f, sideMask.value))
		{
			if (leftHit.distance <= 5f)
			{
				AnglechangeValue = Mathf.Lerp(2.5f, 10f, 1f - leftHit.distance / 5f);
			}
			else
			{
				AnglechangeValue = 2.5f;
			}
		}
		else if (Physics.Raycast(origin, right, out var rightHit, 6f, sideMask.value))
		{
			if (rightHit.distance <= 5f)
			{
				AnglechangeValue = Mathf.Lerp(2.5f, 10f, 1f - rightHit.distance / 5f);
			}
			else
			{
				AnglechangeValue = 2.5f;
			}
		}
		else
		{
			AnglechangeValue = 2.5f;
		}
	}

	/// <summary>
	/// Circumference 2πr times rpm gives metres per minute when r is in metres; dividing by 1000
	/// and multiplying by 60 gives km/h. For example, r 0.4 at 500 rpm gives about 75.4.
	/// </summary>
	private float Carspeed2KM(float _r, float _rpm)
	{
		return Mathf.PI * 2f * _r * _rpm / 1000f * 60f;
	}
}
