/*
 * Checks game rules through the save singleton, gameMode and the spline code: gold spending, car
 * buying and upgrade limits, per-level car stats, level unlocks, level settings from readXml, and
 * Catmull-Rom sampling. Each test first wipes PlayerPrefs so the singleton falls back to its
 * defaults. Tests that need scene objects first load an empty level.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class RulesTests {

	/// <summary>
	/// The singleton is fetched on every use rather than kept in a field.
	/// </summary>
	static saveData Save { get { return saveData.getInstance(); } }

	static void ClearScene () {
		// The level named empty is registered with a handler that does nothing, so loading it
		// gives callers a scene with nothing built in it.
		Host.RegisterLevels(name => { }, "empty");
		Application.LoadLevel("empty");
	}

	static gameMode NewMode () {
		ClearScene();
		// The scene is cleared first, so only this new gameMode is in it.
		return new GameObject("mangercontrol").AddComponent<gameMode>();
	}

	[Fact]
	public void LoseGoldsSubtractsToZeroAndNegativeAdds () {
		PlayerPrefs.DeleteAll();
		Save.setGlods(100);
		// A negative amount adds gold: 100 - (-50) gives 150.
		Assert.True(Save.loseGlods(-50));
		Assert.Equal(150f, Save.getGolds());
		Assert.True(Save.loseGlods(150));
		Assert.Equal(0f, Save.getGolds());
		// Spending more than is held fails and leaves the gold at 0.
		Assert.False(Save.loseGlods(1));
		Assert.Equal(0f, Save.getGolds());
	}

	[Fact]
	public void CarOneStartsBoughtOthersNotAndUpgradeStopsAtFive () {
		PlayerPrefs.DeleteAll();
		// Level 0 means owned and -1 means not bought; only car 1 starts owned.
		Assert.Equal(0, Save.getCarLevel(1));
		for (int id = 2; id <= 6; id++) {
			Assert.Equal(-1, Save.getCarLevel(id));
		}
		Save.buyCarID(4);
		Assert.Equal(0, Save.getCarLevel(4));
		for (int i = 1; i <= 5; i++) {
			Save.setCarValue(4);
			Assert.Equal(i, Save.getCarLevel(4));
		}
		// A sixth upgrade leaves the car at level 5.
		Save.setCarValue(4);
		Assert.Equal(5, Save.getCarLevel(4));
	}

	//getCarValue is getShowCar's row at the car's level, reordered
	static void AssertCarValueIsRow (int id, int level) {
		float[] show = Save.getShowCar(id, level);
		// Column 0 of the row is not used, and column 7 moves to the second slot.
		float[] expected = {show[1], show[7], show[3], show[2], show[4], show[5], show[6]};
		Assert.Equal(expected, Save.getCarValue(id));
	}

	[Fact]
	public void CarValueFollowsLevel () {
		PlayerPrefs.DeleteAll();
		// A car that is not bought yet still reports its level-0 row.
		AssertCarValueIsRow(2, 0);
		Save.buyCarID(2);
		AssertCarValueIsRow(2, 0);
		float speed0 = Save.getCarValue(2)[0];
		Save.setCarValue(2);
		Save.setCarValue(2);
		AssertCarValueIsRow(2, 2);
		Assert.True(Save.getCarValue(2)[0] > speed0);
	}

	[Fact]
	public void ApplyCarFillsLevelUpValue () {
		PlayerPrefs.DeleteAll();
		// The fields are zeroed first, so the asserts pass only if setApplyCar writes them.
		PowerEngine.LevelUpValue._myMaxSpeed = 0;
		PowerEngine.LevelUpValue._mySpeedUp = 0;
		PowerEngine.LevelUpValue._myMaxSteer = 0;
		PowerEngine.LevelUpValue._myMinSteer = 0;
		PowerEngine.LevelUpValue._myN2OValue = 0;
		Save.buyCarID(3);
		Save.setCarValue(3);
		Save.setApplyCar(3);
		float[] v = Save.getCarValue(3);
		// Max speed is stored as an int, so the float is truncated. Slots 4 and 5 are not checked.
		Assert.Equal((int)v[0], PowerEngine.LevelUpValue._myMaxSpeed);
		Assert.Equal(v[1], PowerEngine.LevelUpValue._mySpeedUp);
		Assert.Equal(v[2], PowerEngine.LevelUpValue._myMaxSteer);
		Assert.Equal(v[3], PowerEngine.LevelUpValue._myMinSteer);
		Assert.Equal(v[6], PowerEngine.LevelUpValue._myN2OValue);
	}

	static int OpenCount (int[,] locks) {
		int n = 0;
		// Each cell is 1 when open and 0 when locked, so the sum counts open levels.
		foreach (int l in locks) {
			n += l;
		}
		return n;
	}

	[Fact]
	public void OpeningALevelOpensOnlyThatOneAndIsReadFromPrefs () {
		PlayerPrefs.DeleteAll();
		int[,] locks = Save.getIsLevelLock();
		// A fresh save opens only map 0, slot 0.
		Assert.Equal(1, locks[0, 0]);
		Assert.Equal(1, OpenCount(locks));
		Save.setIsLevelLock(2, 1);
		locks = saveData.getInstance().getIsLevelLock();
		Assert.Equal(1, locks[0, 0]);
		Assert.Equal(1, locks[2, 1]);
		Assert.Equal(2, OpenCount(locks));
		//no copy kept: wiping the prefs closes it again
		PlayerPrefs.DeleteAll();
		Assert.Equal(0, saveData.getInstance().getIsLevelLock()[2, 1]);
	}

	[Fact]
	public void ReadXmlSetsModeLapsCarsAndRewards () {
		PlayerPrefs.DeleteAll();
		gameMode mode = NewMode();
		// These globals are zeroed so that each assert shows readXml set them.
		gameMode.game_Mode_num = 0;
		AI_power.gameCirle = 0;
		Save.setGameCircle(0);
		Save.setCarsNum(0);
		//level 10: map 2, slot 1; circle 2, cars 6, reward 2800
		mode.readXml(10);
		Assert.Equal(Save.getRoadMode()[2, 1], gameMode.game_Mode_num);
		Assert.Equal(2, Save.getGameCircle());
		Assert.Equal(2, AI_power.gameCirle);
		Assert.Equal(6, Save.getCarsNum());
		Assert.Equal(2800, mode.getJingSu_ModeReward(1));
		// Argument 2 gets half the full reward: 2800 / 2 = 1400.
		Assert.Equal(1400, mode.getJingSu_ModeReward(2));
		Assert.Equal(2800, mode.getDieOut_ModeReward());
	}

	[Theory]
	[InlineData(6, 1, 2)]
	[InlineData(4, 1, 0)]
	[InlineData(24, 5, 3)]
	public void TargetLockLevelIsTheNextSlot (int level, int map, int slot) {
		PlayerPrefs.DeleteAll();
		gameMode mode = NewMode();
		mode.readXml(level);
		Assert.Equal(new[] {map, slot}, mode.gettargetLockLevel());
	}

	[Theory]
	[InlineData(3, false, 2)]
	[InlineData(3, true, 0)]
	[InlineData(2, true, 1)]
	public void CatmullRomPassesThroughPointsAndClosesOnlyWithThreeOrMore (int n, bool loop, int last) {
		PlayerPrefs.DeleteAll();
		ClearScene();
		Vector3[] at = {new Vector3(0, 0, 0), new Vector3(10, 0, 0), new Vector3(10, 0, 10)};
		List<Transform> path = new List<Transform>();
		for (int i = 0; i < n; i++) {
			Transform t = new GameObject("p").transform;
			t.position = at[i];
			path.Add(t);
		}
		const int steps = 4;
		// Example: 3 points with loop gives 3 segments and 3 * 4 + 1 = 13 samples, ending back at
		// point 0. 2 points with loop stay open: 1 segment, 5 samples, ending at point 1.
		int segments = loop && n >= 3 ? n : n - 1;
		List<Vector3> points = SplineCalculation.NewCatmullRom(path, steps, loop);
		Assert.Equal(segments * steps + 1, points.Count);
		for (int i = 0; i < segments; i++) {
			// Every fourth sample falls exactly on a control point.
			Assert.Equal(at[i], points[i * steps]);
		}
		Assert.Equal(at[last], points[points.Count - 1]);
	}
}
