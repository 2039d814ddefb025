/*
 * Picks the mode, laps, target and reward of the current level and decides, each frame of the
 * playGame scene, whether the race is over and won under that mode. readXml finds the level's map
 * and slot in saveData's road table to choose the mode. It then reads the matching level element
 * of the levels XML resource and passes its lap and car counts to saveData and AI_power. The level
 * number, mode, target and reward are static, so Awake reads level 1 only on the first load, and
 * later scenes keep the last level read. Update adds up drift distance and applies the mode's rule
 * through over, which sets the flags that stop further checks and that isVictory reports.
 */
using UnityEngine;
using System.Xml;

/// <summary>
/// The level being played (read from Resources/levels.xml) and the race rules of its mode:
/// 1 speed race, 2 time limit, 3 elimination, 4 drift, 5 guard.
/// </summary>
public class gameMode : MonoBehaviour {

	public static int game_Mode_num = 1;

	//the level read last, kept across scenes
	private static int levelNum = 1;
	/// <summary>
	/// Static, like levelNum, so it outlives the scene and stops Awake from reading level 1 again
	/// over a level chosen earlier.
	/// </summary>
	private static bool isRead = false;
	private static int target;
	private static int reward;

	private static gameMode m_gameMode;

	//race state
	public bool isGameOver;
	private bool isWin;
	private float driftTotal;
	private bool wasDrifting;
	private int dieOutCount;

	public static gameMode getInstance () {
		return m_gameMode;
	}

	void Awake () {
		m_gameMode = this;
		if (!isRead) {
			readXml(levelNum);
		}
	}

	public void initializationData () {
		// Resets only the per-race fields; the static level data and mode stay as the last readXml
		// left them.
		isGameOver = false;
		isWin = false;
		driftTotal = 0;
		wasDrifting = false;
		dieOutCount = 0;
	}

	public void readXml (int level) {
		levelNum = level;
		isRead = true;
		// Level numbers are m * 4 + s + 1, so level 6 is map 1, slot 1, whose mode is 1; a level
		// not in the table leaves game_Mode_num at its previous value.
		int[,] road = saveData.getInstance().getRoadLevel();
		for (int m = 0; m < road.GetLength(0); m++) {
			for (int s = 0; s < road.GetLength(1); s++) {
				if (road[m, s] == level) {
					game_Mode_num = saveData.getInstance().getRoadMode()[m, s];
				}
			}
		}
		TextAsset t = (TextAsset)Resources.Load("levels");
		XmlDocument doc = new XmlDocument();
		doc.LoadXml(t.text);
		// If no element has this id, target and reward keep the values of the level read before;
		// if several match, the last one wins.
		foreach (XmlElement e in doc.GetElementsByTagName("level")) {
			if (e.GetAttribute("id") == level.ToString()) {
				int circle = int.Parse(e.GetAttribute("circle"));
				target = int.Parse(e.GetAttribute("target"));
				reward = int.Parse(e.GetAttribute("reward"));
				saveData.getInstance().setGameCircle(circle);
				saveData.getInstance().setCarsNum(int.Parse(e.GetAttribute("cars")));
				AI_power.gameCirle = circle;
			}
		}
	}

	void Update () {
		if (Application.loadedLevelName != "playGame" || isGameOver) {
			return;
		}
		selfAttribute self = player();
		//drift meters: each drift counts when it ends
		if (wasDrifting && !PowerEngine.isDrifting) {
			driftTotal += PowerEngine.driftdistance;
		}
		wasDrifting = PowerEngine.isDrifting;

		switch (game_Mode_num) {
		case 1:
			if (selfAttribute.isEnding) {
				// A rank at or above the target wins, e.g. target 3 with rank 2 wins and rank 4
				// loses.
				over(self.mingCi <= target);
			}
			break;
		case 2:
			if (selfAttribute.isEnding) {
				over(true);
			} else if (getXianShi_ModeTime() <= 0) {
				over(false);
			}
			break;
		case 3:
			if (selfAttribute.isEnding) {
				over(true);
			} else if (getDieOut_ModeTime() <= 0) {
				// Each elimination raises dieOutCount, which moves the next deadline by one more
				// target, so target 30 gives deadlines at 30, 60 and 90 of race time.
				dieOut(self);
			}
			break;
		case 4:
			if (selfAttribute.isEnding) {
				over(getDrift_ModeTime() >= getDrift_ModeTargetDistance());
			}
			break;
		case 5:
			// Guard mode loses the moment the player's rank falls below the target after the race
			// clock has started, even before the finish.
			if (self.gameRunTime > 0 && self.mingCi > target) {
				over(false);
			} else if (selfAttribute.isEnding) {
				over(true);
			}
			break;
		}
	}

	private selfAttribute player () {
		return GameObject.FindGameObjectWithTag("Player").GetComponent<selfAttribute>();
	}

	private void over (bool win) {
		isGameOver = true;
		isWin = win;
	}

	//the active car with the worst rank is out
	private void dieOut (selfAttribute self) {
		dieOutCount++;
		GameObject[] ai = GameObject.FindGameObjectsWithTag("AI");
		selfAttribute worst = self;
		// Counts the player plus every AI car not yet destroyed; the player starts as the worst,
		// and ties keep the car found first.
		int active = 1;
		for (int i = 0; i < ai.Length; i++) {
			selfAttribute car = ai[i].GetComponent<selfAttribute>();
			if (!car.isDestroy) {
				active++;
				if (car.mingCi > worst.mingCi) {
					worst = car;
				}
			}
		}
		worst.isDestroy = true;
		if (worst == self) {
			over(false);
		} else if (active == 2) {
			over(true);
		}
	}

	public bool isVictory () {
		return isWin;
	}

	//targets
	public int getJingSu_ModeTarget () {
		return target;
	}

	public int getShouWei_ModeTarget () {
		return target;
	}

	public int getDrift_ModeTargetDistance () {
		return target;
	}

	public float getXianShi_ModeTime () {
		// E.g. target 60 and 45.5 seconds run leave 14.5; the result never drops below 0.
		return Mathf.Max(target - player().gameRunTime, 0);
	}

	public float getDieOut_ModeTime () {
		return Mathf.Max(target * (dieOutCount + 1) - player().gameRunTime, 0);
	}

	public float getDrift_ModeTime () {
		if (PowerEngine.isDrifting) {
			return driftTotal + PowerEngine.driftdistance;
		}
		return driftTotal;
	}

	//rewards
	public int getJingSu_ModeReward (int rank) {
		// Integer division by the finishing rank, so reward 900 gives 900 for first, 450 for
		// second and 300 for third; rank must be at least 1.
		return reward / rank;
	}

	public int getXianShi_ModeReward (int rank) {
		return reward / rank;
	}

	public int getShouWei_ModeReward (int rank) {
		return reward / rank;
	}

	public int getDieOut_ModeReward () {
		return reward;
	}

	public int getDrift_ModeReward () {
		return reward;
	}

	//{map, slot} opened by winning this level
	public int[] gettargetLockLevel () {
		int[,] road = saveData.getInstance().getRoadLevel();
		int maps = road.GetLength(0);
		int slots = road.GetLength(1);
		for (int m = 0; m < maps; m++) {
			for (int s = 0; s < slots; s++) {
				if (road[m, s] == levelNum) {
					// The next slot of the same map, else the first slot of the next map, e.g.
					// level 4 gives {1, 0}; the last level gives its own place, and a level not in
					// the table gives {0, 0}.
					if (s + 1 < slots) {
						return new int[] {m, s + 1};
					}
					if (m + 1 < maps) {
						return new int[] {m + 1, 0};
					}
					return new int[] {m, s};
				}
			}
		}
		return new int[] {0, 0};
	}
}
