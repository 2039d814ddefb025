/*
 * Manages an AI car's boost energy and the boost it applies to the AI_power on the same object.
 * Start seeds energy_Value as initial_danqi_Value percent of energyNum. After
 * GlobalVariate.delaytime, each physics step drains energy while boosting and moves from the first
 * to the second stage after one second. speedUP then writes Max_speed and _speedupScale on
 * AI_power and recolors the particles. Energy pickups refill the store, and a jiasudai trigger
 * forces second-stage settings for five seconds.
 */
using UnityEngine;

public class AIenergyControl : MonoBehaviour
{
	private selfAttribute selfAtt;

	public bool energy_first;

	public bool energy_second;

	public float energyNum = 100f;

	public float energy_Value = 100f;

	public int initial_danqi_Value = 20;

	public float danqi_Lose_Value = 0.24f;

	public int danqi_shouji_Road_Yellow_Value = 70;

	public int danqi_shouji_Road_Blue_Value = 40;

	public float danqi_shouji_Piaoyi_Value = 0.02f;

	public int danqi_First_Speed_Up = 20;

	public int danqi_Second_Speed_up = 25;

	[HideInInspector]
	public float energy_Two_Start_Min = 30f;

	[HideInInspector]
	public float energy_Two_Start_Max = 50f;

	private float first_Time;

	private int beforeMingci;

	public ParticleSystem[] blueParticleSystem;

	public Material yellowMaterial;

	public Material blueMaterial;

	private float lightTime;

	private AI_power ap;

	public bool isJiaSuDai;

	private float _JiaSuDaiTime;

	private void Start()
	{
		energy_first = false;
		energy_second = false;
		blueParticleSystem = new ParticleSystem[2];
		selfAtt = gameObject.GetComponent<selfAttribute>();
		ap = gameObject.GetComponent<AI_power>();
		beforeMingci = selfAtt.mingCi;
		// With the defaults 100 and 20, the car starts with 20 energy, below the 30 needed to
		// boost.
		energy_Value = energyNum * initial_danqi_Value / 100f;
		blueParticleSystem = gameObject.GetComponentsInChildren<ParticleSystem>();
	}

	private void FixedUpdate()
	{
		if (Time.timeSinceLevelLoad >= GlobalVariate.delaytime)
		{
			waitStart();
		}
		// The jiasudai effect ends after 5 seconds of accumulated time.
		if (_JiaSuDaiTime >= 5f)
		{
			isJiaSuDai = false;
			_JiaSuDaiTime = 0f;
		}
		if (isJiaSuDai)
		{
			// With m_Max_speed 200, danqi_First_Speed_Up 20 and danqi_Second_Speed_up 25, the cap
			// becomes 200 + 20 * 1.25 = 225. The torque factor uses integer arithmetic, 25 * 8 /
			// 100 = 2, giving 400.
			ap.Max_speed = (int)(ap.m_Max_speed + danqi_First_Speed_Up * (danqi_Second_Speed_up / 100f + 1));
			ap._speedupScale = ap.m_Max_speed * (danqi_Second_Speed_up * 8 / 100);
			_JiaSuDaiTime += Time.deltaTime;
			for (int i = 0; i < blueParticleSystem.Length; i++)
			{
				blueParticleSystem[i].renderer.material = yellowMaterial;
				blueParticleSystem[i].startColor = new Color(1f, 1f, 1f, 1f);
			}
			// Returning here keeps the reset loop below from overwriting the colors while the
			// effect lasts.
			return;
		}
		for (int j = 0; j < blueParticleSystem.Length; j++)
		{
			blueParticleSystem[j].startColor = new Color(0.17f, 0.62f, 1f, 0f);
			blueParticleSystem[j].renderer.material = blueMaterial;
			blueParticleSystem[j].renderer.enabled = false;
		}
	}

	private void speedUP()
	{
		if (energy_first)
		{
			lightTime += Time.deltaTime;
			ap.Max_speed = ap.m_Max_speed + danqi_First_Speed_Up;
			// With m_Max_speed 200 and danqi_First_Speed_Up 20, the cap is 220 and the extra
			// torque is 200 * 0.8 = 160; particle alpha fades in over one second of lightTime.
			ap._speedupScale = ap.m_Max_speed * (danqi_First_Speed_Up * 4f / 100);
			for (int i = 0; i < blueParticleSystem.Length; i++)
			{
				blueParticleSystem[i].startColor = new Color(0.17f, 0.62f, 1f, Mathf.Lerp(0f, 1f, lightTime));
				blueParticleSystem[i].renderer.enabled = true;
			}
			return;
		}
		if (energy_second)
		{
			ap.Max_speed = (int)(ap.m_Max_speed + danqi_First_Speed_Up * (danqi_Second_Speed_up / 100f + 1));
			ap._speedupScale = ap.m_Max_speed * (danqi_Second_Speed_up * 8 / 100);
			for (int j = 0; j < blueParticleSystem.Length; j++)
			{
				blueParticleSystem[j].renderer.material = yellowMaterial;
				blueParticleSystem[j].startColor = new Color(1f, 1f, 1f, 1f);
			}
			return;
		}
		ap._speedupScale = 0f;
		// Max_speed returns to the base cap only once the car is no faster than it.
		if (ap.currentspeed <= ap.m_Max_speed)
		{
			ap.Max_speed = ap.m_Max_speed;
		}
		for (int k = 0; k < blueParticleSystem.Length; k++)
		{
			blueParticleSystem[k].startColor = new Color(0.17f, 0.62f, 1f, 0f);
			blueParticleSystem[k].renderer.material = blueMaterial;
			blueParticleSystem[k].renderer.enabled = false;
		}
		lightTime = 0f;
		energy_Two_Start_Min = 0f;
		energy_Two_Start_Max = 0f;
	}

	private void startSpeedUP()
	{
		// Boosting starts automatically whenever at least 30 energy is stored and no stage is
		// active.
		if (energy_Value >= 30f && !energy_first && !energy_second)
		{
			energy_first = true;
		}
	}

	/// <summary>
	/// Pickups add their value, capped at energyNum, and are destroyed.
	/// </summary>
	private void OnTriggerEnter(Collider other)
	{
		if (other.collider.tag == "energy_Yellow")
		{
			energy_Value += danqi_shouji_Road_Yellow_Value;
			if (energy_Value > energyNum)
			{
				energy_Value = energyNum;
			}
			Destroy(other.collider.gameObject);
		}
		if (other.collider.tag == "energy_Blue")
		{
			energy_Value += danqi_shouji_Road_Blue_Value;
			if (energy_Value > energyNum)
			{
				energy_Value = energyNum;
			}
			Destroy(other.collider.gameObject);
		}
		if (other.collider.tag == "jiasudai")
		{
			isJiaSuDai = true;
		}
	}

	private void waitStart()
	{
		startSpeedUP();
		// Energy falls by danqi_Lose_Value per physics step, not per second; at 0 the active stage
		// ends.
		if (energy_first && energy_Value > 0f)
		{
			energy_Value -= danqi_Lose_Value;
			if (energy_Value <= 0f)
			{
				energy_Value = 0f;
				energy_first = false;
			}
		}
		if (energy_second && energy_Value > 0f)
		{
			energy_Value -= danqi_Lose_Value;
			if (energy_Value <= 0f)
			{
				energy_Value = 0f;
				energy_second = false;
			}
		}
		if (energy_first)
		{
			first_Time += Time.deltaTime;
		}
		// first_Time accumulates only during stage one; after one second, stage two takes over and
		// keeps draining until empty.
		if (first_Time >= 1f)
		{
			first_Time = 0f;
			energy_first = false;
			energy_second = true;
		}
		speedUP();
	}
}
