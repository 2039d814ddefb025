/*
 * Fills the results screen when reFreashSettleInfo is called, which must come after Start has
 * found the Player-tagged selfAttribute. It formats race time and rank, then on victory credits
 * the mode's reward, doubled when the double-gold flag is set, and unlocks the target level if it
 * was still locked; on defeat it credits a flat 100, or 200 with doubling.
 */
using UnityEngine;

public class NGUI_DATA_Settle : MonoBehaviour {
	public selfAttribute self;			//实例化自己
	public UILabel[] runTime;			//0：分钟 1：秒
	public UILabel shiftMeters;			//漂移的米数
	public UILabel awardMoney;			//获得的金钱
	public UILabel Ranking_Num;			//获得的排名
	public GameObject Victory;			//结算胜利界面			
	public GameObject Failed;			//结算失败界面

	void Start () {
		self = GameObject.FindGameObjectWithTag("Player").GetComponent<selfAttribute>();
	}
	//计算结算分数函数
	public void reFreashSettleInfo () {
		Debug.Log ("gameRunTime------------------------>" + self.gameRunTime);
		//获得运行时间
		//计算运行时间
		float second = Mathf.Round(self.gameRunTime) / 60;
		int minute = (int)second;
		//单独计算秒数
		runTime[0].text = minute.ToString();
		if (minute < 10) {
			runTime[0].text = "0" + minute.ToString();
		}
		float sencondtiem = Mathf.Round(self.gameRunTime) - minute * 60;
		runTime[1].text = sencondtiem.ToString("F0");
		if(sencondtiem < 10) {
			runTime[1].text = "0" + sencondtiem.ToString("F0");
		}
		//获得当期的排名
		Ranking_Num.text = self.mingCi.ToString();
		//获得当期的总漂移距离
		shiftMeters.text = gameMode.getInstance().getDrift_ModeTime().ToString("F0");
		
		//判断游戏模式
		int modeNum = gameMode.game_Mode_num;
		//判断是否胜利
		if (gameMode.getInstance().isVictory()) {
			Victory.gameObject.SetActive(true);
			Failed.gameObject.SetActive(false);
			//计算金币分数
			switch(modeNum) 
			{
			case 1:
				//竞速
				awardMoney.text = gameMode.getInstance().getJingSu_ModeReward(int.Parse(Ranking_Num.text)).ToString();
				break;
			case 2:
				//限时
				awardMoney.text = gameMode.getInstance().getXianShi_ModeReward(int.Parse(Ranking_Num.text)).ToString();
				break;
			case 3:
				//漂移
				awardMoney.text = gameMode.getInstance().getDieOut_ModeReward().ToString();
				break;
			case 4:
				//炸弹
				awardMoney.text = gameMode.getInstance().getDrift_ModeReward().ToString();
				break;
			case 5:
				//守卫
				awardMoney.text = gameMode.getInstance().getShouWei_ModeReward(int.Parse(Ranking_Num.text)).ToString();
				break;
			}
			//是否双倍
			if(! saveData.getInstance().getIsBuyTwoGolds()) {
				// Gold is credited by passing the negated reward to loseGlods; with doubling the
				// credit is twice the reward and the label is rewritten to match, so 300 becomes
				// 600.
				saveData.getInstance().loseGlods(int.Parse(awardMoney.text) * -1);
			} else {
				saveData.getInstance().loseGlods(int.Parse(awardMoney.text) * -2);
				awardMoney.text = (int.Parse(awardMoney.text) * 2).ToString();
			}
			//判断是否解锁
			int isLock = saveData.getInstance().getIsLevelLock()[gameMode.getInstance().gettargetLockLevel()[0],gameMode.getInstance().gettargetLockLevel()[1]];
			//若是还没有解锁下一过
			if(isLock == 0) {
				//解锁下一关卡
				saveData.getInstance().setMaxLevelIsLock(gameMode.getInstance().gettargetLockLevel()[0], 0);
				//设置挑战的那个游戏已经成功
				saveData.getInstance().setIsLevelLock(gameMode.getInstance().gettargetLockLevel()[0],gameMode.getInstance().gettargetLockLevel()[1]);
			}
		} else {
			//若是失败
			//失败后的处理
			//是否需要双倍
			if(! saveData.getInstance().getIsBuyTwoGolds()) {
				awardMoney.text = 100.ToString();
				//金钱增加100
				saveData.getInstance().loseGlods(-100);
			} else {
				awardMoney.text = 200.ToString();
				//金钱增加200
				saveData.getInstance().loseGlods(-200);
			}
			Victory.gameObject.SetActive(false);
			Failed.gameObject.SetActive(true);
		}
	}
}
