/*
 * Runs the in-race HUD: Start picks button or tilt controls from saved settings, finds the
 * Player-tagged selfAttribute, places the control buttons from saved positions and shows the
 * target panel for the current mode. Every frame Update refreshes speed, rank, lap, nitro bar and
 * mode target, advances the lap clock while the race runs, and plays the end-of-race tweens once
 * when gameMode reports game over. The control-button methods keep sprites, buttons and saveData
 * positions in step, with saveData holding the stored copy.
 */
using UnityEngine;

public class NGUI_DATA_OutCar : MonoBehaviour {

	public UILabel m_Speed;
	//排名    ---[0]总车数  [1]当前排名
	public UILabel[] m_Rank;
	//圈数    ---[0]总圈数  [1]当前圈数
	public UILabel[] m_Round;
	//时间--- 分 [0]第一圈[2]第二圈[4]第三圈 秒 [1]第一圈[3]第二圈[5]第三圈
	public UILabel[] m_Time;
	//氮气槽  [0]  --- 现有槽 [1] 全动
	public UITexture[] m_N2OBar;
	//最上面的背影 游戏结束要显示的按钮  包括下一关
	public GameObject Sprite_Top;
	//下面按钮 游戏结束显示是否有双倍
	public GameObject Sprite_Bottom; 
	//控制操作的button
	public UIButton[] ControlButtonSet;
	//控制操作的sprite
	public UISprite[] ControlSpriteSet;
	//控制游戏的具体方式
	public GameObject IsControlButton;
	public GameObject IsControlGravity;
	//根据游戏模式显示具体数值
	public GameObject[] TargetByMode;
	
	//局部变量
	//玩家自己
	private selfAttribute self;
	//做比较用的 是真正结束了
	private bool isRealOver;
	//游戏模式
	private int gameModeNum;
	/// <summary>
	/// Minute counters per lap; each lap's seconds are the lap time minus its counted minutes, and
	/// the minute grows whenever that remainder reaches 60.
	/// </summary>
	private int first_m_minute;
	private float first_m_second;
	private int second_m_minute;
	private float second_m_second;
	private int third_m_minute;
	private float third_m_second;
	private int circleNum;
	private int m_circleNum;

	void Start () {
		//根据操作方式控制游戏模式
		if (saveData.getInstance().getIsGravity()) {
			IsControlGravity.SetActive(true);
			IsControlButton.SetActive(false);
		} else {
			IsControlGravity.SetActive(false);
			IsControlButton.SetActive(true);
		}
		//实例化玩家
		self = GameObject.FindGameObjectWithTag("Player").GetComponent<selfAttribute>();

		//记录控制按钮的位置
		GetControlButtonPostion();

		//按照游戏模式显示具体数值
		gameModeNum = gameMode.game_Mode_num;
		// Game modes are numbered 1 to 5, so mode n activates TargetByMode[n-1]; gameModeNum must
		// be set before ReFreashTargetState reads it.
		TargetByMode[gameModeNum - 1].gameObject.SetActive(true);
		ReFreashTargetState();
	}
	void Update () {
		//刷新速度、排名、圈数和氮气槽
		OutCar_Data();
		//控制数值实时
		ReFreashTargetState();
		//出发游戏结束界面
		if (!gameMode.getInstance().isGameOver) {
			CalculateTime();
		}
		if (gameMode.getInstance().isGameOver && !isRealOver) {
			// Flipping the latch here makes later frames skip the tweens while the HUD keeps
			// updating.
			isRealOver = true;
			Sprite_Top.GetComponent<TweenPosition>().PlayForward();
			Sprite_Top.GetComponent<TweenScale>().PlayForward();
			Sprite_Bottom.GetComponent<TweenPosition>().PlayForward();
		}
	}
	//以下为具体事件逻辑
	private void OutCar_Data() {
		m_Speed.text = PowerEngine.getInstance().currentspeed.ToString();
		m_Rank[0].text = saveData.getInstance().getCarsNum().ToString();
		m_Rank[1].text = self.mingCi.ToString();
		// circleCount is zero-based; the display adds one and caps it at the total read from the
		// lap label, so count 3 of a 3-lap race still shows 3. The cap uses the label from the
		// previous frame because the total is written just after.
		int circle = self.circleCount + 1;
		if (circle > int.Parse(m_Round[0].text)) {
			circle = int.Parse(m_Round[0].text);
		}
		m_Round[0].text = saveData.getInstance().getGameCircle().ToString();
		m_Round[1].text = circle.ToString();
		// Nitro fill is linear in energy_Value: 0 gives 0.36 and 100 gives 0.64; the second
		// texture is always cleared.
		m_N2OBar[0].GetComponent<UITexture>().fillAmount = 0.0028f * energyControl.getInstance().energy_Value + 0.36f;
		m_N2OBar[1].GetComponent<UITexture>().fillAmount = 0f;
	}
	//计算具体的当前时间
	private void CalculateTime() {
		// Only lap counts 0 to 2 update a display pair; any other count leaves all times frozen.
		circleNum = self.circleCount;
		switch(circleNum) {
		case 0:
			// Worked case: with a lap time of 61.5 and 0 minutes counted, 61.5 reaches 60, so
			// minute becomes 1 and seconds 1.5, shown as "01" and "01.50". At most one minute is
			// carried per call, which keeps up since this runs every frame.
			first_m_second = self.circle_maxtime_linshi[circleNum] - first_m_minute * 60;
			if(first_m_second >= 60)
			{
				first_m_minute ++;
				first_m_second -= 60;
			}
			m_Time[0].text = first_m_minute.ToString();
			if (first_m_minute < 10) {
				m_Time[0].text = "0" + first_m_minute.ToString();
			}
			m_Time[1].text = first_m_second.ToString("F2");
			if (first_m_second < 10) {
				m_Time[1].text = "0" + first_m_second.ToString("F2");
			}
			break;
		case 1:
			// Laps two and three repeat this with their own counters and label pairs 2-3 and 4-5.
			second_m_second = self.circle_maxtime_linshi[circleNum] - second_m_minute * 60;
			if(second_m_second >= 60)
			{
				second_m_minute ++;
				second_m_second -= 60;
			}
			m_Time[2].text = second_m_minute.ToString();
			if (second_m_minute < 10) {
				m_Time[2].text = "0" + second_m_minute.ToString();
			}
			m_Time[3].text = second_m_second.ToString("F2");
			if (second_m_second < 10) {
				m_Time[3].text = "0" + second_m_second.ToString("F2");
			}
			break;
		case 2:
			third_m_second = self.circle_maxtime_linshi[circleNum] - third_m_minute * 60;
			if(third_m_second >= 60)
			{
				third_m_minute ++;
				third_m_second -= 60;
			}
			m_Time[4].text = third_m_minute.ToString();
			if (third_m_minute < 10) {
				m_Time[4].text = "0" + third_m_minute.ToString();
			}
			m_Time[5].text = third_m_second.ToString("F2");
			if (third_m_second < 10) {
				m_Time[5].text = "0" + third_m_second.ToString("F2");
			}
			break;
		}
	}

	//控制操作函数
	//获取当前按钮位置
	public void GetControlButtonPostion() {
		float[] leftN2O = new float[2];
		float[] rightN2O = new float[2];
		float[] leftD = new float[2];
		float[] rightD = new float[2];
		// Each saved position is an [x, y] pair; index 0 of both widget arrays is left nitro, 1
		// right nitro, 2 left drift and 3 right drift, and sprites and buttons are placed
		// identically.
		leftN2O = saveData.getInstance().getLeftN2OPosition();
		rightN2O = saveData.getInstance().getRightN2OPosition();
		leftD = saveData.getInstance().getLeftDriftPosition();
		rightD = saveData.getInstance().getRightDriftPosition();
		ControlButtonSet[0].transform.localPosition = new Vector3(leftN2O[0],leftN2O[1],0);
		ControlButtonSet[1].transform.localPosition = new Vector3(rightN2O[0],rightN2O[1],0);
		ControlButtonSet[2].transform.localPosition = new Vector3(leftD[0],leftD[1],0);
		ControlButtonSet[3].transform.localPosition = new Vector3(rightD[0],rightD[1],0);
		ControlSpriteSet[0].transform.localPosition =new Vector3(leftN2O[0],leftN2O[1],0);
		ControlSpriteSet[1].transform.localPosition =new Vector3(rightN2O[0],rightN2O[1],0);
		ControlSpriteSet[2].transform.localPosition =new Vector3(leftD[0],leftD[1],0);
		ControlSpriteSet[3].transform.localPosition =new Vector3(rightD[0],rightD[1],0);
	}

	//设置当前按钮
	public void SetControlButtonPostion() {
		// Reads the current sprite positions, moves the buttons onto them and saves them; the
		// closing GetControlButtonPostion re-reads saveData so buttons and sprites end on the
		// stored values. Four entries are used, so both sets need at least four.
		float[] x = new float[ControlSpriteSet.GetLength(0)];
		float[] y = new float[ControlSpriteSet.GetLength(0)];
		for(int i = 0; i < ControlSpriteSet.GetLength(0); i ++) {
			x[i] = ControlSpriteSet[i].transform.localPosition.x;
			y[i] = ControlSpriteSet[i].transform.localPosition.y;
		}
		ControlButtonSet[0].transform.localPosition = new Vector3(x[0],y[0],0);
		ControlButtonSet[1].transform.localPosition = new Vector3(x[1],y[1],0);
		ControlButtonSet[2].transform.localPosition = new Vector3(x[2],y[2],0);
		ControlButtonSet[3].transform.localPosition = new Vector3(x[3],y[3],0);
		saveData.getInstance().setLeftN2OPosition(x[0],y[0]);
		saveData.getInstance().setLeftDriftPosition(x[2],y[2]);
		saveData.getInstance().setRightDriftPosition(x[3],y[3]);
		saveData.getInstance().setRightN2OPosition(x[1],y[1]);
		GetControlButtonPostion();
	}

	//重置按钮位置
	public void RestControlButtonPostion() {
		// Defaults mirror each other across x = 0: nitro at ±545, -187 and drift at ±434, -302;
		// the reload then moves sprites and buttons to them.
		saveData.getInstance().setLeftN2OPosition(-545f,-187f);
		saveData.getInstance().setRightN2OPosition(545f,-187);
		saveData.getInstance().setLeftDriftPosition(-434f,-302);
		saveData.getInstance().setRightDriftPosition(434f,-302);
		GetControlButtonPostion();
	}
	//控制具体数值
	public void ReFreashTargetState() {
		// Called every frame; only the panel for the current mode is written, and mode 4 also
		// fills its Label-NeedMeters child with a distance target. Other mode numbers leave every
		// panel unchanged.
		switch(gameModeNum) {
		case 1:
			//竞速模式
			TargetByMode[0].transform.GetComponent<UILabel>().text = gameMode.getInstance().getJingSu_ModeTarget().ToString();
			break;
		case 2:
			//限时模式
			TargetByMode[1].transform.GetComponent<UILabel>().text = gameMode.getInstance().getXianShi_ModeTime().ToString("F2");
			break;
		case 3:
			//漂移模式
			TargetByMode[2].transform.GetComponent<UILabel>().text = gameMode.getInstance().getDieOut_ModeTime().ToString("F2");
			break;
		case 4:
			//炸弹模式
			TargetByMode[3].transform.GetComponent<UILabel>().text = gameMode.getInstance().getDrift_ModeTime().ToString("F0");
			TargetByMode[3].transform.FindChild("Label-NeedMeters").GetComponent<UILabel>().text = gameMode.getInstance().getDrift_ModeTargetDistance().ToString();
			break;
		case 5:
			//守位模式
			TargetByMode[4].transform.GetComponent<UILabel>().text = gameMode.getInstance().getShouWei_ModeTarget().ToString();
			break;
		}
	}
}
