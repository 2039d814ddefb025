/*
 * Keeps the player's progress and settings in PlayerPrefs, together with fixed tables of car
 * stats, map modes and AI car values, behind one lazily made instance. Every setter writes its key
 * and saves at once, and every getter reads the key again with a default, so no progress is cached
 * in memory. The car tables are indexed by car id minus one and upgrade level; getShowCar and
 * getCarValue read them, and setApplyCar copies the applied car's driving stats into
 * PowerEngine.LevelUpValue. The lap and car counts of the level last read are set by
 * gameMode.readXml and live only in static fields, never in PlayerPrefs.
 */
using UnityEngine;

/// <summary>
/// The player's progress (kept in PlayerPrefs, read again on every get) and the game's tables.
/// </summary>
public class saveData {

	/// <summary>
	/// Made on the first getInstance call; the constructor is private, so all callers share this
	/// object.
	/// </summary>
	private static saveData m_saveData;

	//the level read last (not saved)
	private static int carsNum;
	/// <summary>
	/// Static and never saved, so these reset when the program restarts and hold 0 until a level
	/// has been read.
	/// </summary>
	private static int gameCircle;

	//AI cars: [start rank - 1, lap]
	public int[,] AI_Car_Speed = new int[6, 3];
	/// <summary>
	/// Like the other AI arrays, filled by setAICarValue and rewritten whole on each call.
	/// </summary>
	public float[,] AI_Car_Angle = new float[6, 3];
	public int[,] AI_Car_SpeedUp = new int[6, 3];
	public int[,] AI_Car_N2O = new int[6, 3];

	//cars 1..6 x levels 0..5
	private float[,] carSpeed = {
		{200, 210, 220, 230, 240, 250},
		{230, 240, 250, 260, 270, 280},
		{260, 270, 280, 290, 300, 310},
		{290, 300, 310, 320, 330, 340},
		{320, 330, 340, 350, 360, 370},
		{350, 360, 370, 380, 390, 400}
	};
	/// <summary>
	/// Same layout as every car table: row = car id minus one, column = upgrade level 0..5.
	/// </summary>
	private float[,] carPower = {
		{500, 537, 574, 611, 648, 685},
		{620, 657, 694, 731, 768, 805},
		{740, 777, 814, 851, 888, 925},
		{860, 897, 934, 971, 1008, 1045},
		{980, 1017, 1054, 1091, 1128, 1165},
		{1100, 1137, 1174, 1211, 1248, 1287}
	};
	private float[,] carMinSteer = {
		{2.5f, 2.55f, 2.6f, 2.65f, 2.7f, 2.75f},
		{2.6f, 2.65f, 2.7f, 2.75f, 2.8f, 2.85f},
		{2.7f, 2.75f, 2.8f, 2.85f, 2.9f, 2.95f},
		{2.8f, 2.85f, 2.9f, 2.95f, 3f, 3.05f},
		{2.9f, 2.95f, 3f, 3.05f, 3.1f, 3.15f},
		{3f, 3.05f, 3.1f, 3.15f, 3.2f, 3.25f}
	};
	private float[,] carMaxSteer = {
		{5.5f, 5.71f, 5.92f, 6.14f, 6.37f, 6.6f},
		{5.87f, 6.09f, 6.31f, 6.54f, 6.77f, 7.01f},
		{6.26f, 6.49f, 6.72f, 6.95f, 7.19f, 7.43f},
		{6.66f, 6.89f, 7.13f, 7.37f, 7.62f, 7.86f},
		{7.07f, 7.31f, 7.56f, 7.8f, 8.06f, 8.31f},
		{7.5f, 7.74f, 7.99f, 8.25f, 8.51f, 8.77f}
	};
	private float[,] carHealth = {
		{100, 110, 120, 130, 140, 150},
		{120, 130, 140, 150, 160, 170},
		{140, 150, 160, 170, 180, 190},
		{160, 170, 180, 190, 200, 210},
		{180, 190, 200, 210, 220, 230},
		{200, 210, 220, 230, 240, 250}
	};
	/// <summary>
	/// Whole numbers from 1 to 5 kept as floats; getCarShowLevel casts them back to int.
	/// </summary>
	private float[,] carGrade = {
		{1, 1, 1, 2, 2, 3},
		{1, 1, 2, 2, 3, 3},
		{1, 2, 2, 3, 3, 3},
		{2, 2, 3, 3, 3, 4},
		{2, 3, 3, 3, 4, 4},
		{3, 3, 3, 4, 4, 5}
	};
	private float[,] carN2O = {
		{22, 24, 26, 28, 30, 32},
		{25, 27, 29, 31, 33, 35},
		{28, 30, 32, 34, 36, 38},
		{31, 33, 35, 37, 39, 41},
		{34, 36, 38, 40, 42, 44},
		{37, 39, 41, 43, 45, 47}
	};
	//level 0: to buy, 1..5: that upgrade
	private float[,] carPrice = {
		{0, 1000, 2000, 3000, 4000, 5000},
		{8000, 2000, 4000, 6000, 8000, 10000},
		{15000, 3000, 6000, 9000, 12000, 15000},
		{25000, 4000, 8000, 12000, 16000, 20000},
		{40000, 5000, 10000, 15000, 20000, 25000},
		{60000, 6000, 12000, 18000, 24000, 30000}
	};

	//maps x slots
	private int[,] roadMode = {
		{1, 2, 3, 4},
		{5, 1, 2, 3},
		{4, 5, 1, 2},
		{3, 4, 5, 1},
		{2, 3, 4, 5},
		{1, 2, 3, 4}
	};
	/// <summary>
	/// Handed out by reference from getMinMapShowLevel, as roadMode is by getRoadMode, so a
	/// caller's writes change the table for everyone.
	/// </summary>
	private int[,] minMapShowLevel = {
		{1, 1, 1, 2},
		{1, 2, 2, 2},
		{2, 2, 3, 3},
		{3, 3, 3, 4},
		{4, 4, 4, 5},
		{4, 5, 5, 5}
	};

	/// <summary>
	/// Gives the AI arrays level 1 values before any level is chosen.
	/// </summary>
	private saveData () {
		//so a race started without the menu has moving AI cars
		setAICarValue(1);
	}

	public static saveData getInstance () {
		if (m_saveData == null) {
			m_saveData = new saveData();
		}
		return m_saveData;
	}

	private void setInt (string key, int value) {
		PlayerPrefs.SetInt(key, value);
		// Saves to disk after each single write.
		PlayerPrefs.Save();
	}

	private void setFloat (string key, float value) {
		PlayerPrefs.SetFloat(key, value);
		PlayerPrefs.Save();
	}

	private bool getBool (string key) {
		return PlayerPrefs.GetInt(key, 0) == 1;
	}

	private void setBool (string key, bool value) {
		setInt(key, value ? 1 : 0);
	}

	//gold
	public float getGolds () {
		// 10000 gold when nothing has been saved yet.
		return PlayerPrefs.GetFloat("golds", 10000);
	}

	public void setGlods (float gold) {
		setFloat("golds", gold);
	}

	public bool loseGlods (int n) {
		float gold = getGolds();
		// Spending exactly the balance is allowed, 500 from 500 leaves 0; more fails and leaves
		// the gold unchanged.
		if (n > gold) {
			return false;
		}
		setGlods(gold - n);
		return true;
	}

	//cars
	public int getSelectCarID () {
		return PlayerPrefs.GetInt("selectCarID", 1);
	}

	public void setSelectCarID (int id) {
		setInt("selectCarID", id);
	}

	public int getCarLevel (int id) {
		// Car 1 starts owned at level 0, every other car at -1, not owned.
		return PlayerPrefs.GetInt("carLevel" + id, id == 1 ? 0 : -1);
	}

	public void buyCarID (int id) {
		setInt("carLevel" + id, 0);
	}

	public void setCarValue (int id) {
		// Caps at level 5; on a car not yet owned it moves -1 to 0, the same as buying it.
		setInt("carLevel" + id, Mathf.Min(getCarLevel(id) + 1, 5));
	}

	//[0] level [1] max speed [2] min steer [3] max steer [4] health [5] grade [6] N2O [7] power [8] price
	public float[] getShowCar (int id, int level) {
		// id must be 1..6 and level 0..5, or the table lookups throw.
		int c = id - 1;
		return new float[] {
			level, carSpeed[c, level], carMinSteer[c, level], carMaxSteer[c, level], carHealth[c, level],
			carGrade[c, level], carN2O[c, level], carPower[c, level], carPrice[c, level]
		};
	}

	//[0] max speed [1] power [2] max steer [3] min steer [4] health [5] grade [6] N2O
	public float[] getCarValue (int id) {
		// A car not owned is read at level 0; the values are reordered, e.g. car 2 at level 0
		// gives {230, 620, 5.87, 2.6, 120, 1, 25}.
		float[] show = getShowCar(id, Mathf.Max(getCarLevel(id), 0));
		return new float[] {show[1], show[7], show[3], show[2], show[4], show[5], show[6]};
	}

	public int getCarShowLevel (int id) {
		return (int)getCarValue(id)[5];
	}

	public void setApplyCar (int id) {
		setInt("applyCar", id);
		float[] value = getCarValue(id);
		// Health and grade are not copied; only speed, power, steering and N2O reach PowerEngine.
		PowerEngine.LevelUpValue._myMaxSpeed = (int)value[0];
		PowerEngine.LevelUpValue._mySpeedUp = value[1];
		PowerEngine.LevelUpValue._myMaxSteer = value[2];
		PowerEngine.LevelUpValue._myMinSteer = value[3];
		PowerEngine.LevelUpValue._myN2OValue = value[6];
	}

	//settings
	public bool getIsGravity () {
		return getBool("isGravity");
	}

	public void setIsGravity (bool value) {
		setBool("isGravity", value);
	}

	public float getDelicacy () {
		return PlayerPrefs.GetFloat("delicacy", 1.5f);
	}

	public void setDelicacy (float value) {
		setFloat("delicacy", value);
	}

	public float getSoundVolume () {
		return PlayerPrefs.GetFloat("soundVolume", 1);
	}

	public void setSoundVolume (float value) {
		setFloat("soundVolume", value);
	}

	//props
	public bool getIsBuyEnergy () {
		return getBool("isBuyEnergy");
	}

	public void setIsBuyEnergy (bool value) {
		setBool("isBuyEnergy", value);
	}

	public bool getIsBuyTwoGolds () {
		return getBool("isBuyTwoGolds");
	}

	public void setIsBuyTwoGolds (bool value) {
		setBool("isBuyTwoGolds", value);
	}

	public bool getIsBuyTwoEnergy () {
		return getBool("isBuyTwoEnergy");
	}

	public void setIsBuyTwoEnergy (bool value) {
		setBool("isBuyTwoEnergy", value);
	}

	//maps and levels, 1 = open
	public int[,] getIsLevelLock () {
		int[,] locks = new int[6, 4];
		for (int m = 0; m < 6; m++) {
			for (int s = 0; s < 4; s++) {
				// Keys run levelLock0_0 to levelLock5_3; only map 0, slot 0 is open by default.
				locks[m, s] = PlayerPrefs.GetInt("levelLock" + m + "_" + s, m == 0 && s == 0 ? 1 : 0);
			}
		}
		return locks;
	}

	public void setIsLevelLock (int map, int level) {
		setInt("levelLock" + map + "_" + level, 1);
	}

	//0 = map newly opened, not yet announced
	public int[] getMaxLevelIsLock () {
		int[] maps = new int[6];
		for (int m = 0; m < 6; m++) {
			// Defaults to 1, so a map counts as announced until 0 is written for it.
			maps[m] = PlayerPrefs.GetInt("maxLevelIsLock" + m, 1);
		}
		return maps;
	}

	public void setMaxLevelIsLock (int map, int value) {
		setInt("maxLevelIsLock" + map, value);
	}

	public int getSelectMapID () {
		return PlayerPrefs.GetInt("selectMapID", 1);
	}

	public void setSelectMapID (int id) {
		setInt("selectMapID", id);
	}

	public void setApplyRoad (int road) {
		setInt("applyRoad", road);
	}

	public int[,] getRoadLevel () {
		int[,] levels = new int[6, 4];
		for (int m = 0; m < 6; m++) {
			for (int s = 0; s < 4; s++) {
				// Computed, not saved: map 2, slot 3 is level 12.
				levels[m, s] = m * 4 + s + 1;
			}
		}
		return levels;
	}

	public int[,] getRoadMode () {
		return roadMode;
	}

	public int[,] getMinMapShowLevel () {
		return minMapShowLevel;
	}

	//the level read last
	public int getCarsNum () {
		return carsNum;
	}

	public void setCarsNum (int num) {
		carsNum = num;
	}

	public int getGameCircle () {
		return gameCircle;
	}

	public void setGameCircle (int circle) {
		gameCircle = circle;
	}

	//AI cars: faster on later levels and laps, the first on the grid fastest
	public void setAICarValue (int level) {
		for (int r = 0; r < 6; r++) {
			for (int lap = 0; lap < 3; lap++) {
				// Integer and float sums, e.g. level 1, rank 1, lap 1 gives speed 176, angle 1.6,
				// power 525, N2O 16, and rank 6, lap 3 gives 166, 1.5, 485 and 13.
				AI_Car_Speed[r, lap] = 170 + level * 6 + lap * 10 - r * 6;
				AI_Car_Angle[r, lap] = 1.5f + level * 0.1f + lap * 0.2f - r * 0.1f;
				AI_Car_SpeedUp[r, lap] = 500 + level * 25 + lap * 30 - r * 20;
				AI_Car_N2O[r, lap] = 15 + level + lap - r;
			}
		}
	}

	//control buttons {x, y}
	private float[] getPosition (string key, float x, float y) {
		// Each position is two float keys, the name plus X and the name plus Y.
		return new float[] {PlayerPrefs.GetFloat(key + "X", x), PlayerPrefs.GetFloat(key + "Y", y)};
	}

	private void setPosition (string key, float x, float y) {
		// Not saved by itself; the setFloat call for Y saves both values.
		PlayerPrefs.SetFloat(key + "X", x);
		setFloat(key + "Y", y);
	}

	public float[] getLeftN2OPosition () {
		return getPosition("leftN2O", -545, -187);
	}

	public void setLeftN2OPosition (float x, float y) {
		setPosition("leftN2O", x, y);
	}

	public float[] getRightN2OPosition () {
		return getPosition("rightN2O", 545, -187);
	}

	public void setRightN2OPosition (float x, float y) {
		setPosition("rightN2O", x, y);
	}

	public float[] getLeftDriftPosition () {
		return getPosition("leftDrift", -434, -302);
	}

	public void setLeftDriftPosition (float x, float y) {
		setPosition("leftDrift", x, y);
	}

	public float[] getRightDriftPosition () {
		return getPosition("rightDrift", 434, -302);
	}

	public void setRightDriftPosition (float x, float y) {
		setPosition("rightDrift", x, y);
	}
}
