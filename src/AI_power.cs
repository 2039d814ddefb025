using System;
using System.Collections.Generic;
using UnityEngine;

public class AI_power : MonoBehaviour
{
	public int[] speed;

	public float[] angleSteer;

	public int[] speedUp;

	public int[] N2O;

	public int carPath;

	private int circle;

	public Vector3 AIcarPoint;

	public int AIcarInitMingci;

	public List<GameObject> waypoints;

	public int count;

	public int m_count;

	public Transform _currentPoint;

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

	public float driftValue;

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

	public int Max_speed = 275;

	public float Engine_power = 830f;

	public static bool isMarking = false;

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

	private float leftTime;

	private AIenergyControl aiEnergy;

	public int currentspeed;

	public int m_Max_speed;

	public float _speedupScale;

	private float RotationValue;

	public AnimationCurve speedAC;

	private float _engine_power;

	private JointSpring js;

	private void Start()
	{
		_engine_power = Engine_power;
		aiEnergy = base.gameObject.GetComponent<AIenergyControl>();
		speed = new int[5];
		angleSteer = new float[5];
		speedUp = new int[5];
		N2O = new int[5];
		Vertical = 1f;
		_time = (float)(6 - mingci) * 4f;
		viewPointLeftGO = new GameObject("viewPointLeftGO");
		viewPointLeftGO.transform.parent = base.transform;
		viewPointLeftGO.transform.position = base.transform.position + base.transform.TransformDirection(Vector3.forward * 2f + Vector3.left * 0.5f);
		viewPointLeftGO.transform.rotation = base.transform.rotation;
		viewPointLeftEND = new GameObject("viewPointLeftEND");
		viewPointLeftEND.transform.parent = base.transform;
		viewPointLeftEND.transform.position = base.transform.position + base.transform.TransformDirection(Vector3.forward * 20f + Vector3.left * 8f + Vector3.up * 1f);
		viewPointLeftEND.transform.rotation = base.transform.rotation;
		viewPointRightGO = new GameObject("viewPointRightGO");
		viewPointRightGO.transform.parent = base.transform;
		viewPointRightGO.transform.position = base.transform.position + base.transform.TransformDirection(Vector3.forward * 2f + Vector3.right * 0.5f);
		viewPointRightGO.transform.rotation = base.transform.rotation;
		viewPointRightEND = new GameObject("viewPointRightEND");
		viewPointRightEND.transform.parent = base.transform;
		viewPointRightEND.transform.position = base.transform.position + base.transform.TransformDirection(Vector3.forward * 20f + Vector3.right * 8f + Vector3.up * 1f);
		viewPointRightEND.transform.rotation = base.transform.rotation;
		base.rigidbody.centerOfMass = mass.localPosition;
		setupCar();
	}

	private void FixedUpdate()
	{
		if (Time.timeSinceLevelLoad >= GlobalVariate.delaytime)
		{
			waitStart();
		}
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

	private void WheelRoll()
	{
		float num = (base.rigidbody.GetPointVelocity(wheelFL.transform.parent.position).magnitude + base.rigidbody.GetPointVelocity(wheelFR.transform.parent.position).magnitude) / 2f;
		float num2 = num * 3f;
		float num3 = num2 * 30f / (float)Math.PI * ((!(base.transform.InverseTransformDirection(base.rigidbody.velocity).z > 0f)) ? (-1f) : 1f);
		wheelFL.transform.rotation = wheelFL.transform.parent.rotation * Quaternion.Euler(RotationValue, 0f, 0f);
		wheelFR.transform.rotation = wheelFR.transform.parent.rotation * Quaternion.Euler(RotationValue, 0f, 0f);
		wheelRL.transform.rotation = wheelRL.transform.parent.rotation * Quaternion.Euler(RotationValue, 0f, 0f);
		wheelRR.transform.rotation = wheelRR.transform.parent.rotation * Quaternion.Euler(RotationValue, 0f, 0f);
		RotationValue += num3 * 3f * Time.deltaTime;
	}

	private void changeDirection()
	{
		LayerMask layerMask = 1 << LayerMask.NameToLayer("colliderside");
		if (Physics.Linecast(viewPointLeftGO.transform.position, viewPointLeftEND.transform.position, out var hitInfo, layerMask.value) && (hitInfo.collider.tag == "leftSide" || hitInfo.collider.tag == "rightSide"))
		{
			base.transform.Rotate(Vector3.up, 0.5f, Space.World);
		}
		else if (Physics.Linecast(viewPointRightGO.transform.position, viewPointRightEND.transform.position, out var hitInfo2, layerMask.value) && (hitInfo2.collider.tag == "leftSide" || hitInfo2.collider.tag == "rightSide"))
		{
			base.transform.Rotate(Vector3.up, -0.5f, Space.World);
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

	private void aaa()
	{
		circle = base.gameObject.GetComponent<selfAttribute>().circleCount;
		currentspeed = Mathf.Clamp((int)Carspeed2KM(frontwheel1.radius, frontwheel1.rpm), 0, Max_speed);
		if (currentspeed <= Max_speed)
		{
			if (frontwheel1.rpm <= 700f)
			{
				Engine_power = _engine_power;
			}
			else
			{
				Engine_power = Mathf.SmoothStep(_engine_power, 80f, speedAC.Evaluate((float)currentspeed / (float)Max_speed));
			}
		}
		frontwheel1.motorTorque = Engine_power + _speedupScale;
		frontwheel2.motorTorque = Engine_power + _speedupScale;
	}

	private void waitStart()
	{
		if (base.rigidbody.velocity.magnitude > 2f)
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
		if (m_count != this.count)
		{
			m_count = this.count;
			timeWork = 0f;
		}
		else
		{
			timeWork += Time.deltaTime;
		}
		aaa();
		if (this.count < waypoints.Count - 1)
		{
			Vector3 lhs = waypoints[this.count].transform.position - base.transform.position;
			directionChange = Vector3.Dot(lhs.normalized, waypoints[this.count].transform.TransformDirection(Vector3.right));
		}
		_currentPoint = waypoints[this.count].transform;
		if (Vector3.Distance(base.transform.position, _currentPoint.transform.position) < 22f)
		{
			if (this.count == waypoints.Count - 2)
			{
				this.count = 0;
			}
			else
			{
				this.count++;
			}
		}
		else if (Vector3.Distance(base.transform.position, waypoints[this.count + 1].transform.position) < 22f)
		{
			if (this.count >= waypoints.Count - 3)
			{
				this.count = 0;
			}
			else
			{
				this.count += 2;
			}
		}
		if (timeWork >= 3f && timeWork < 5f)
		{
			if (this.count + 1 == waypoints.Count - 1)
			{
				this.count = 0;
				timeWork = 0f;
			}
			for (int i = this.count; i < waypoints.Count - 1; i++)
			{
				if (Vector3.Distance(base.transform.position, waypoints[i].transform.position) < 25f)
				{
					this.count = i;
					return;
				}
			}
		}
		if (timeWork >= 5f)
		{
			FlipCar();
		}
		WheelRoll();
		duckCar();
		changeDirection();
		if (isturnLeft)
		{
			leftTime += Time.deltaTime;
			base.transform.Rotate(Vector3.up, -0.25f, Space.World);
			if (leftTime >= 0.25f)
			{
				isturnLeft = false;
				leftTime = 0f;
			}
		}
		else if (isturnRight)
		{
			leftTime += Time.deltaTime;
			base.transform.Rotate(Vector3.up, 0.25f, Space.World);
			if (leftTime >= 0.25f)
			{
				isturnRight = false;
				leftTime = 0f;
			}
		}
		else if (circle < angleSteer.Length)
		{
			base.transform.rotation = Quaternion.Slerp(base.transform.rotation, waypoints[this.count].transform.rotation, Time.deltaTime * angleSteer[circle]);
		}
		else
		{
			base.transform.rotation = Quaternion.Slerp(base.transform.rotation, waypoints[this.count].transform.rotation, Time.deltaTime * angleSteer[angleSteer.Length - 1]);
		}
	}

	public void FlipCar()
	{
		base.transform.localPosition = _currentPoint.transform.TransformPoint(0f, 1f, 0f);
		base.transform.localRotation = _currentPoint.transform.localRotation;
		timeWork = 0f;
		SendMessage("CarFlash", true);
	}

	private void duckCar()
	{
		LayerMask layerMask = 1 << LayerMask.NameToLayer("npc");
		LayerMask layerMask2 = 1 << LayerMask.NameToLayer("player");
		LayerMask layerMask3 = 1 << LayerMask.NameToLayer("colliderside");
		Vector3 vector = base.transform.TransformDirection(Vector3.forward);
		Vector3 vector2 = base.transform.position + base.transform.TransformDirection(Vector3.right * 0.7f + Vector3.up * 0.7f);
		Vector3 vector3 = base.transform.position + base.transform.TransformDirection(Vector3.left * 0.7f + Vector3.up * 0.7f);
		Vector3 vector4 = base.transform.position + base.transform.TransformDirection(Vector3.left * 4f + Vector3.forward * 10f + Vector3.up * 0.7f);
		Vector3 vector5 = base.transform.position + base.transform.TransformDirection(Vector3.right * 4f + Vector3.forward * 10f + Vector3.up * 0.7f);
		Vector3 vector6 = base.transform.TransformDirection(Vector3.left);
		Vector3 vector7 = base.transform.TransformDirection(Vector3.right);
		Vector3 vector8 = base.transform.position + base.transform.TransformDirection(Vector3.right * 1.3f + Vector3.up * 0.7f);
		Vector3 vector9 = base.transform.position + base.transform.TransformDirection(Vector3.left * 1.3f + Vector3.up * 0.7f);
		float num;
		if (Physics.Raycast(vector3, vector, out var hitInfo, 10f, layerMask.value) || Physics.Raycast(vector3, vector, out hitInfo, 10f, layerMask2.value) || Physics.Raycast(vector3, vector, out hitInfo, 10f, layerMask3.value))
		{
			isForwardDirection = true;
			num = Mathf.Lerp(2000f, 3000f, 1f - hitInfo.distance / 9f);
			frontwheel1.brakeTorque = num;
			frontwheel2.brakeTorque = num;
			frontwheel3.brakeTorque = num;
			frontwheel4.brakeTorque = num;
		}
		else if (Physics.Raycast(vector2, vector, out var hitInfo2, 10f, layerMask.value) || Physics.Raycast(vector2, vector, out hitInfo2, 10f, layerMask2.value) || Physics.Raycast(vector2, vector, out hitInfo2, 10f, layerMask3.value))
		{
			isForwardDirection = true;
			num = Mathf.Lerp(2000f, 3000f, 1f - hitInfo2.distance / 9f);
			frontwheel1.brakeTorque = num;
			frontwheel2.brakeTorque = num;
			frontwheel3.brakeTorque = num;
			frontwheel4.brakeTorque = num;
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
		if (Physics.Raycast(vector3, vector4 - vector3, out var hitInfo3, 10f, layerMask.value) || Physics.Raycast(vector3, vector4 - vector3, out hitInfo3, 10f, layerMask2.value) || Physics.Raycast(vector3, vector4 - vector3, out hitInfo3, 10f, layerMask3.value))
		{
			leftForwardDirection = true;
		}
		else
		{
			leftForwardDirection = false;
		}
		if (Physics.Raycast(vector2, vector5 - vector2, out var hitInfo4, 10f, layerMask.value) || Physics.Raycast(vector2, vector5 - vector2, out hitInfo4, 10f, layerMask2.value) || Physics.Raycast(vector2, vector5 - vector2, out hitInfo4, 10f, layerMask3.value))
		{
			rightForwardDirection = true;
		}
		else
		{
			rightForwardDirection = false;
		}
		if (Physics.Raycast(vector9, vector6, out var hitInfo5, 3f))
		{
			leftDirection = true;
		}
		else
		{
			leftDirection = false;
		}
		if (Physics.Raycast(vector8, vector7, out var hitInfo6, 3f))
		{
			rightDirection = true;
		}
		else
		{
			rightDirection = false;
		}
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

	private void OnDrawGizmos()
	{
		Vector3 vector = base.transform.position + base.transform.TransformDirection(Vector3.right * 0.7f + Vector3.up * 0.7f);
		Vector3 vector2 = base.transform.position + base.transform.TransformDirection(Vector3.left * 0.7f + Vector3.up * 0.7f);
		Vector3 vector3 = base.transform.position + base.transform.TransformDirection(Vector3.right * 1.3f + Vector3.up * 0.7f);
		Vector3 vector4 = base.transform.position + base.transform.TransformDirection(Vector3.left * 1.3f + Vector3.up * 0.7f);
		Vector3 vector5 = base.transform.position + base.transform.TransformDirection(Vector3.left * 4f + Vector3.forward * 10f + Vector3.up * 0.7f);
		Vector3 vector6 = base.transform.position + base.transform.TransformDirection(Vector3.right * 4f + Vector3.forward * 10f + Vector3.up * 0.7f);
		Gizmos.color = Color.red;
		Vector3 vector7 = base.transform.TransformDirection(Vector3.forward) * 10f;
		Vector3 vector8 = base.transform.TransformDirection(Vector3.left) * 3f;
		Vector3 vector9 = base.transform.TransformDirection(Vector3.right) * 3f;
		Gizmos.DrawRay(vector, vector7);
		Gizmos.DrawRay(vector2, vector7);
		Gizmos.DrawRay(vector4, vector8);
		Gizmos.DrawRay(vector3, vector9);
		Gizmos.DrawLine(vector, vector6);
		Gizmos.DrawLine(vector2, vector5);
	}

	private int brakeStart()
	{
		return brakeSpeed;
	}

	private void setupCar()
	{
		base.gameObject.GetComponent<selfAttribute>().mingCi = mingci;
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
			base.gameObject.GetComponent<AIWaypointEditor>().folderName = "Waypoints";
			base.gameObject.GetComponent<AIWaypointEditor>().preName = "Waypoint_";
			break;
		case 2:
			base.gameObject.GetComponent<AIWaypointEditor>().folderName = "Waypoints1";
			base.gameObject.GetComponent<AIWaypointEditor>().preName = "Waypoint1_";
			break;
		case 3:
			base.gameObject.GetComponent<AIWaypointEditor>().folderName = "Waypoints2";
			base.gameObject.GetComponent<AIWaypointEditor>().preName = "Waypoint2_";
			break;
		case 4:
			base.gameObject.GetComponent<AIWaypointEditor>().folderName = "Waypoints3";
			base.gameObject.GetComponent<AIWaypointEditor>().preName = "Waypoint3_";
			break;
		case 5:
			base.gameObject.GetComponent<AIWaypointEditor>().folderName = "Waypoints4";
			base.gameObject.GetComponent<AIWaypointEditor>().preName = "Waypoint4_";
			break;
		}
	}

	private void Mass2down()
	{
		js = default(JointSpring);
		js.spring = 9500f + 15000f * ((float)currentspeed / (float)Max_speed);
		js.damper = 500f;
		base.rigidbody.AddForceAtPosition(Vector3.down * (base.rigidbody.mass * ((float)currentspeed / (float)Max_speed)), frontwheel1.transform.position);
		base.rigidbody.AddForceAtPosition(Vector3.down * (base.rigidbody.mass * ((float)currentspeed / (float)Max_speed)), frontwheel2.transform.position);
		base.rigidbody.AddForceAtPosition(Vector3.down * (base.rigidbody.mass * ((float)currentspeed / (float)Max_speed)), frontwheel3.transform.position);
		base.rigidbody.AddForceAtPosition(Vector3.down * (base.rigidbody.mass * ((float)currentspeed / (float)Max_speed)), frontwheel4.transform.position);
		frontwheel1.suspensionSpring = js;
		frontwheel2.suspensionSpring = js;
		frontwheel3.suspensionSpring = js;
		frontwheel4.suspensionSpring = js;
	}

	private void rayWall()
	{
		LayerMask layerMask = 1 << LayerMask.NameToLayer("colliderside");
		Vector3 vector = base.transform.position + base.transform.TransformDirection(Vector3.up * 0.7f);
		Vector3 vector2 = base.transform.InverseTransformDirection(Vector3.left);
		Vector3 vector3 = base.transform.InverseTransformDirection(Vector3.right);
		if (Physics.Raycast(vector, vector2, out var hitInfo, 6f, layerMask.value))
		{
			if (hitInfo.distance <= 5f)
			{
				AnglechangeValue = Mathf.Lerp(2.5f, 10f, 1f - hitInfo.distance / 5f);
			}
			else
			{
				AnglechangeValue = 2.5f;
			}
		}
		else if (Physics.Raycast(vector, vector3, out var hitInfo2, 6f, layerMask.value))
		{
			if (hitInfo2.distance <= 5f)
			{
				AnglechangeValue = Mathf.Lerp(2.5f, 10f, 1f - hitInfo2.distance / 5f);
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

	private float Carspeed2KM(float _r, float _rpm)
	{
		return Mathf.PI * 2f * _r * _rpm / 1000f * 60f;
	}
}
