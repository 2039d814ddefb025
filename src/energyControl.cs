/*
 * Manages the car's nitro gauge. energy_Value is capped at energyNum, drains while a boost stage
 * runs, and refills from drifting, perfect drifts and road pickups. energyStart advances the
 * stages: a first press starts energy_first and, if enough nitro remains, opens a window for a
 * second press; a second press while energy_Value sits between energy_Two_Start_Min and
 * energy_Two_Start_Max switches to energy_second. Each FixedUpdate updates that window, clears
 * stages on a drift or collision, drains and refills the gauge, and then speedUP raises
 * power.Maxspeed and tints the child particle systems. The static getInstance returns the last
 * started instance, which audiocontrol reads.
 */
using UnityEngine;

public class energyControl : MonoBehaviour {

	//金币及氮气变量设置
	public float energyNum = 100f;                // 氮气条所包含氮气量,初始化所有检查氮气量的变量
	public float energy_Value = 100f;			  //当前氮气值，氮气为0，则无法完美漂移
	public float another_Energy_Value = 100f;     //赠送的额外氮气

	public int initial_danqi_Value = 20;          // 氮气条初始氮气比例
	public int energy_Two_mode_Value = 10;        // 可以进行进入双重融合的氮气条临界值

	[HideInInspector]
	public float energy_Two_Start_Min = 30f;	  // 开始点击按钮后区域最小值
	[HideInInspector]
	public float energy_Two_Start_Max = 50f;	  // 开始点击按钮后区域最大值

	public float danqi_Lose_Value = 0.08f;		  // 氮气条正在运行时，减去的氮气值

	public int danqi_shouji_Road_Yellow_Value = 70; // 收集物，氮气条的增加值
	public int danqi_shouji_Road_Blue_Value = 40;
	public float danqi_shouji_Piaoyi_Value = 0.25f; // 成功漂移增加的氮气值

	public float danqi_First_Speed_Up = 20f;		// 氮气第一种，速度提升的百分比
	public float danqi_Second_Speed_up = 25f;		// 双重融合中，第二次，速度提升的百分比

	public int start_lose_energy = 5;               //第一次，双重融合点击后，氮气条减去的氮气值
	public int QTE_lose_energy = 10;                //第二次，双重融合点击后，氮气条减去的氮气值


	public int perfect_Drive_Value;                  //点击双重融合后，完美漂移成功后，增加的氮气量

    private float danqi_shouji_Piaoyi_AlreadyValue;  //使用临时变量

	//完美漂移
	private int driftCount = 1;                      //漂移计数，每隔一秒，漂移距离加1，达到1则，增加氮气

	/// <summary>
	/// This is the anchor for the second-press window. Taking energy 60 with the defaults gives a
	/// window of 45–55.
	/// </summary>
	private float first_Click_Energy_Value;   //第一次按下双重融合后，氮气条的值
	private PowerEngine power;    //引擎

	//成功柔和提示
	public bool isSuccessDanqi = false;
	//氮气条UI变化
	public ParticleSystem[] blueParticleSystem;
	public Material yellowMaterial;
	public Material blueMaterial;
	private float lightTime;
    private float camera_time; 


    //加速袋道具
    public bool isJiaSuDai;
    /// <summary>
    /// Seconds since a speed pad was hit.
    /// </summary>
    private float _JiaSuDaiTime = 0;

    //获取氮气条正在运行的状态
    public bool energy_first = false;
    public bool energy_second = false;
    /// <summary>
    /// True while the second-press window is open.
    /// </summary>
    private bool is_energy_second = false;
    [HideInInspector]
    public float scalewidth;
    [HideInInspector]
    public float scaleheight;
    [HideInInspector]
    public float screenwidth = 800;
    [HideInInspector]
    public float screenheight = 480;

	public bool isBuyEnergy = false;
	public bool isFillupN2O = false;

    private static energyControl m_energyControl;

	// Use this for initialization
	void Start () {
        blueParticleSystem = new ParticleSystem[2];
        scalewidth = Screen.width / screenwidth;	//计算宽高比
        scaleheight = Screen.height / screenheight;
        blueParticleSystem = gameObject.GetComponentsInChildren<ParticleSystem>();

		//若当前状态为已赠送氮气状态
		if (saveData.getInstance().getIsBuyTwoEnergy()) 
		{
			energyNum += another_Energy_Value;
			// The purchase flags are cleared here, so each one applies to a single Start.
			saveData.getInstance().setIsBuyTwoEnergy(false);
		}
		if (saveData.getInstance().getIsBuyEnergy()) 
		{
			initial_danqi_Value = 100;
			saveData.getInstance().setIsBuyEnergy (false);
		}
		// With the defaults this is 100 × 20 / 100 = 20. A bought fill makes it 100, and the bonus
		// cap gives 200 × 20 / 100 = 40.
		energy_Value = energyNum * initial_danqi_Value / 100;
		if (PowerEngine.LevelUpValue._myN2OValue > 0)
			danqi_First_Speed_Up = PowerEngine.LevelUpValue._myN2OValue;
		power = gameObject.GetComponent<PowerEngine> ();	  //获取引擎

        // getInstance returns null until the first Start has run.
        m_energyControl = this;
       
	}
	
    public static energyControl getInstance()
    {

        return m_energyControl;

    }

	void FixedUpdate () {

        //如果正在双重融合中，且氮气值在最大值和最小值区域
        if (is_energy_second)
        {
            // Inside an open window with the gauge in range, the prompt label is shown and
            // isSuccessDanqi is set. If the gauge is out of range, isSuccessDanqi keeps its
            // previous value. When no window is open, both are cleared. This requires a scene
            // object named Label-DoubleN2O.
            if (energy_Value >= energy_Two_Start_Min && energy_Value <= energy_Two_Start_Max)
            {
                        isSuccessDanqi = true;
                    GameObject.Find("Label-DoubleN2O").GetComponent<UILabel>().alpha = 255;
                
            }
        }
        else
        {

            isSuccessDanqi = false;
            GameObject.Find("Label-DoubleN2O").GetComponent<UILabel>().alpha = 0;


        }

        // The timer is checked before it is incremented, so the pad effect ends on the step after
        // it reaches 5 seconds.
        if (_JiaSuDaiTime >= 5)
        {
            isJiaSuDai = false;
            _JiaSuDaiTime = 0;
        }
        if (isJiaSuDai)
        {
            // With the defaults, Maxspeed becomes _Maxspeed + 20 × 1.25 = _Maxspeed + 25, and
            // _speedupScale becomes _Maxspeed × 4. For a base of 200 that gives 225 and 800.
            power.Maxspeed = (int)(PowerEngine._Maxspeed + danqi_First_Speed_Up * (danqi_Second_Speed_up / 100f + 1));
            PowerEngine._speedupScale = PowerEngine._Maxspeed * (danqi_Second_Speed_up * 16f / 100);
            _JiaSuDaiTime += Time.deltaTime;

            for (int i = 0; i < blueParticleSystem.Length; i++)
            {
                blueParticleSystem[i].renderer.material = yellowMaterial;
                blueParticleSystem[i].startColor = new Color(1, 1, 1, 1f);
            }
        }
        else
        {
            if (energy_first == false && energy_second == false)
            {
                //把颜色改成浅蓝色
                for (int i = 0; i < blueParticleSystem.Length; i++)
                {
                    blueParticleSystem[i].startColor = new Color(0.17f, 0.62f, 1, 0f);
                    blueParticleSystem[i].renderer.material = blueMaterial;
                    blueParticleSystem[i].renderer.enabled = false;
                }
            }
        }


        if (is_energy_second) {
			// The window follows the anchor. An anchor of 60 gives a maximum of 55 and a minimum
			// of 45. Draining 0.08 per step takes about 63 steps to reach 55, and the window then
			// stays open for about 125 steps.
			energy_Two_Start_Max = first_Click_Energy_Value - start_lose_energy;
			energy_Two_Start_Min = first_Click_Energy_Value - QTE_lose_energy - start_lose_energy;
		}
        // The window closes once the gauge drops below its minimum or runs empty.
        if (energy_Value < energy_Two_Start_Min||energy_Value <= 0)// 当氮气值用尽，漂移中或者碰撞后制氮气均为false，y已经是否进入双重融合的标签设置为false
        {
			is_energy_second = false;

		}
		// A drift or a collision cancels every stage, which is why energyStart clears the drift
		// flag before it starts a boost.
		if (PowerEngine.isDrifting || GlobalVariate.iscollider)
        {
			energy_first = false;
			energy_second = false;
			is_energy_second = false;
		
		}
        // The drain happens per fixed step and is clamped at zero, and that stage ends when the
        // gauge empties.
        if (energy_first && energy_Value > 0)
        {
            energy_Value -= danqi_Lose_Value;
            if (energy_Value <= 0)
            {
                energy_Value = 0;
                energy_first = false;
            }
        }
        if (energy_second && energy_Value > 0)
        {
            energy_Value -= danqi_Lose_Value;
            if (energy_Value <= 0)
            {
                energy_Value = 0;
                energy_second = false;

            }
        }



        // A perfect drift adds its bonus. If a window is open, the window is re-anchored on the
        // new value so that it moves up with the gauge, and the flag is then consumed.
        if (GlobalVariate.IsPrefectRuning)
        {
            
			energy_Value += perfect_Drive_Value;
            if (is_energy_second)
            {
                first_Click_Energy_Value = energy_Value;
                
            }
            GlobalVariate.IsPrefectRuning = false;


        }
        if (PowerEngine.isDrifting)
        {       // 状态为漂移时

            // Every whole unit of drift distance adds 0.25 fuel, capped at energyNum. driftCount is the
            // next threshold and restarts at 1 when drifting stops.
            if (PowerEngine.driftdistance >= 1 * driftCount)
            {           // 漂移距离，累计增加氮气条氮气值
                energy_Value += danqi_shouji_Piaoyi_Value;
                if (energy_Value > energyNum)         //若氮气值超过氮气条最大值，则修改为最大值
                    energy_Value = energyNum;

                // driftCount grows by one per step, so at most 0.25 is credited per step. A jump
                // in driftdistance from 0 to 3 is therefore credited over three steps.
                driftCount++;
            }
        }
        else
        {                                   // 若不在氮气状态，则累计变量设置为初始值
            driftCount = 1;                    // 计数变量，1，表示目前需增加氮气值的距离
        }
        // speedUP runs last, after this step's stage flags have settled.
        speedUP();
	}
    void OnGUI() 
    {
    }

    //双重融合函数
    public void energyStart()
    {
        // A press during energy_first with the window open either moves to energy_second if the
        // gauge is in range, or closes the window if it is not. A press during energy_first
        // without a window, or during energy_second, does nothing. Otherwise, a press with any
        // nitro left starts energy_first, and it opens a window only above energy_Two_mode_Value.
        if (energy_first) {       //如果处于第一次过程中，点击一次后，判断等于第二种模式，10，可以进入双重融合
            if (is_energy_second)
            {
                if (energy_Value >= energy_Two_Start_Min && energy_Value <= energy_Two_Start_Max) {     //判断点击后的氮气值是否在融合设定的区域中

                    energy_second = true;             // 处于第二阶段
                    // Clearing the first stage makes the drain and speedUP use only the second
                    // stage.
                    is_energy_second = false;         //两个条件，只一个为true即可,取消第一阶段
                    energy_first = false;

                    SmoothFollow.camerafeild = 75;     // camera 变化，
                }
                else
                {
                    is_energy_second = false;
                }

            }
            else
            {

                //第一种模式
            }

        } else {                      //在双重融合界面不允许播放音频
            if (energy_second)
            {
                
               
             }
            else
            {

                if (energy_Value > 0)
                {
                    //完美漂移需要漂移过程中才能完成，故逻辑上不冲突，但是氮气可能不够
                    if (PowerEngine.isDrifting)
                    {                              //点击氮气使用后，不允许漂移过程==== 加速状态=== 完美漂移可以看做为对走直线的速度加速
                        // Without this, the drift check in FixedUpdate would cancel the new boost
                        // on the next step.
                        PowerEngine.isDrifting = false;
                    }
                    if (energy_Value > energy_Two_mode_Value)
                    {                    //若氮气值最够多，则可以进入第一种双重融合
                        first_Click_Energy_Value = energy_Value;
                        is_energy_second = true;
                        energy_first = true;

                        SmoothFollow.camerafeild = 72;    // 摄影机跟拍距离变化
                    }
                    else
                    {                              //仍然可以使用第一种氮气模式
                        energy_first = true;
                       

                        SmoothFollow.camerafeild = 72;
                    }


                }
            }
        }

    }

    void speedUP()
    { //基于车子当前最大速度的改变

        if (energy_first)
        {

            // With the defaults and a base speed of 200, Maxspeed becomes 220 and _speedupScale
            // becomes 200 × 1.6 = 320. lightTime fades the particles in over one second because
            // Lerp clamps its third argument.
            power.Maxspeed = (int)(PowerEngine._Maxspeed + danqi_First_Speed_Up);
            PowerEngine._speedupScale = PowerEngine._Maxspeed * (danqi_First_Speed_Up * 8f / 100);    // 距离的增加，速度要加大
            lightTime += Time.deltaTime;
            for (int i = 0; i < blueParticleSystem.Length; i++)
            {

                blueParticleSystem[i].startColor = new Color(0.17f, 0.62f, 1, Mathf.Lerp(0, 1f, lightTime));

                blueParticleSystem[i].renderer.enabled = true;
            }
            // Resetting camera_time makes the field of view blend back from the start once the
            // boost ends.
            camera_time = 0;



        }
        else if (energy_second)
        {
            power.Maxspeed = (int)(PowerEngine._Maxspeed + danqi_First_Speed_Up * (danqi_Second_Speed_up / 100f + 1));
            PowerEngine._speedupScale = PowerEngine._Maxspeed * (danqi_Second_Speed_up * 16f / 100);
            for (int i = 0; i < blueParticleSystem.Length; i++)
            {
                blueParticleSystem[i].renderer.material = yellowMaterial;
                blueParticleSystem[i].startColor = new Color(1, 1, 1, 1f);
            }
             
        }
        else
        {
            camera_time += Time.deltaTime;
            // Because camera_time grows every step, the field of view reaches 70 once one second
            // has passed.
            SmoothFollow.camerafeild = Mathf.Lerp(SmoothFollow.camerafeild, 70, camera_time);
            // A speed pad keeps its boost and its yellow flames.
            if (!isJiaSuDai)
                PowerEngine._speedupScale = 0;
            // The top speed is restored only after the car has slowed to its base speed, so it is
            // not cut back instantly.
            if (power.currentspeed <= PowerEngine._Maxspeed && !isJiaSuDai)
                power.Maxspeed = PowerEngine._Maxspeed;
            
                //把颜色改成浅蓝色
            for (int i = 0; i < blueParticleSystem.Length && !isJiaSuDai; i++)
            {
                blueParticleSystem[i].startColor = new Color(0.17f, 0.62f, 1,0f);
                blueParticleSystem[i].renderer.material = blueMaterial;
                blueParticleSystem[i].renderer.enabled = false;
            }
                lightTime = 0;
                // Both bounds stay zero until a press sets a new anchor and FixedUpdate recomputes
                // them.
                energy_Two_Start_Min = 0f;                   // 30氮气，则无法进入双重融合
                energy_Two_Start_Max = 0f;                   // 50氮气，则无法进入双重融合
            
            


        }
    }
    //碰撞收集金币及氮气瓶
    void OnTriggerEnter(Collider other) 
    {
        
        // A yellow bottle adds 70, capped at energyNum. For example, at 50 of 100 the total of 120
        // is cut to 100. If a window is open when the cap is hit, it is re-anchored at the cap.
        // The pickup is then destroyed.
        if (other.collider.tag == "energy_Yellow") 
        {
			// 收集黄色的氮气瓶
			energy_Value += danqi_shouji_Road_Yellow_Value;
            if (energy_Value > energyNum)
            {
                energy_Value = energyNum;
                if (is_energy_second)
                {
                    first_Click_Energy_Value = energy_Value;
                }
                

            }

			Destroy(other.collider.gameObject);
		}

		if(other.collider.tag == "energy_Blue")
		{
            // A blue bottle follows the same path with 40.
            energy_Value += danqi_shouji_Road_Blue_Value;
            if (energy_Value > energyNum)
            {
                energy_Value = energyNum;
                if (is_energy_second)
                {
                    first_Click_Energy_Value = energy_Value;
                }
                }
				Destroy(other.collider.gameObject);
		}

        //加速袋道具
        if (other.collider.tag == "jiasudai") 
        {
			// FixedUpdate runs the five-second timer that clears this flag.
			isJiaSuDai=true;          
            Debug.Log("111111111");
        }
    }
}
