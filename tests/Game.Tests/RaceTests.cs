/*
 * Drives the race scene through Play's text commands, then reads the results straight from
 * components, labels and saved data. Each test starts from Play.Fresh, directly or through
 * Play.Race, so saved prefs and the statics Fresh resets don't carry over between tests. Inside a
 * Do call, commands run in order, and the game only advances where a "frames n" command appears.
 * Most driving tests call Play.Go, which runs 560 frames, before sending any input.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The race (scene playGame): a test for each of its parts, then the rules the race rests on, by part.
public class RaceTests {

	/// <summary>
	/// Play.Get uses GameObject.Find, so a missing object leads to GetComponent being called on
	/// null and throwing, rather than to a clean assertion failure.
	/// </summary>
	static string Text (string name) { return Play.Get<UILabel>(name).text; }

	/// <summary>
	/// Engine, Energy and Self look up the "Player" tag on every read, so they only work once the
	/// race scene is loaded.
	/// </summary>
	static PowerEngine Engine { get { return Play.Player.GetComponent<PowerEngine>(); } }

	static energyControl Energy { get { return Play.Player.GetComponent<energyControl>(); } }

	static selfAttribute Self { get { return Play.Player.GetComponent<selfAttribute>(); } }

	/// <summary>
	/// Being shown means GameObject.Find can locate the object; the tests use this for labels and
	/// sparks that are switched on and off.
	/// </summary>
	static bool Shown (string name) { return GameObject.Find(name) != null; }

	// ---- the race, part by part ----

	[Fact]
	public void CountdownFadesTheMaskShowsThreeTwoOneGoAndStartsTheRaceAfterElevenSeconds () {
		Play.Race("Button-ModeSpeed");
		Play.Do("pass Energy-Yellow", "frames 49");
		// Race already ran 1 frame, so this is frame 50, partway through the mask's fade.
		Assert.Equal(0.55f, Play.Get<UISprite>("CameraMask").alpha, 2);
		Play.Do("frames 250");
		// At frame 300 "3" is up. At 400 "2" replaces it. At 600 "Go" shows.
		Assert.True(Shown("Label-3"));
		Assert.False(Shown("Label-2"));
		// The mask keeps a full-size collider while counting and has it set to zero at Go (checked
		// below).
		Assert.Equal(new Vector3(44.71f, 44.42f, 1f), Play.Get<BoxCollider>("CameraMask").size);
		Play.Do("frames 100");
		Assert.True(Shown("Label-2"));
		Assert.False(Shown("Label-3"));
		// There is no drive torque before Go. By frame 600 the wheel has 600.
		Assert.Equal(0f, Engine.Wheel_Front[0].motorTorque);
		Play.Do("frames 200");
		Assert.True(Shown("Label-Go"));
		Assert.False(Shown("Label-1"));
		Assert.Equal(Vector3.zero, Play.Get<BoxCollider>("CameraMask").size);
		Assert.Equal(600f, Engine.Wheel_Front[0].motorTorque);
		Assert.NotEqual("00.00", Text("Label-Time1Sec"));
		Play.Do("frames 450");
		// At frame 1050 the whole Countdown object is gone.
		Assert.False(Shown("Countdown"));
	}

	[Fact]
	public void DrivingTakesTheAppliedCarsTorqueAndSteersByTheButtons () {
		Play.Fresh();
		// This route clicks "1" and "Level-1" before loading, instead of a mode button. The torque
		// it leads to is 500, not the 600 seen after the mode-button start.
		Play.Do("click Button-Start", "frames 1", "click 1", "click Level-1", "scene playGame", "frames 1");
		Play.Go();
		Play.Do("pass Energy-Yellow", "frames 2");
		Assert.Equal(500f, Engine.Wheel_Front[1].motorTorque);
		// rpm 781 gives a speed label of 100, with 290 torque and a 4-degree steer while
		// Button-Right is held.
		Play.Do("rpm 781", "press Button-Right", "frames 5");
		Assert.Equal("100", Text("Label-Speed"));
		Assert.Equal(290f, Engine.Wheel_Front[0].motorTorque, 3);
		Assert.Equal(4f, Engine.Wheel_Front[1].steerAngle, 3);
		// At rpm 3000 the motor torque drops to 0 and the drag reads 0.1.
		Play.Do("rpm 3000", "frames 2");
		Assert.Equal(0f, Engine.Wheel_Front[0].motorTorque);
		Assert.Equal(0.1f, Play.Player.rigidbody.drag);
	}

	[Fact]
	public void DriftAboveOneFiftyMeasuresItsDistanceHoldsItsSteerAndLaysSkidMarks () {
		// PowerEngine.isDrifting and driftdistance are statics, which Fresh zeroes, so the values
		// asserted here come from this run alone.
		Play.Race("Button-ModeShift");
		Play.Go();
		Play.Do("pass Energy-Yellow", "rpm 1300", "press Button-Right", "frames 2", "click Button-Shift", "frames 2", "pass Gold", "frames 2");
		Assert.True(PowerEngine.isDrifting);
		Assert.Equal(50f, PowerEngine.driftdistance, 3);
		Assert.Equal(103.68f, Engine.Wheel_Front[0].steerAngle, 2);
		Assert.True(Play.Player.GetComponentsInChildren<skidmarksetup>()[0].skidmarkvalue >= 0);
		// The car is moved 3 units up and run for one frame, after which the skid value reads -1.
		Play.Player.transform.Translate(Vector3.up * 3);
		Play.Do("frames 1");
		Assert.Equal(-1, Play.Player.GetComponentsInChildren<skidmarksetup>()[0].skidmarkvalue);
	}

	[Fact]
	public void NitroPickupsFillTheTankToItsCapAndABoostRaisesTopSpeedAndWidensTheCamera () {
		Play.Race("Button-ModeSpeed");
		Play.Go();
		Play.Do("pass Energy-Yellow", "frames 1");
		// The Yellow pickup gives 90 and Blue then gives 100. With Prop-Double the same pair gives
		// 150 (see the double-tank test).
		Assert.Equal(90f, Energy.energy_Value);
		Play.Do("pass Energy-Blue", "frames 1");
		Assert.Equal(100f, Energy.energy_Value);
		// "show" lists the HUD bars. At 100 fuel the N2O bar reads 0.64, not full.
		Assert.Contains("Bar-N2O: fill 0.64", Play.Do("show"));
		Play.Do("click Button-N2O", "frames 10");
		Assert.True(Energy.energy_first);
		// Ten frames of boost cost 0.8 fuel. Maxspeed goes from 250 to 270 and the field of view
		// from Fresh's 70 to 72.
		Assert.Equal(99.2f, Energy.energy_Value, 3);
		Assert.Equal(270, Engine.Maxspeed);
		Assert.Equal(72f, Play.Get<Camera>("Main Camera").fieldOfView);
	}

	[Fact]
	public void RankFollowsTheDistanceToTheNextCheckpointAndALapNeedsTheCheckpointsInOrder () {
		Play.Race("Button-ModeSpeed");
		Play.Go();
		Play.Do("pass Energy-Yellow", "frames 10");
		// The player ranks third after 10 frames without passing any checkpoint.
		Assert.Equal("3", Text("Label-Rank"));
		Play.Do("pass Cpoint_1", "frames 1");
		Assert.Equal("lap1", Play.Get<Renderer>("LapSign").material.name);
		// Going 3 then 1, out of order, leaves the lap count at 0.
		Play.Do("pass Cpoint_3", "pass Cpoint_1", "frames 1");
		Assert.Equal(0, Self.circleCount);
		Assert.Equal("lap1", Play.Get<Renderer>("LapSign").material.name);
		Assert.False(selfAttribute.isEnding);
		// The full order 2, 3, 1 completes the lap and sets the static isEnding.
		Play.Do("pass Cpoint_2", "pass Cpoint_3", "pass Cpoint_1", "frames 2");
		Assert.Equal(1, Self.circleCount);
		Assert.True(selfAttribute.isEnding);
		// The lap time is kept and does not change over the next 10 frames.
		float lapTime = Self.circle_maxtime_linshi[0];
		Play.Do("frames 10");
		Assert.Equal(lapTime, Self.circle_maxtime_linshi[0]);
		Assert.Equal("1", Text("Label-Lap"));
	}

	[Fact]
	public void AiCarsTakeThePathAndAStuckCarIsPutBackOnItsWaypointAfterFiveSeconds () {
		Play.Race("Button-ModeSpeed");
		AI_power ai = Play.Get<AI_power>("AI_1");
		Play.Do("frames 60");
		// 60 frames into the countdown, the AI already holds all 31 cubes.
		Assert.Equal(31, ai.waypoints.Count);
		// Assert.Same checks that the AI holds the very same list instance as Path_SP.ListCube,
		// not a copy.
		Assert.Same(Play.Get<Path_SP>("Waypoints").ListCube, ai.waypoints);
		Play.Go();
		Assert.Equal(170, ai.Max_speed);
		Assert.Equal(505f, ai.frontwheel1.motorTorque);
		// Right after Go the AI still sits at this spot.
		Assert.Equal(new Vector3(-4, 0, 13), ai.transform.position);
		// Host.Trigger pairs the AI object with the pickup directly.
		Host.Trigger(ai.gameObject, GameObject.Find("Energy-Yellow"));
		Play.Do("frames 2");
		// This is the AI's own _speedupScale, separate from the PowerEngine static that the speed
		// pad sets to 1000.
		Assert.Equal(102f, ai._speedupScale, 2);
		Play.Do("frames 450");
		// After 450 frames the AI sits 1 unit above one of its cubes, i.e. it was put back on a
		// waypoint.
		Assert.Contains(ai.waypoints, cube => Vector3.Distance(cube.transform.position + Vector3.up, ai.transform.position) < 0.01f);
	}

	[Fact]
	public void AiPathTakesTheControlPointsFoundAndItsIndexStaysOnThePath () {
		Play.Race("Button-ModeSpeed");
		// Setting controlPoint to 7 before Go still leaves 31 cubes on the path.
		Play.Get<Path_SP>("Waypoints").controlPoint = 7;
		AI_power ai = Play.Get<AI_power>("AI_1");
		Play.Go();
		List<GameObject> cubes = ai.waypoints;
		Assert.Equal(31, cubes.Count);
		// just past the second-to-last cube, seen from the one before it
		Vector3 end = cubes[29].transform.position, before = cubes[28].transform.position;
		ai.count = 28;
		// The car is put 10 units beyond cube 29 along 28→29, with its index at 28. The index must
		// then stay in 0..29 (Count − 2).
		ai.transform.position = end + (end - before).normalized * 10;
		Play.Do("frames 3");
		Assert.InRange(ai.count, 0, cubes.Count - 2);
		// stuck three seconds just past the last cube
		ai.count = 20;
		// This time the car is 10 units beyond cube 30 along 29→30, with its index at 20, and 160
		// frames run.
		ai.transform.position = cubes[30].transform.position + (cubes[30].transform.position - end).normalized * 10;
		Play.Do("frames 160");
		Assert.InRange(ai.count, 0, cubes.Count - 2);
	}

	[Fact]
	public void AiWithACarAheadTurnsAwayFromTheSideItsForwardRayFindsBlocked () {
		Play.Race("Button-ModeSpeed");
		Play.Go();
		AI_power ai = Play.Get<AI_power>("AI_1");
		// The car is moved away from the track and faced along its current waypoint, so only the
		// two cars placed below affect its steering.
		ai.transform.position = new Vector3(-100, 0, -100);
		ai.transform.rotation = ai.waypoints[ai.count].transform.rotation;
		float heading = ai.transform.localEulerAngles.y;
		Play.Get<Transform>("AI_2").position = ai.transform.TransformPoint(new Vector3(0, 0, 6));
		// AI_2 is 6 units straight ahead and AI_3 is 3 units to the left and 8 ahead.
		Play.Get<Transform>("AI_3").position = ai.transform.TransformPoint(new Vector3(-3, 0, 8));
		Play.Do("frames 5");
		// The heading change is wrapped into −180..180. For example, 359 to 0.8 gives (0.8 − 359 +
		// 540) % 360 − 180 = 1.8. A positive value is a turn to the right.
		Assert.InRange((ai.transform.localEulerAngles.y - heading + 540) % 360 - 180, 0.5f, 2f);
	}

	[Fact]
	public void SpeedRaceFinishedSixthIsLostStopsTheCarAndPlaysTheGameOverPanel () {
		Play.Race("Button-ModeSpeed");
		Play.Go();
		Assert.Equal("3", Text("Label-TargetSpeed"));
		// The first three checkpoints, 10 frames, then Cpoint_1 again finishes the lap. The player
		// is ranked sixth at that point.
		Play.Do("pass Cpoint_1", "pass Cpoint_2", "pass Cpoint_3", "frames 10", "pass Cpoint_1", "frames 3");
		Assert.Equal(6, Self.mingCi);
		Assert.True(gameMode.getInstance().isGameOver);
		Assert.False(gameMode.getInstance().isVictory());
		Assert.True(Play.Get<TweenPosition>("Sprite-Top").enabled);
		// The brake is at least 1000 once the game is over.
		Assert.True(Engine.Wheel_Front[0].brakeTorque >= 1000);
	}

	[Fact]
	public void DriftRaceSettlementShowsTheMetersPaysTheRewardAndOpensTheNextLevel () {
		Play.Race("Button-ModeShift");
		Play.Go();
		// This drifts through checkpoints 1 and 2, lets go of the steering, then finishes the lap.
		Play.Do("pass Energy-Yellow", "rpm 1300", "press Button-Right", "frames 2", "click Button-Shift", "frames 1",
			"pass Cpoint_1", "pass Cpoint_2", "frames 1", "release Button-Right", "frames 20",
			"pass Cpoint_3", "pass Cpoint_1", "frames 30");
		Assert.True(gameMode.getInstance().isVictory());
		Assert.True(Shown("Victory"));
		Assert.Equal("180", Text("Label-Meters"));
		Assert.Equal("1600", Text("Label-Award"));
		// Fresh leaves 10000 gold, and the 1600 award makes 11600.
		Assert.Equal(11600f, saveData.getInstance().getGolds());
		// After the win, the next level's lock entries read 1 and 0.
		Assert.Equal(1, saveData.getInstance().getIsLevelLock()[1, 0]);
		Assert.Equal(0, saveData.getInstance().getMaxLevelIsLock()[1]);
	}

	[Fact]
	public void PauseStopsTheRaceClockAndContinueRestartsIt () {
		Play.Race("Button-ModeSpeed");
		Play.Go();
		Play.Do("frames 50", "click Button-Pause", "frames 1");
		float time = Self.gameRunTime;
		string label = Text("Label-Time1Sec");
		Play.Do("frames 100");
		// Pausing sets timeScale to 0. Over 100 frames, neither gameRunTime nor the time label
		// moves.
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(time, Self.gameRunTime);
		Assert.Equal(label, Text("Label-Time1Sec"));
		Play.Do("click Button-Continue", "frames 50");
		// Fifty frames after Continue, gameRunTime has gone up by more than 0.9.
		Assert.True(Self.gameRunTime > time + 0.9f);
	}

	[Fact]
	public void SoundPlaysTheEngineAtTheSavedVolumeAndNitroDropsThemWhilePausedAndEscapeQuits () {
		Play.Fresh();
		// The volume slider is set to 0.5 before the mode is chosen, and both sounds are checked
		// at that volume.
		Play.Do("click Button-Start", "frames 1", "slide Slider-Voice 0.5", "click Button-ModeSpeed", "scene playGame", "frames 1");
		Play.Go();
		Play.Do("rpm 1000", "frames 3", "click Button-N2O", "frames 2");
		AudioSource engine = Play.Get<AudioSource>("Engine_march(Clone)");
		Assert.Equal(0.5f, engine.volume, 3);
		Assert.True(engine.loop);
		Assert.Equal(0.5f, Play.Get<AudioSource>("speed_Danqi(Clone)").volume, 3);
		Play.Do("click Button-Pause", "frames 1");
		// Pausing leaves no object tagged "musiceffect".
		Assert.Empty(GameObject.FindGameObjectsWithTag("musiceffect"));
		// Fresh clears Host.keys, so this Escape press does not carry into other tests.
		Host.keys.Add(KeyCode.Escape);
		Play.Do("frames 1");
		Assert.True(Host.quit);
	}

	// ---- N2O ----

	[Fact]
	public void SecondBoostPressInsideTheWindowGoesToStageTwo () {
		Play.Race("Button-ModeSpeed");
		Play.Go();
		// A second press 70 frames after the first reaches stage two: Maxspeed 275 and a field of
		// view of 75.
		Play.Do("click Button-N2O", "frames 70", "click Button-N2O", "frames 2");
		Assert.True(Energy.energy_second);
		Assert.False(Energy.energy_first);
		Assert.Equal(275, Engine.Maxspeed);
		Assert.Equal(75f, Play.Get<Camera>("Main Camera").fieldOfView);
	}

	[Fact]
	public void SecondBoostPressBeforeTheWindowDisarmsIt () {
		Play.Race("Button-ModeSpeed");
		Play.Go();
		// A second press after only 1 frame means the press at frame 70 no longer reaches stage
		// two. Maxspeed stays at the stage-one 270.
		Play.Do("click Button-N2O", "frames 1", "click Button-N2O", "frames 70", "click Button-N2O", "frames 2");
		Assert.True(Energy.energy_first);
		Assert.False(Energy.energy_second);
		Assert.Equal(270, Engine.Maxspeed);
	}

	[Fact]
	public void PerfectRunAddsTenFuelOnceAndACollisionRestartsItsClock () {
		Play.Race("Button-ModeSpeed");
		Play.Go();
		// The wall hit comes at frame 200. Fuel reads 20 a hundred frames later and 30 after two
		// hundred more, so the bonus lands only once.
		Play.Do("frames 200", "hit Wall-Left", "frames 100");
		Assert.Equal(20f, Energy.energy_Value);
		Play.Do("frames 200");
		Assert.Equal(30f, Energy.energy_Value);
	}

	[Fact]
	public void SpeedPadRaisesTopSpeedForFiveSeconds () {
		Play.Race("Button-ModeSpeed");
		Play.Go();
		Play.Do("pass SpeedPad", "frames 2");
		Assert.Equal(275, Engine.Maxspeed);
		// The pad sets Maxspeed to 275 and the static _speedupScale to 1000. After 250 more frames
		// isJiaSuDai is off and Maxspeed is back at 250.
		Assert.Equal(1000f, PowerEngine._speedupScale);
		Play.Do("frames 250");
		Assert.False(Energy.isJiaSuDai);
		Assert.Equal(250, Engine.Maxspeed);
	}

	[Fact]
	public void DriftFuelWithTheDoubleTankNeverLowersTheFuel () {
		Play.Fresh();
		// The Prop-Double click comes before the mode button, while still on the start screen.
		Play.Do("click Button-Start", "frames 1", "click Prop-Double", "click Button-ModeShift", "scene playGame", "frames 1");
		Play.Go();
		Play.Do("pass Energy-Yellow", "pass Energy-Blue", "frames 1");
		Assert.Equal(150f, Energy.energy_Value);
		Play.Do("rpm 1300", "press Button-Right", "frames 2", "click Button-Shift", "frames 2", "pass Gold", "frames 3");
		Assert.True(PowerEngine.isDrifting);
		// The message carries the fuel value, so a failure shows how far it fell.
		Assert.True(Energy.energy_Value >= 150f, "fuel " + Energy.energy_Value);
	}

	// ---- drift and brakes ----

	[Fact]
	public void DriftIsRefusedAtOneFiftyKmh () {
		Play.Race("Button-ModeShift");
		Play.Go();
		// rpm 1171 shows 150 on the speed label, and a Shift click at exactly that speed starts no
		// drift. The drift tests use rpm 1300.
		Play.Do("rpm 1171", "frames 3", "click Button-Shift", "frames 1");
		Assert.Equal("150", Text("Label-Speed"));
		Assert.False(PowerEngine.isDrifting);
	}

	[Fact]
	public void ReleasingTheSteeringForAQuarterSecondEndsTheDrift () {
		Play.Race("Button-ModeShift");
		Play.Go();
		// Ten frames after Button-Left is released, the drift is still on. Five frames later it
		// has ended.
		Play.Do("rpm 1300", "press Button-Left", "frames 2", "click Button-Shift", "frames 2", "release Button-Left", "frames 10");
		Assert.True(PowerEngine.isDrifting);
		Play.Do("frames 5");
		Assert.False(PowerEngine.isDrifting);
	}

	[Fact]
	public void LongPressOfShiftBrakesAtTopSpeedAndReleaseFreesTheWheels () {
		Play.Race("Button-ModeSpeed");
		Play.Go();
		// While Shift is held at rpm 2000, there is no brake after 20 frames and a brake of 1000
		// after 40.
		Play.Do("rpm 2000", "press Button-Shift", "frames 20");
		Assert.Equal(0f, Engine.Wheel_Front[0].brakeTorque);
		Play.Do("frames 20");
		Assert.Equal(1000f, Engine.Wheel_Front[0].brakeTorque);
		// Releasing clears the brake with no frame run in between.
		Play.Do("release Button-Shift");
		Assert.Equal(0f, Engine.Wheel_Front[0].brakeTorque);
	}

	// ---- controls ----

	[Fact]
	public void ControlToGravitySteersByTiltTimesTheSavedSensitivityOutsideTheDeadZone () {
		Play.Fresh();
		Play.Do("click Button-Start", "frames 1", "slide Slider-Sensitivity 0.8", "click Button-ModeSpeed", "scene playGame", "frames 1");
		Play.Go();
		// With a sensitivity of 0.8, a tilt of 0.5 steers 7.44 degrees. A tilt of 0.04 gives no
		// steer at all.
		Play.Do("click Toggle-ControlGravity", "rpm 781", "tilt 0.5", "frames 5");
		Assert.Equal(7.44f, Engine.Wheel_Front[0].steerAngle, 3);
		Play.Do("tilt 0.04", "frames 3");
		Assert.Equal(0f, Engine.Wheel_Front[0].steerAngle);
	}

	[Fact]
	public void ChangeSpeedButtonSetsTheTopSpeed () {
		Play.Race("Button-ModeSpeed");
		Play.Go();
		// The button named "300" sets Maxspeed to 300.
		Play.Do("click 300", "frames 1");
		Assert.Equal(300, Engine.Maxspeed);
	}

	[Fact]
	public void ResetPutsTheControlButtonsBackWhereTheyStartAndSavesIt () {
		Play.Race("Button-ModeSpeed");
		NGUI_DATA_OutCar hud = Play.Get<NGUI_DATA_OutCar>("UI Root");
		// Only the sprite is moved. Saving copies its place to the button and stores −300 as the
		// left N2O position.
		hud.ControlSpriteSet[0].transform.localPosition = new Vector3(-300, -100, 0);
		Play.Do("click Button-SavePosition");
		Assert.Equal(new Vector3(-300, -100, 0), hud.ControlButtonSet[0].transform.localPosition);
		Assert.Equal(-300f, saveData.getInstance().getLeftN2OPosition()[0]);
		// Reset puts both the button and the sprite back at (−545, −187) and saves that position.
		Play.Do("click Button-ResetPosition");
		Assert.Equal(new Vector3(-545, -187, 0), hud.ControlButtonSet[0].transform.localPosition);
		Assert.Equal(new Vector3(-545, -187, 0), hud.ControlSpriteSet[0].transform.localPosition);
		Assert.Equal(new[] { -545f, -187f }, saveData.getInstance().getLeftN2OPosition());
	}

	// ---- laps and rank ----

	[Fact]
	public void WallHitCostsFiveHealthOnceInItsCooldownAndLightsTheSparkOnItsSide () {
		Play.Race("Button-ModeSpeed");
		Play.Go();
		Play.Do("hit Wall-Right");
		// Health drops from 500 to 495, and only the right spark shows.
		Assert.Equal(495, Self.bloodValue);
		Assert.True(Shown("Spark-Right"));
		Assert.False(Shown("Spark-Left"));
		Play.Do("frames 1");
		Assert.False(Shown("Spark-Right"));
		// A second hit one frame later costs no health but still lights its own side's spark.
		Play.Do("hit Wall-Left");
		Assert.Equal(495, Self.bloodValue);
		Assert.True(Shown("Spark-Left"));
	}

	// ---- modes and settlement ----

	// each mode's win and loss, level by level: 1 speed race, 3 elimination, 4 drift, 5 guard
	[Theory]
	[InlineData(1, "pass Cpoint_1;pass Cpoint_2;pass Cpoint_3;pass Cpoint_1;frames 2", true)]
	[InlineData(3, "pass Cpoint_1;pass Cpoint_2;pass Cpoint_3;pass Cpoint_1;frames 2", true)]
	[InlineData(3, "pass Cpoint_3;frames 1500", false)]
	[InlineData(4, "pass Cpoint_1;pass Cpoint_2;pass Cpoint_3;pass Cpoint_1;frames 2", false)]
	[InlineData(5, "pass Cpoint_1;pass Cpoint_2;pass Cpoint_3;pass Cpoint_1;frames 2", true)]
	[InlineData(5, "pass Cpoint_3;frames 10", false)]
	public void EachModeIsWonOrLostByItsRule (int level, string commands, bool won) {
		Play.Fresh();
		Play.Do("click Button-Start", "frames 1");
		// This replaces the level 1 that Fresh reads, before the race scene loads.
		gameMode.getInstance().readXml(level);
		Play.Do("scene playGame", "frames 1");
		Play.Go();
		// The commands are split on ';' so one string can carry a whole sequence.
		Play.Do(commands.Split(';'));
		Assert.True(gameMode.getInstance().isGameOver);
		Assert.Equal(won, gameMode.getInstance().isVictory());
	}

	[Fact]
	public void EliminationTakesTheWorstRankedActiveCarEveryTargetSeconds () {
		Play.Race("Button-ModeWeedOut");
		Play.Go();
		List<selfAttribute> cars = new List<selfAttribute> { Self };
		foreach (GameObject ai in GameObject.FindGameObjectsWithTag("AI")) cars.Add(ai.GetComponent<selfAttribute>());
		selfAttribute worst;
		do {
			// Before each frame, this records the highest-numbered rank among cars still in the
			// race. On a tie, OrderBy keeps list order, so Last gives the later car.
			worst = cars.Where(c => !c.isDestroy).OrderBy(c => c.mingCi).Last();
			Play.Do("frames 1");
		} while (cars.All(c => !c.isDestroy));
		// The first removal comes between 30 and 30.1 of run time, hits the recorded car and no
		// other.
		Assert.InRange(Self.gameRunTime, 30f, 30.1f);
		Assert.True(worst.isDestroy);
		Assert.Single(cars, c => c.isDestroy);
		Play.Do("frames 1");
		// One frame after it is marked destroyed, the car's object is inactive.
		Assert.False(worst.gameObject.activeSelf);
	}

	[Fact]
	public void TimeRunningOutLosesAndTheSettlementPaysOneHundred () {
		Play.Race("Button-ModeTime");
		Play.Go();
		// After 6000 frames the race is over and lost.
		Play.Do("frames 6000");
		Assert.True(gameMode.getInstance().isGameOver);
		Assert.False(gameMode.getInstance().isVictory());
		Play.Do("frames 30");
		Assert.True(Shown("Failed"));
		Assert.Equal("100", Text("Label-Award"));
		// Fresh leaves 10000 gold, and the 100 award makes 10100.
		Assert.Equal(10100f, saveData.getInstance().getGolds());
	}

	[Fact]
	public void DoubleGoldPropDoublesTheRewardPaid () {
		Play.Fresh();
		saveData.getInstance().setGlods(15000);
		Play.Do("click Button-Start", "frames 1", "click Prop-Gold", "click Button-ModeTime", "scene playGame", "frames 1");
		// Clicking Prop-Gold with 15000 gold leaves none.
		Assert.Equal(0f, saveData.getInstance().getGolds());
		Play.Go();
		Play.Do("pass Cpoint_1", "pass Cpoint_2", "pass Cpoint_3", "pass Cpoint_1", "frames 30");
		Assert.Equal("2400", Text("Label-Award"));
		// The 2400 award is paid onto the empty balance.
		Assert.Equal(2400f, saveData.getInstance().getGolds());
	}
}
