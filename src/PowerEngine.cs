/*
 * Drives a Unity car through its WheelColliders, with static fields shared with other scripts.
 * Awake and Start load tuning, settings and components first. After a start delay, each physics
 * step then reads throttle and optional tilt steering. It spins the wheel meshes and applies
 * torque from a curve-shaped gear rule, then steers and switches tyre friction between grip and
 * drift. A downward ray decides whether driving is allowed on the next step. Update picks the
 * steering range from the tilt setting and tracks drift distance; collision callbacks end drifts
 * and clear the perfect-run flag.
 */
using UnityEngine;

public class PowerEngine : MonoBehaviour {
	
	//前轮碰撞器 
	public WheelCollider[] Wheel_Front = new WheelCollider[2];
	//后轮碰撞器
	public WheelCollider[] Wheel_Near = new WheelCollider[2];
	/// <summary>
	/// Visual wheel meshes: during a drift only indices 0 and 1 get a steering yaw, while 2 and 3
	/// keep their parent's rotation. Each one needs a parent, because WheelRoll reads the parent's
	/// position and rotation.
	/// </summary>
	public GameObject[] Wheels = new GameObject[4];
	/// <summary>
	/// Its localPosition becomes the rigidbody's centre of mass in Start, so it must be assigned.
	/// </summary>
	public Transform _mass;

	/// <summary>
	/// The edit pair is used when Isgravity is false and the android pair when it is true; Update
	/// copies the chosen pair into _steer_min and _steer_max every frame.
	/// </summary>
	public float _steer_min_edit = 2f;
	public float _steer_max_edit = 7f;
	
	public float _steer_min_android=2f;
	public float _steer_max_android = 9f;

	void Awake() {
		// Once setApplyCar has filled LevelUpValue, the applied car's values replace the inspector's.
		if (LevelUpValue._myMaxSpeed > 0) {
			Maxspeed = LevelUpValue._myMaxSpeed;
			GearRatio[0] = LevelUpValue._mySpeedUp;
			_steer_min_edit = _steer_min_android = LevelUpValue._myMinSteer;
			_steer_max_edit = _steer_max_android = LevelUpValue._myMaxSteer;
		}
		// Copies Maxspeed into the static before any Start runs; the static is
		// shared by every PowerEngine.
		_Maxspeed = Maxspeed;
	}

	/// <summary>
	/// Set in UpdateFriction but read earlier in the same step by steerRound, so the wheels steer
	/// with the previous step's angle.
	/// </summary>
	private float _steerAngle;
	private float _steer_min;
	private float _steer_max;


	public float _DragScale=250f;
	public float _steershow=25f;
	public int currentspeed;

	/// <summary>
	/// Divides currentspeed in every speed ratio below (curve input, steer lerp, downforce,
	/// spring), so a value of 0 makes those ratios non-finite.
	/// </summary>
	public int Maxspeed = 250;

	public float _driftvalue=100;
	/// <summary>
	/// Once _tt reaches this many seconds IsPerfect returns true, and _tt then restarts from zero.
	/// </summary>
	public float _perfect_RuningTime;
	public float Sensitivityscale = 2f;
	public bool Isgravity=true;
	/// <summary>
	/// Static, so with several PowerEngine instances the last Awake sets it for all of them.
	/// </summary>
	public static int _Maxspeed;
	public static bool _CanRun;
	/// <summary>
	/// Added to both ends of the torque blend in ShiftGear, raising the base torque and the
	/// top-speed torque by the same amount.
	/// </summary>
	public static float _speedupScale=0;

	/// <summary>
	/// Steer angle captured when a drift begins; 0 means nothing is captured yet, and leaving a
	/// drift resets it.
	/// </summary>
	public float _currentsteer;
	private selfAttribute self;
	private energyControl ec;

	/// <summary>
	/// Steering input in the range the wheels expect; only the tilt branch of gamestart writes it,
	/// so with tilt off it keeps whatever value it already has.
	/// </summary>
	[HideInInspector]
	public float _ishorizontal;
	public static float driftdistance;

	/// <summary>
	/// 检测变速相关
	/// </summary>
	public float[] GearRatio;
	public int currentGear;
	/// <summary>
	/// Overwritten by ShiftGear on every Run from GearRatio[0], so GearRatio needs at least one
	/// element, and the inspector value only lasts until the first Run.
	/// </summary>
	public float EngineTorgue = 600.0f;
	//最大马达转速
	[HideInInspector]
	public	float MaxEngineRPM = 3000.0f;
	//最小马达转速
	[HideInInspector]
	public	float MinEngineRPM = 1000.0f;

	public float EngineRPM;
	public float _accelerateScale;
	/// <summary>
	/// Sampled at currentspeed / Maxspeed, normally 0 to 1; Run negates it and ShiftGear uses it as
	/// the blend factor.
	/// </summary>
	public AnimationCurve ac;
	private float t1, t2;
	public float _time;
	/// <summary>
	/// Only element 0 is written: it keeps taking _time while front rpm is below 700, so it ends as
	/// the last moment the wheel was that slow.
	/// </summary>
	public float[] _timearray = new float[4];
	private bool isrecord;
	private int appGear;

	private WheelFrictionCurve wfc;
	public static bool isDrifting;
	private float _driftingtag;
	public float previousrpm;
	private WheelFrictionCurve _wfc;
	public float driftscale;

	/// <summary>
	/// Grip outside a drift; the Min values are the floors the drift friction is clamped to.
	/// </summary>
	public float wheel_extremum = 300.0f;
	public float wheel_asymptote = 150.0f;
	public float wheel_Min_asymptote = 50.0f;
	public float wheel_Min_extremum = 100.0f;
	/// <summary>
	/// Seconds of zero steering input during a drift; after 0.25 s the drift ends.
	/// </summary>
	private float _swtich_drifting_time;

	private WheelFrictionCurve wfc_test;

	/// <summary>
	/// 漂移
	/// </summary>
	private Vector3 _startDriftpos;
	/// <summary>
	/// Update measures drift distance from _startDriftpos, with Vector3.zero meaning unset;
	/// RecordPos writes it and drift exits write the end.
	/// </summary>
	private Vector3 _enddriftpos;


	/// <summary>
	/// 车身偏移跟
	/// </summary>
	public Transform _driftdirection;
	private float drifttime;
	/// <summary>
	/// Accumulated pitch in degrees applied to the wheel meshes; WheelRoll adds to it after using
	/// it, so the meshes lag by one step.
	/// </summary>
	private float RotationValue;

	public float _tt;


	/// <summary>
	/// Length of the downward road ray, which starts 1 unit above the car origin; rightdir and
	/// forwarddir place the ends of the two side linecasts.
	/// </summary>
	public float raydistance;
	public float ray_side_distance;
	public float rightdir;
	public float forwarddir;

 

	/// <summary>
	/// 衰减
	/// </summary>
	private JointSpring js;


	/// <summary>
	/// Values filled by the car-upgrade code; Awake only applies them when _myMaxSpeed is above
	/// zero.
	/// </summary>
	public static class LevelUpValue {

		public static float _mySpeedUp;
		public static int _myMaxSpeed;
		public static float _myMaxSteer;
		public static float _myMinSteer;
		public static float _myN2OValue;
		public static float _myCarHealth=0;
		
		
	}
	// Use this for initialization
	static PowerEngine m_PowerEngine;
	/// <summary>
	/// Start runs after every Awake, so _Maxspeed is already set here; m_PowerEngine becomes the
	/// last started instance, and getInstance returns null before any Start.
	/// </summary>
	void Start () {
		setSensitivityAndGravity();
		wfc_initialize ();
		rigidbody.centerOfMass = _mass.localPosition;
		ec = GetComponent<energyControl> ();
		self = GetComponent<selfAttribute>();

		m_PowerEngine = this;

	}

	void setSensitivityAndGravity() {
	
		Sensitivityscale = saveData.getInstance().getDelicacy();
		Isgravity = saveData.getInstance().getIsGravity();
		print(Isgravity);
	}

	public static PowerEngine getInstance() {

		return m_PowerEngine;
	}

	void Update()
	{
		// While the game is paused, settings are re-read every frame so changes made then take
		// effect on resume.
		if (Time.timeScale == 0) {
		
			setSensitivityAndGravity();
		}
		if (Isgravity) {
			_steer_min = _steer_min_android;
			_steer_max= _steer_max_android;

		} else {

			_steer_min=_steer_min_edit;
			_steer_max = _steer_max_edit;
		}
		// driftdistance follows the car while drifting and drops to 0 only once the start point is
		// zero and no drift is running; in every other case it keeps its last value.
		if (_startDriftpos!=Vector3.zero&&PowerEngine.isDrifting) {
		
			driftdistance=Vector3.Distance(_startDriftpos, transform.position);

		}

		if (_startDriftpos==Vector3.zero&&PowerEngine.isDrifting==false) {
			
			driftdistance=0f;
		}
		
	}
	
	void FixedUpdate () {

		// Driving starts GlobalVariate.delaytime seconds after the level loads, one gamestart each
		// physics step.
		if (Time.timeSinceLevelLoad >= GlobalVariate.delaytime)
			gamestart ();


	}

	void gamestart() {
	
		float key_WS = Input.GetAxis ("Vertical");		
		
		if (Isgravity) {
			
			
			var _acc_x=Input.acceleration.x;
			
			
			// Dead zone of ±0.05; a reading of exactly ±0.05 matches neither test and keeps the
			// old input. Example: x = 0.3 with Sensitivityscale 2 gives 0.6.
			if (_acc_x>-0.05f&&_acc_x<0.05f) {
				
				
				_ishorizontal = 0f;
				
				
			}
			
			if (_acc_x<-0.05f||_acc_x>0.05f) {
				
				
				_ishorizontal = Input.acceleration.x * Sensitivityscale;
				
				
			}	
			
		} 
		

		
		WheelRoll(_ishorizontal);
		
		// currentspeed here is the previous step's value; it is recomputed further down.
		// When this branch is skipped, the front wheels' motorTorque drops to zero.
		if (currentspeed < Maxspeed && !gameMode.getInstance().isGameOver)
		{
			rigidbody.drag = 0.0f;
			// Needs the road ray from the previous step (RayEvent runs last) and self.circleCount
			// below self.run_circle.
			if (_CanRun && self.circleCount < self.run_circle)
			{
				Run(key_WS);
				// Clears the front brake torque that the side-wall checks in RayEvent add up, once
				// torque is applied again.
				if (Wheel_Front [0].brakeTorque > 0) {
					BrakeCar (false);

				}
				
			}
		}
		else
			for (int i = 0; i < 2; ++i)
				Wheel_Front[i].motorTorque = 0.0f;
			
			
		if (gameMode.getInstance().isGameOver && Wheel_Front[0].brakeTorque >= 10)
		{
			for (int i = 0; i < Wheel_Front.Length; ++i)
			{
				Wheel_Front[i].brakeTorque = 1000.0f;
				Wheel_Near[i].brakeTorque = 1000.0f;
			}
		}
		
		// After game over, the front brakes take 500 on top of the 1000 set above.
		if (gameMode.getInstance().isGameOver)
		{
			for (int i = 0; i < Wheel_Front.Length; ++i)
			{
				Wheel_Front[i].brakeTorque += 500.0f;
			}
		}
		
		
		// When none of the three energy flags is set, reaching the static cap cuts torque and adds
		// a little drag.
		if (!ec.energy_first&&!ec.energy_second&&!ec.isJiaSuDai)
		{
			if (currentspeed >= _Maxspeed)
			{
				EngineTorgue = 0.0f;
				rigidbody.drag = 0.1f;
			
			}
			
		}
		
		
		// Reverse rpm gives a negative speed, which clamps to 0, so currentspeed never reports
		// reversing.
		currentspeed = Mathf.Clamp((int)Carspeed2KM(Wheel_Front[0].radius,Wheel_Front[0].rpm), 0, Maxspeed);
		steerRound(_ishorizontal);
		UpdateFriction(_ishorizontal, key_WS);
		_tt += Time.deltaTime;
		
		
		GlobalVariate.IsPrefectRuning = IsPerfect(_tt);
		
		if (_tt > _perfect_RuningTime)
		{
			_tt = 0.0f;
		}
		
		// Runs last, so the _CanRun it sets only gates the next step's Run.
		RayEvent();

	}

	void Run(float key_WS)
	{
			Mass2down();
			ShiftGear();
		// Stored in t1 only; nothing else in this class reads it.
		t1 = Maxspeed * -ac.Evaluate((float)currentspeed / Maxspeed);

			for (int i = 0; i < 2; ++i)
			{
				Wheel_Front[i].motorTorque = EngineTorgue;
			}
		_time += Time.deltaTime;
		if (Wheel_Front [0].rpm < 700) {
		
			_timearray[0]=_time;
		}
	}


	/// <summary>
	/// Below 700 front rpm, torque is the base GearRatio[0] + _speedupScale; above that, it blends
	/// toward 80 + _speedupScale as the curve value rises. Example: base 300, boost 0, curve 0.5
	/// gives SmoothStep(300, 80, 0.5) = 190.
	/// </summary>
	private void ShiftGear() {


		if (Wheel_Front[0].rpm <= 700) {
				EngineTorgue = GearRatio[0]+_speedupScale;
			
		}else
			EngineTorgue=Mathf.SmoothStep(GearRatio[0]+_speedupScale,80+_speedupScale,ac.Evaluate((float)currentspeed / Maxspeed));


	}
	/// <summary>
	/// Below 1 m/s the body itself pivots key_AD degrees per step around a point 5 units to the
	/// side, and the wheel steer angle stays as it was; at higher speed only the front wheels
	/// steer.
	/// </summary>
	void steerRound(float key_AD)
	{
		if (rigidbody.velocity.magnitude < 1f)
		{
			_steershow = key_AD * 0.5f * 25f;
			transform.RotateAround(transform.position + transform.right * 5.0f * key_AD, transform.up, key_AD * 1.0f);
			Vector3 point0 = transform.position + transform.right * 5.0f * key_AD;
			Vector3 point1 = point0 + Vector3.up * 5.0f;
			Debug.DrawLine(point0, point1, Color.red);
		}
		else
		{
			for (int i = 0; i < 2; ++i)
			{
				Wheel_Front[i].steerAngle = _steerAngle * key_AD;
			}
		}
	}

	void RecordPos(bool isrecord)
	{
		if (isrecord) {
			_startDriftpos = transform.position;

		}
	}


	/// <summary>
	/// Only slip and stiffness stay fixed; the drift branch of UpdateFriction rewrites the extremum
	/// and asymptote values each step.
	/// </summary>
	void wfc_initialize()
	{
		wfc_test.extremumSlip = 1.0f;
		wfc_test.extremumValue = 800.0f;
		wfc_test.asymptoteSlip = 2.0f;
		wfc_test.asymptoteValue = 400.0f;
		wfc_test.stiffness = 1.0f;
		
	}
	void BrakeOrDrift(float key_AD)
	{
	}
	
	/// <summary>
	/// true brakes every front wheel at 1000; false releases only the first two.
	/// </summary>
	void BrakeCar(bool isbrake)
	{
		if (isbrake)
		{
			for (int i = 0; i < Wheel_Front.Length; ++i)
			{
				Wheel_Front[i].brakeTorque = 1000;
			}
		}
		else
		{
			for (int i = 0; i < 2; i++)
			{
				Wheel_Front[i].brakeTorque = 0;
				
			} 
		}
		
		
		
	}
	
	void UpdateFriction(float key_AD, float key_WS)
	{
		BrakeOrDrift(key_AD);

		Vector3 _localvelocity=transform.InverseTransformDirection(rigidbody.velocity);
		// Lateral speed squared; 10 m/s yields 100.
		float lateralSpeedSquared = Mathf.Abs(_localvelocity.x * _localvelocity.x);



				// These are the same in both branches; only the extremum and asymptote values
				// depend on the drift state.
				wfc.extremumSlip = 1.0f;
				wfc.asymptoteSlip = 2.0f;
				wfc.stiffness = 1.0f;

		if (!isDrifting)
		{
			drifttime = 0;
			if (_currentsteer != 0)
				_currentsteer = 0;
			
			// Steering narrows with speed: max 9 and min 2 at 125 of 250 give 5.5.
			_steerAngle = Mathf.Lerp(_steer_max, _steer_min, (float)currentspeed / Maxspeed);
			wfc.extremumValue = wheel_extremum;
			wfc.asymptoteValue = wheel_asymptote;
			for (int i = 0; i < 2; ++i)
			{
				Wheel_Near[i].sidewaysFriction = wfc;
				Wheel_Near[i].forwardFriction = wfc;
				Wheel_Front[i].sidewaysFriction = wfc;
				Wheel_Front[i].forwardFriction = wfc;
			}
		}
		else
		{
			drifttime += Time.deltaTime;
			
			if (_currentsteer == 0)
				_currentsteer = _steerAngle;
			
			_steerAngle = _currentsteer + _driftvalue;
			
			
			// Drifting trades sideways grip for lateral speed and raises forward grip. Example:
			// 100 gives extremum 200 (clamped between 100 and 300) and asymptote 50; forward
			// values 400 and 250 are clamped up to 800 and 400.
			wfc.extremumValue = Mathf.Clamp(wheel_extremum - lateralSpeedSquared, wheel_Min_extremum, wheel_extremum);
			wfc.asymptoteValue = Mathf.Clamp(wheel_asymptote - lateralSpeedSquared, wheel_Min_asymptote, wheel_asymptote);
			
			wfc_test.extremumValue = Mathf.Clamp(wheel_extremum + lateralSpeedSquared, 800, 1200);
			wfc_test.asymptoteValue = Mathf.Clamp(wheel_asymptote + lateralSpeedSquared, 400, 800);
			
			for (int i = 0; i < 2; ++i)
			{
				Wheel_Near[i].sidewaysFriction = wfc;
				Wheel_Near[i].forwardFriction = wfc_test;
				Wheel_Front[i].sidewaysFriction = wfc;
				Wheel_Front[i].forwardFriction = wfc_test;
			}
			
			// Exact equality, so the drift only ends here when the rpm is exactly zero.
			if (Wheel_Front[0].rpm == 0)
			{
				_enddriftpos = transform.position;
				isDrifting = false;
				_driftingtag = 0;
			}
			
			if (key_AD==0) {
				_swtich_drifting_time+=Time.deltaTime;
				if (_swtich_drifting_time>0.25f) {
					
					
					_enddriftpos = transform.position;
					isDrifting = false;
					_driftingtag = 0;
				}
				
				
				
			}else
			{
				_swtich_drifting_time=0f;
			}
			
			
			return;


		}
	}


	void WheelRoll(float key_AD)
	{
		// Uses the speed at the parents of the two front meshes. Example: 2 m/s forward gives y ≈
		// 57.3, so at a 0.02 s step RotationValue grows by about 3.44 degrees; reverse local
		// velocity flips the sign.
		float speed = (rigidbody.GetPointVelocity(Wheels[0].transform.parent.position).magnitude + rigidbody.GetPointVelocity(Wheels[1].transform.parent.position).magnitude) / 2.0f;
		float distance = speed * 3.0f;
		float y = distance * 9.549296f * (transform.InverseTransformDirection(rigidbody.velocity).z > 0 ? 1 : -1);
		if (isDrifting)
		{
			Wheels[0].transform.rotation = Wheels[0].transform.parent.rotation * Quaternion.Euler(RotationValue, 30.0f * -key_AD, 0);
			Wheels[1].transform.rotation = Wheels[1].transform.parent.rotation * Quaternion.Euler(RotationValue, 30.0f * -key_AD, 0);
			Wheels[2].transform.rotation = Wheels[2].transform.parent.rotation * Quaternion.Euler(0, 0, 0);
			Wheels[3].transform.rotation = Wheels[3].transform.parent.rotation * Quaternion.Euler(0, 0, 0);
		}
		else
		{
			
			Wheels[0].transform.rotation = Wheels[0].transform.parent.rotation * Quaternion.Euler(RotationValue, 0, 0);
			Wheels[1].transform.rotation = Wheels[1].transform.parent.rotation * Quaternion.Euler(RotationValue, 0, 0);
			Wheels[2].transform.rotation = Wheels[2].transform.parent.rotation * Quaternion.Euler(RotationValue, 0, 0);
			Wheels[3].transform.rotation = Wheels[3].transform.parent.rotation * Quaternion.Euler(RotationValue, 0, 0);
		}
		RotationValue += y * 3.0f * Time.deltaTime;
	}
	
	
	
	void SpaceWorld_Ydown_Power()
	{
		// Pushes down with mass times the speed ratio, so the force is zero at rest and equal to
		// the mass at Maxspeed.
		rigidbody.AddForce(Vector3.down * rigidbody.mass * ((float)currentspeed / Maxspeed), ForceMode.Force);
		
		
	}

	
	/// <summary>
	/// Raises the collision enter event.
	/// </summary>
	/// <param name="col">Col.</param>
	void OnCollisionEnter(Collision col)
	{
		
		// Any collision restarts the perfect-run timer. Touching a side wall ends the drift. An AI
		// car is made heavier and both bodies are put to sleep.
		if (col.gameObject.tag == "leftSide" || col.gameObject.tag == "rightSide")
		{
			isDrifting = false;
			GlobalVariate.iscollider=true;
			_enddriftpos = transform.position;
		}
		
		//--------------------------------------------------------------------------------------------------
		//修复玩家碰撞摩托车-4-23需求
		if (col.gameObject.tag == "AI")
		{
			
			col.gameObject.rigidbody.mass = 12000f;
			rigidbody.Sleep();
			col.gameObject.rigidbody.Sleep();
		}
		_tt = 0;
		
		//失败条件，如果碰撞了，完美运行值归零---4-28
		GlobalVariate.IsPrefectRuning = false;
		//--------------------------------------------------------------------------------------------------
		
	}
	
	void OnCollisionExit(Collision col)
	{
		if (col.gameObject.tag == "AI")
		{
			// Sets the mass to 6000 on exit, regardless of its mass before contact.
			col.gameObject.rigidbody.mass = 6000f;
		}
		if (col.gameObject.tag == "leftSide" || col.gameObject.tag == "rightSide")
		{
			GlobalVariate.iscollider=false;
		}
		
	}
	

	
	
	void RayEvent()
	{
		
		
		/*
		 * 射线检测如果射线没有碰着道路不允许行驶；
		 * */
		RaycastHit rayhit;
		if(Physics.Raycast(transform.position+transform.TransformDirection(Vector3.up*1),transform.TransformDirection(Vector3.down),out rayhit,raydistance))
		{
			// Driving is allowed only over objects tagged road; a miss or any other tag blocks it.
			// Standing on a side wall also nudges the car upward.
			if(rayhit.collider.tag=="road")
			{
				_CanRun = true;
			}else
			{
				_CanRun = false;
			}
			if (rayhit.collider.tag=="rightSide"||rayhit.collider.tag=="leftSide") {
				transform.Translate(transform.up*2*Time.deltaTime);
			}
		}
		else
		{
			_CanRun = false;
		}
		

		Debug.DrawRay(transform.position+transform.TransformDirection(Vector3.up*1),transform.TransformDirection(Vector3.down*raydistance));



		/*
		射线检测碰撞到左右边界，是车辆转向；
		 */
		RaycastHit hit_right,hit_left;


		Vector3 topoint=transform.position+transform.TransformDirection(Vector3.up)*1;
		Vector3 rightpoint=transform.position+transform.TransformDirection(Vector3.right*rightdir+Vector3.forward*forwarddir);
		Vector3 leftpoint=transform.position+transform.TransformDirection(Vector3.left*rightdir+Vector3.forward*forwarddir);

		// Outside a drift, touching a wall turns the car 1 degree per step away from it and adds
		// front brake torque, 1000 on the right and 1500 on the left, which builds up every step
		// the contact lasts.
		if (!isDrifting) {
		
		
			if (Physics.Linecast(topoint, rightpoint,out hit_right)) {

				if (hit_right.collider.tag=="rightSide") {

					transform.Rotate(transform.up*-1f,Space.World);
					for (int i = 0; i < Wheel_Front.Length; i++)
					{
				
				
						Wheel_Front[i].brakeTorque +=1000;

					}
				}
			}
			if (Physics.Linecast(topoint, leftpoint,out hit_left)) {
				if (hit_left.collider.tag=="leftSide") {
					transform.Rotate(transform.up*1f,Space.World);


					for (int i = 0; i < Wheel_Front.Length; i++)
					{
						
						
						Wheel_Front[i].brakeTorque +=1500;
						
					}
					
				}
				
			}
		}
		Debug.DrawLine(topoint, rightpoint);

		Debug.DrawLine(topoint, leftpoint);

	}



	void Mass2down() {

		js = new JointSpring ();
		// Stiffens the suspension with speed: 9500 at rest, 19000 at Maxspeed; 125 of 250 gives
		// 14250.
		js.spring = 9500 + 9500 * ((float)currentspeed / Maxspeed);
		js.damper = 500;

		// Loops over Wheel_Front.Length but also indexes Wheel_Near, so Wheel_Near needs at least
		// as many entries.
		for (int i = 0; i < Wheel_Front.Length; i++)
		{
			rigidbody.AddForceAtPosition(Vector3.down *(rigidbody.mass*((float)currentspeed / Maxspeed)),Wheel_Front[i].transform.position);
			rigidbody.AddForceAtPosition(Vector3.down *(rigidbody.mass*((float)currentspeed / Maxspeed)),Wheel_Near[i].transform.position);

			Wheel_Front[i].suspensionSpring=js;
			Wheel_Near[i].suspensionSpring = js;
		}

	}

	/// <summary>
	/// adds a position limit to every active AI car
	/// </summary>
	void EveryCarlimit() {
	
		// Each call adds another limitposition to every qualifying car; each AI-tagged object
		// needs a selfAttribute, or GetComponent returns null.
		GameObject[] _player=GameObject.FindGameObjectsWithTag("AI");

		foreach (var item in _player) {
		
			if (item.GetComponent<selfAttribute>().enabled) {
			
				item.AddComponent<limitposition>();
			}
		}

	}



	/// <summary>
	/// returns the speed 
	/// </summary>
	/// <param name="_r">_r.</param>
	/// <param name="_rpm">_rpm.</param>
	float Carspeed2KM(float _r, float _rpm){
	
		// Wheel circumference times rpm, per 1000, times 60. Example: radius 0.35 and rpm 500 give
		// about 65.97, which becomes 65 after the int cast.
		return Mathf.PI * 2f * _r * _rpm / 1000.0f * 60.0f;

	}

	/// <summary>
	/// is the player in a perfect run 
	/// </summary>
	bool IsPerfect(float _time) {
		
		// _time equal to the threshold already counts as perfect.
		if (_time >= _perfect_RuningTime)
			return true;
		
		return false;
	}
}
