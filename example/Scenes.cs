/*
 * Builds each scene's objects in code, standing in for the scenes a Unity build would load. Start
 * passes Build and the four level names to Host.RegisterLevels, makes nine sound prefabs, then
 * loads Cover. Each Build call first adds what every scene shares: a game manager, an audio
 * control told which scene it is in, and a UI root holding one NGUI_ButtonClick. It then branches
 * on the scene name, and MainMenu and PlayGame wire their buttons to that root's click component.
 * The small helpers at the end create each kind of object with the defaults their callers rely on,
 * and the object names and tags are what Commands and the scripts use to find things.
 */
using System;
using UnityEngine;

/// <summary>
/// The host's part of the game: the build list and each scene's objects, with the components,
/// inspector values and button wiring that the scripts need, as the Unity scenes would hold them.
/// Missing art is a blank placeholder.
/// </summary>
public static class Scenes {
	/// <summary>
	/// The names Application.LoadLevel and the scene command accept; Build's switch has a case for
	/// each of them.
	/// </summary>
	public static readonly string[] Levels = { "Cover", "load", "mainMenu", "playGame" };

	/// <summary>Registers the build list and the sound prefabs, then loads Cover.</summary>
	public static void Start () {
		// Registration comes before the first LoadLevel at the end of Start, so Cover is already
		// known when it is asked for.
		Host.RegisterLevels(Build, Levels);
		Host.Build(() => {
			// Every prefab here gets the "musiceffect" tag and an AudioSource, which is what
			// Commands.Show lists and reads the volume from.
			foreach (string sound in new[] { "bmg_meun", "Engine_march", "tire_brake_concrete", "speed_Danqi", "crash_impact", "countdown_3", "countdown_2", "countdown_1", "countdown_go" }) {
				GameObject prefab = Obj(sound, null, "musiceffect");
				prefab.AddComponent<AudioSource>();
				Host.RegisterPrefab(prefab);
			}
		});
		Application.LoadLevel("Cover");
	}

	/// <summary>
	/// Runs once for every loaded scene. The shared objects come before the switch so the scene
	/// parts can bind to sound and click. A name not in the switch gets only these shared objects.
	/// </summary>
	static void Build (string scene) {
		Obj("GameManager", null, "mangercontrol").AddComponent<gameMode>();
		audiocontrol sound = Obj("AudioControl").AddComponent<audiocontrol>();
		// the UI's colliders stand well away from the track, as an NGUI root does
		Transform root = Obj("UI Root").transform;
		root.position = new Vector3(0, -1000, 0);
		NGUI_ButtonClick click = root.gameObject.AddComponent<NGUI_ButtonClick>();
		// Each case sets _currentsence first, so the audio control knows its scene before that
		// scene's own objects exist.
		switch (scene) {
		case "Cover":
			sound._currentsence = audiocontrol.CurrentSence.Cover;
			Button("Button-Start", root, click.CoverStartTOMain);
			break;
		case "load":
			sound._currentsence = audiocontrol.CurrentSence.load;
			GameObject tools = Obj("Tools");
			tools.AddComponent<GUIOK>();
			// The load scene has no buttons; it only carries tool components with these inspector
			// flags ticked.
			tools.AddComponent<MemoryAndRam>().isdes = true;
			tools.AddComponent<testram>().IsQualityLevel = true;
			tools.AddComponent<DebugSteer>();
			break;
		case "mainMenu":
			sound._currentsence = audiocontrol.CurrentSence.mainUI;
			MainMenu(root, click);
			break;
		case "playGame":
			sound._currentsence = audiocontrol.CurrentSence.gameplaying;
			PlayGame(root, click);
			break;
		}
	}

	static void MainMenu (Transform root, NGUI_ButtonClick click) {
		Button("Button-Cover", root, click.MainBackToCover);
		Button("Button-Rate", root, click.RateShow);
		// hall and car stand
		NGUI_DATA_Hall hall = root.gameObject.AddComponent<NGUI_DATA_Hall>();
		// The hall's name and gold labels start empty until NGUI_DATA_Hall fills them.
		hall.playerName = Label("Label-Name", root);
		hall.playerMoney = Label("Label-Gold", root);
		GameObject stand = Obj("CarSet", root);
		Tween<TweenRotation>(stand);
		NGUI_CarSet_DATA carSet = stand.AddComponent<NGUI_CarSet_DATA>();
		// The array length and the loop count are both six, so each slot m_CarSet[i] holds
		// Car-(i+1). For example, slot 0 holds Car-1.
		carSet.m_CarSet = new Transform[6];
		for (int i = 0; i < 6; i++) {
			carSet.m_CarSet[i] = Obj("Car-" + (i + 1), stand.transform).transform;
			Tween<TweenRotation>(carSet.m_CarSet[i].gameObject);
		}
		hall.carInCenter = stand.transform;
		// Next and last call straight into the car stand. Car-Touch runs its callbacks in the
		// order given: first isTouchCarModel, then carInCenter.
		Button("Button-NextCar", root, carSet.nextCar);
		Button("Button-LastCar", root, carSet.lastCar);
		Button("Car-Touch", root, click.isTouchCarModel, carSet.carInCenter);

		// settings
		GameObject setting = Obj("Panel-Setting", root);
		NGUI_Opration op = setting.AddComponent<NGUI_Opration>();
		Button("Button-Setting", root, click.BannerShowIn_DownCenter);
		// Both control toggles share group 2, so NGUI keeps only one of them on at a time.
		op.m_controlButton = new[] { Toggle("Toggle-Gravity", setting.transform, 2, op.setControlToGravity), Toggle("Toggle-Button", setting.transform, 2, op.setControlToButton) };
		op.m_sensitivity = Slider("Slider-Sensitivity", setting.transform, op.SetSensitivity);
		op.m_voice = Slider("Slider-Voice", setting.transform, op.SetVoice);
		// Each pair is ordered add then subtract, matching the button arrays NGUI_Opration is
		// handed.
		op.m_sensitivityButton = new[] { Button("Button-SensitivityAdd", setting.transform, op.AddSensitivityByButton), Button("Button-SensitivitySub", setting.transform, op.SubSensitivityByButton) };
		op.m_voiceButton = new[] { Button("Button-VoiceAdd", setting.transform, op.AddVoiceByButton), Button("Button-VoiceSub", setting.transform, op.SubVoiceByButton) };

		// car factory: CarProperties shows while Toggle-Factory is on
		GameObject factoryPanel = Obj("Panel-Factory", root);
		Tween<TweenAlpha>(factoryPanel);
		NGUI_DATA_CarFactory factory = factoryPanel.AddComponent<NGUI_DATA_CarFactory>();
		Transform props = Obj("CarProperties", factoryPanel.transform).transform;
		factory.m_CarName = Label("Label-CarName", props);
		factory.m_carLevel = Sprite("Sprite-CarLevel", props);
		string[] stats = { "Speed", "Accelerate", "Handling", "N2O" };
		// The three arrays run in parallel with stats. Index i names one stat in each, so index 3
		// gives Bar-N2O, Bar-UpN2O and Label-N2O.
		factory.m_properties = new UIProgressBar[4];
		factory.m_upProperties = new UIProgressBar[4];
		factory.m_propertiesValue = new UILabel[4];
		for (int i = 0; i < 4; i++) {
			factory.m_properties[i] = Obj("Bar-" + stats[i], props).AddComponent<UIProgressBar>();
			factory.m_upProperties[i] = Obj("Bar-Up" + stats[i], props).AddComponent<UIProgressBar>();
			factory.m_propertiesValue[i] = Label("Label-" + stats[i], props);
		}
		factory.m_buyCarMoney = Label("Label-BuyMoney", props);
		// The name "Button-Take In" contains a space. Commands.Run passes the rest of the line as
		// the argument, so "click Button-Take In" still finds it.
		factory.m_buyAndTakeIn = new[] { Button("Button-BuyCar", props, factory.BuyCar), Button("Button-Take In", props, click.Start_Racing) };
		foreach (UIButton b in factory.m_buyAndTakeIn) Tween<TweenPosition>(b.gameObject);
		// The messages are stored as GameObjects, since the factory shows and hides them rather
		// than changing their text.
		factory.m_notEnoughMoney = Label("Label-NotEnoughMoney", factoryPanel.transform, "NOT ENOUGH MONEY").gameObject;
		factory.m_buySuccess = Label("Label-BuySuccess", factoryPanel.transform, "SUCCESS").gameObject;
		Tween<TweenAlpha>(factory.m_notEnoughMoney);
		Tween<TweenAlpha>(factory.m_buySuccess);
		GameObject conversion = Obj("ConversionSet", factoryPanel.transform);
		// The set is moved down first and the tween's from is copied afterwards, so the slide
		// starts at y -300.
		conversion.transform.localPosition = new Vector3(0, -300, 0);
		Tween<TweenPosition>(conversion).from = conversion.transform.localPosition;
		factory.m_conversionSet = new UIToggle[5];
		for (int i = 0; i < 5; i++) {
			// All five level toggles share group 3, so only one level is chosen at a time. Every
			// one has its own Label-MoneyLV and Sprite-Lock children under the same names.
			factory.m_conversionSet[i] = Toggle("Toggle-LV" + (i + 1), conversion.transform, 3, factory.carLevelUp);
			Label("Label-MoneyLV", factory.m_conversionSet[i].transform, "0");
			Obj("Sprite-Lock", factory.m_conversionSet[i].transform);
		}
		GameObject propSet = Obj("PropSet", factoryPanel.transform);
		Tween<TweenPosition>(propSet);
		// Group 0 leaves these three prop toggles ungrouped, so each turns on and off by itself.
		factory.m_propSet = new[] { Toggle("Prop-Max", propSet.transform, 0, factory.PropMaxCheck), Toggle("Prop-Gold", propSet.transform, 0, factory.PropGoldCheck), Toggle("Prop-Double", propSet.transform, 0, factory.PropDoubleCheck) };
		GameObject conversionBar = Obj("Sprite-WhiteBarForConversion", factoryPanel.transform);
		// The bar starts with zero height, and its scale tween opens it from that.
		conversionBar.transform.localScale = new Vector3(1, 0, 1);
		Tween<TweenScale>(conversionBar).from = conversionBar.transform.localScale;
		Tween<TweenAlpha>(Label("Label-TouchTheCar", factoryPanel.transform, "TOUCH THE CAR").gameObject).from = 0;

		// the big map
		GameObject mapPanel = Obj("Panel-Map", root);
		Tween<TweenAlpha>(mapPanel);
		NGUI_DATA_BigMap map = mapPanel.AddComponent<NGUI_DATA_BigMap>();
		map.playerMoney = Label("Label-MapGold", mapPanel.transform);
		Obj("Sprite-Marker", mapPanel.transform).AddComponent<MapClamp>().transform.localPosition = new Vector3(400, 600, 0);
		// SmallLevel sits off to the left at x -1000. smallOut's to and smallIn's from are both
		// set to that spot, so one slides the panel out to it and the other slides it in from it.
		GameObject small = Obj("SmallLevel", mapPanel.transform);
		small.transform.localPosition = new Vector3(-1000, 0, 0);
		TweenPosition smallOut = Tween<TweenPosition>(small);
		smallOut.to = small.transform.localPosition;
		TweenPosition smallIn = Tween<TweenPosition>(small);
		smallIn.from = small.transform.localPosition;
		GameObject whiteBar = Bar("Sprite-WhiteBar", mapPanel.transform);
		GameObject mission = Fader("MissionInfo", mapPanel.transform);
		// The mission panel is a Fader, which has exactly one TweenAlpha. Its info is refreshed
		// each time that fade ends.
		EventDelegate.Add(mission.GetComponent<TweenAlpha>().onFinished, map.ReFreashMissionInfo);
		map.whiteTitle = Label("Label-WhiteTitle", mission.transform);
		map.levelInfo = new[] { Label("Label-Cars", mission.transform), Label("Label-Laps", mission.transform) };
		map.levelNumInMissionInfo = Label("Label-LevelNum", mission.transform);
		map.modePic = Sprite("Sprite-Scene", mission.transform);
		map.modeTitle = Label("Label-ModeTitle", mission.transform);
		map.modeExplain = Label("Label-ModeExplain", mission.transform);
		// The Go button runs its callbacks in this order: enter the factory, set the not-factory
		// flag, then refresh the car properties.
		Button("Button-Go", mission.transform, click.In_Factory, factory.setNotFactoryIn, factory.reFreshCarProperties);
		UIAtlas atlas = Obj("Atlas-Map").AddComponent<UIAtlas>(), bright = Obj("Atlas-MapBright").AddComponent<UIAtlas>();
		string[] mapNames = { "CITY", "DESERT", "SNOW", "HARBOUR", "CANYON", "NIGHT" };
		map.m_BigLevel = new UIButton[6];
		for (int i = 0; i < 6; i++) {
			// The big level buttons are named "1" to "6", so a click command uses the digit. Every
			// one then replays the same smallIn tween from its start, so the small levels slide in
			// again even if they are already showing.
			UIButton b = Button((i + 1).ToString(), mapPanel.transform, click.Map_Level_Button_Click, () => { smallIn.ResetToBeginning(); smallIn.PlayForward(); });
			b.gameObject.AddComponent<UISprite>().atlas = atlas;
			NGUI_PropertiesButton pb = b.gameObject.AddComponent<NGUI_PropertiesButton>();
			pb._btn = b;
			pb.m_BrightAtlas = bright;
			// Each button's hierarchy is Animation/mapLevelButtonAni/Background. The background
			// holds a hidden Tip-New and a label with the map name, so button "3" shows SNOW.
			Transform ani = Obj("mapLevelButtonAni", Obj("Animation", b.transform).transform).transform;
			ani.gameObject.AddComponent<Animation>();
			Transform background = Obj("Background", ani).transform;
			Obj("Tip-New", background).SetActive(false);
			Label("Label-1", background, mapNames[i]);
			GameObject red = Obj("RedCircleAni", b.transform);
			red.AddComponent<Animation>();
			Obj("Sprite5", red.transform).SetActive(false);
			map.m_BigLevel[i] = b;
		}
		map.m_SmallLevel = new UIButton[4];
		for (int i = 0; i < 4; i++) {
			// Picking a small level slides the panel back out. The button's two UIPlayTween
			// components also open the white bar and fade in the mission info.
			UIButton b = Button("Level-" + (i + 1), small.transform, () => { smallOut.ResetToBeginning(); smallOut.PlayForward(); });
			Tween<TweenScale>(b.gameObject);
			Sprite("Sprite-LevelABC", b.transform);
			PlayTween(b.gameObject, whiteBar);
			PlayTween(b.gameObject, mission);
			b.gameObject.AddComponent<NGUI_PropertiesButton>()._btn = b;
			map.m_SmallLevel[i] = b;
		}
		// honour missions: the four mode buttons read levels 1 to 4
		GameObject honorBar = Bar("Sprite-WhiteBarForHonorMission", mapPanel.transform);
		GameObject honor = Fader("HonorMisson", mapPanel.transform);
		// PlayTween returns the object it was given, so the nested call puts two UIPlayTween
		// components on Button-Honor, one for the bar and one for the panel.
		PlayTween(PlayTween(Button("Button-Honor", mapPanel.transform).gameObject, honorBar), honor);
		Button("Button-ModeSpeed", honor.transform, click.Model_Speed);
		Button("Button-ModeTime", honor.transform, click.Model_Time);
		Button("Button-ModeWeedOut", honor.transform, click.Model_WeedOut);
		Button("Button-ModeShift", honor.transform, click.Model_Shift);

		// the panel toggles and the back arrow
		GameObject toggles = Obj("Toggles", root);
		Tween<TweenPosition>(toggles);
		Tween<TweenPosition>(toggles);
		// Map and factory share group 1, so turning one on turns the other off.
		UIToggle toMap = Toggle("Toggle-Map", toggles.transform, 1, click.BannerShowIn_DownRight, map.ReFreshMapInfo, map.ReFreashPlayrInfo);
		UIToggle toFactory = Toggle("Toggle-Factory", toggles.transform, 1, factory.setFactoryIn, factory.reFreshCarProperties, map.RecoverBigLevelAni, click.HideBanner);
		EventDelegate.Add(toFactory.onChange, () => props.gameObject.SetActive(toFactory.value));
		toMap.value = true;
		props.gameObject.SetActive(false);
		GameObject hallFade = Fader("Panel-Hall", root);
		// The back arrow both restores the map buttons and, through its play tween, fades
		// Panel-Hall in.
		UIButton arrow = Button("Sprite-Arrows", root, map.RecoverButton);
		arrow.gameObject.AddComponent<NGUI_PropertiesButton>()._btn = arrow;
		PlayTween(arrow.gameObject, hallFade);
	}

	static void PlayGame (Transform root, NGUI_ButtonClick click) {
		// the track: the road, its barriers, checkpoints and pickups
		Box(Obj("Road", null, "road"), new Vector3(60, -0.5f, 70), new Vector3(400, 1, 600), false).layer = LayerMask.NameToLayer("road");
		// The walls stand at x -10 and x 10, and each runs 200 long around z 50, from z -50 to z
		// 150.
		Box(Obj("Wall-Left", null, "leftSide"), new Vector3(-10, 1, 50), new Vector3(1, 4, 200), false).layer = LayerMask.NameToLayer("colliderside");
		Box(Obj("Wall-Right", null, "rightSide"), new Vector3(10, 1, 50), new Vector3(1, 4, 200), false).layer = LayerMask.NameToLayer("colliderside");
		// the path's loop closes far from the grid: the AI cars look for their next cube from there
		Vector3[] points = { new Vector3(0, 0, 120), new Vector3(60, 0, 200), new Vector3(120, 0, 120), new Vector3(120, 0, 20), new Vector3(120, 0, -140), new Vector3(0, 0, 20) };
		// The index (i*2+5)%6 picks points 5, 1 and 3 for i = 0, 1, 2. So Cpoint_1 is at (0,0,20),
		// Cpoint_2 at (60,0,200) and Cpoint_3 at (120,0,20), each lifted 5 up, and count.a holds
		// 1, 2 or 3.
		for (int i = 0; i < 3; i++)
			Box(Obj("Cpoint_" + (i + 1), null, "jiedian"), points[(i * 2 + 5) % 6] + Vector3.up * 5, new Vector3(30, 10, 6), true).AddComponent<count>().a = i + 1;
		// The pickups and the speed pad are triggers, so a car passes through them, and their tags
		// tell them apart.
		Box(Obj("Energy-Yellow", null, "energy_Yellow"), new Vector3(0, 1, 30), Vector3.one, true);
		Box(Obj("Energy-Blue", null, "energy_Blue"), new Vector3(60, 1, 190), Vector3.one, true);
		Box(Obj("SpeedPad", null, "jiasudai"), new Vector3(0, 0, 60), new Vector3(6, 1, 4), true);
		Box(Obj("Gold", null, "gold"), new Vector3(0, 1, 80), Vector3.one, true);
		Path_SP path = Obj("Waypoints").AddComponent<Path_SP>();
		// The prefix here matches the children's names. controlPoint equals the six points, one
		// child Waypoint_1 to Waypoint_6 for each.
		path.name = "Waypoint_";
		path.controlPoint = points.Length;
		path.parent = path.transform;
		for (int i = 0; i < points.Length; i++) {
			GameObject point = Obj("Waypoint_" + (i + 1), path.transform);
			point.transform.position = points[i];
			point.AddComponent<MeshRenderer>();
			point.AddComponent<DrawLineToNext>();
		}
		// ticked in the inspector: the gizmo pass hands it on along the nodes
		path.transform.FindChild("Waypoint_1").GetComponent<DrawLineToNext>().show = true;
		GameObject sign = Obj("LapSign", null, "tishi");
		sign.AddComponent<MeshRenderer>().materials = new[] { new Material { name = "lap1" }, new Material { name = "lap2" }, new Material { name = "lap3" } };
		sign.AddComponent<lapCircle>();
		// The name must stay "Main Camera", since Commands.Show finds it by that name to read the
		// field of view that SmoothFollow copies in each LateUpdate.
		GameObject cam = Obj("Main Camera");
		cam.AddComponent<Camera>();
		cam.AddComponent<SmoothFollow>();
		// Holds the shared ring of skid marks, 1024 by default, that later marks overwrite oldest
		// first.
		Obj("Skidmarks").AddComponent<Skidmarks>();

		// the player's car on the front of the grid, five AI cars behind it
		GameObject player = Car("Player", "Player", "player", new Vector3(0, 0, 15));
		// Car adds the wheels in the order front left, front right, rear left, rear right, and the
		// sparks and flames have no WheelCollider. So indices 0 and 1 are the front pair and 2 and
		// 3 the rear pair.
		WheelCollider[] wheels = player.GetComponentsInChildren<WheelCollider>();
		PowerEngine engine = player.AddComponent<PowerEngine>();
		engine.Wheel_Front = new[] { wheels[0], wheels[1] };
		engine.Wheel_Near = new[] { wheels[2], wheels[3] };
		// Wheels holds each wheel's Mesh child, in the same order as the colliders.
		engine.Wheels = Array.ConvertAll(wheels, w => w.transform.FindChild("Mesh").gameObject);
		engine._mass = player.transform.FindChild("mass");
		engine.ac = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
		engine.GearRatio = new float[] { 600 };
		engine._accelerateScale = 10;
		engine._perfect_RuningTime = 5;
		engine.raydistance = 3;
		engine.rightdir = 2;
		engine.forwarddir = 3;
		// Every wheel gets its own skid setup, linked to that wheel's collider and its Mesh.
		foreach (WheelCollider w in wheels) {
			skidmarksetup skid = w.gameObject.AddComponent<skidmarksetup>();
			skid.wc = w;
			skid.objwheel = w.transform.FindChild("Mesh");
			skid.snapConstant = 0.03f;
		}
		energyControl energy = player.AddComponent<energyControl>();
		energy.perfect_Drive_Value = 10;
		energy.yellowMaterial = new Material { name = "yellow" };
		energy.blueMaterial = new Material { name = "blue" };
		// selfAttribute was already added by Car, so GetComponent finds it here. The player starts
		// ranked 1.
		player.GetComponent<selfAttribute>().goldClip = new AudioClip { name = "gold", length = 1 };
		player.GetComponent<selfAttribute>().mingCi = 1;
		player.AddComponent<changeSpeed>();
		for (int k = 1; k <= 5; k++) {
			// With k from 1 to 5, x alternates -4, 4, -4, 4, -4 and z = 15-2k gives 13, 11, 9, 7,
			// 5. The AI's mingci of k+1 (2 to 6) matches that order behind the player.
			GameObject car = Car("AI_" + k, "AI", "npc", new Vector3(k % 2 == 0 ? 4 : -4, 0, 15 - 2 * k));
			WheelCollider[] w = car.GetComponentsInChildren<WheelCollider>();
			AI_power ai = car.AddComponent<AI_power>();
			ai.mingci = k + 1;
			ai.carPath = 1;
			ai.mass = car.transform.FindChild("mass");
			// The wheels are in the same order as the player's: w[0] and w[1] are the front pair,
			// and frontwheel1 is the one Commands.Show reads torque and brake from.
			ai.frontwheel1 = w[0]; ai.frontwheel2 = w[1]; ai.frontwheel3 = w[2]; ai.frontwheel4 = w[3];
			ai.wheelFL = w[0].transform.FindChild("Mesh"); ai.wheelFR = w[1].transform.FindChild("Mesh");
			ai.wheelRL = w[2].transform.FindChild("Mesh"); ai.wheelRR = w[3].transform.FindChild("Mesh");
			ai.speedAC = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
			ai.driftValue = 0.5f;
			foreach (WheelCollider wc in w) {
				AIskidmarksetup skid = wc.gameObject.AddComponent<AIskidmarksetup>();
				skid.wc = wc;
				skid.objwheel = wc.transform.FindChild("Mesh");
			}
			AIenergyControl aiEnergy = car.AddComponent<AIenergyControl>();
			// The AI cars reuse the player's two Material instances, not copies of them.
			aiEnergy.yellowMaterial = energy.yellowMaterial;
			aiEnergy.blueMaterial = energy.blueMaterial;
			car.AddComponent<AIWaypointEditor>();
		}

		// the countdown, with a root of its own
		GameObject mask = Obj("CameraMask", root, "cameramask");
		mask.AddComponent<UISprite>().spriteName = "mask";
		mask.AddComponent<BoxCollider>();
		Tween<TweenAlpha>(mask);
		GameObject countdown = Obj("Countdown");
		// index holds the four countdown labels in the order they are shown: 3, 2, 1, then Go.
		countdown.AddComponent<daojishi>().index = Array.ConvertAll(new[] { "3", "2", "1", "Go" }, n => Label("Label-" + n, countdown.transform, n).gameObject);

		// the HUD
		NGUI_DATA_OutCar hud = root.gameObject.AddComponent<NGUI_DATA_OutCar>();
		hud.m_Speed = Label("Label-Speed", root);
		hud.m_Rank = new[] { Label("Label-Cars", root), Label("Label-Rank", root) };
		// Label-Laps starts at "3", the lap total, and the second label holds the current lap.
		hud.m_Round = new[] { Label("Label-Laps", root, "3"), Label("Label-Lap", root) };
		hud.m_Time = Array.ConvertAll(new[] { "1Min", "1Sec", "2Min", "2Sec", "3Min", "3Sec" }, n => Label("Label-Time" + n, root));
		hud.m_N2OBar = new[] { Obj("Bar-N2O", root).AddComponent<UITexture>(), Obj("Bar-N2OFull", root).AddComponent<UITexture>() };
		Label("Label-DoubleN2O", root, "DOUBLE N2O");
		string[] targets = { "Speed", "Time", "DieOut", "Drift", "Guard" };
		// TargetByMode follows targets, so index 3 is the Drift target and carries
		// Label-NeedMeters. All five start hidden, so Find cannot reach NeedMeters until Drift is
		// shown.
		hud.TargetByMode = Array.ConvertAll(targets, n => Label("Label-Target" + n, root).gameObject);
		Label("Label-NeedMeters", hud.TargetByMode[3].transform);
		foreach (GameObject t in hud.TargetByMode) t.SetActive(false);
		hud.IsControlButton = Obj("Control-Button", root);
		// Left and right have no click callbacks. They work only through NGUI_ButtonPress, which
		// the press and release commands reach with OnPressed and OnReleased.
		Press(Button("Button-Left", hud.IsControlButton.transform));
		Press(Button("Button-Right", hud.IsControlButton.transform));
		Press(Button("Button-Shift", hud.IsControlButton.transform, click.Shift_Clicked));
		Button("Button-N2O", hud.IsControlButton.transform, click.N2O_Clicked);
		hud.IsControlGravity = Obj("Control-Gravity", root);
		// The order here is N2O left, N2O right, shift left, shift right, the same as
		// ControlSpriteSet below.
		hud.ControlButtonSet = new[] {
			Button("Button-N2O-Left", hud.IsControlGravity.transform, click.N2O_Clicked),
			Button("Button-N2O-Right", hud.IsControlGravity.transform, click.N2O_Clicked),
			Press(Button("Button-Shift-Left", hud.IsControlGravity.transform, click.NogravityShift)),
			Press(Button("Button-Shift-Right", hud.IsControlGravity.transform, click.NogravityShift)) };
		Transform controlSet = Obj("Panel-ControlSet", root).transform;
		hud.ControlSpriteSet = Array.ConvertAll(new[] { "N2O-Left", "N2O-Right", "Shift-Left", "Shift-Right" }, n => Sprite("Sprite-" + n, controlSet));
		Button("Button-SavePosition", controlSet, hud.SetControlButtonPostion);
		Button("Button-ResetPosition", controlSet, hud.RestControlButtonPostion);
		Button("Button-Pause", root, click.Pause_Clicked, click.BannerShowIn_Upcenter);
		Button("Button-Continue", root, click.Continue_Clicked, click.HideBanner);
		// Both control toggles share group 4, so only one control scheme is on at a time.
		Toggle("Toggle-ControlButton", root, 4, click.ControlToButton);
		Toggle("Toggle-ControlGravity", root, 4, click.ControlToGravity);
		Button("Button-ShiftOrBrake", root, click.ShiftOrBrake);

		// game over and the settlement panel, filled as the top bar's tween ends
		Transform settlePanel = Obj("Panel-Settle", root).transform;
		NGUI_DATA_Settle settle = settlePanel.gameObject.AddComponent<NGUI_DATA_Settle>();
		settle.runTime = new[] { Label("Label-Minute", settlePanel), Label("Label-Second", settlePanel) };
		settle.shiftMeters = Label("Label-Meters", settlePanel);
		settle.awardMoney = Label("Label-Award", settlePanel);
		settle.Ranking_Num = Label("Label-Ranking", settlePanel);
		settle.Victory = Label("Victory", settlePanel, "VICTORY").gameObject;
		settle.Failed = Label("Failed", settlePanel, "FAILED").gameObject;
		// Both results start hidden until the settlement decides which one to show.
		settle.Victory.SetActive(false);
		settle.Failed.SetActive(false);
		Button("Button-Menu", settlePanel, click.backTo_MainMenu);
		hud.Sprite_Top = Obj("Sprite-Top", root);
		// Sprite_Top has only one TweenPosition, so both lines add to the same onFinished. The
		// settle info is refreshed before the interstitial is shown.
		EventDelegate.Add(Tween<TweenPosition>(hud.Sprite_Top).onFinished, settle.reFreashSettleInfo);
		EventDelegate.Add(hud.Sprite_Top.GetComponent<TweenPosition>().onFinished, click.InterstitialShow);
		Tween<TweenScale>(hud.Sprite_Top);
		hud.Sprite_Bottom = Obj("Sprite-Bottom", root);
		EventDelegate.Add(Tween<TweenPosition>(hud.Sprite_Bottom).onFinished, click.BannerShowIn_DownLeft);
	}

	// a car: body box, centre of mass, four wheels (front left, front right, rear left, rear right) with their meshes, two sparks
	static GameObject Car (string name, string tag, string layer, Vector3 position) {
		// The 2 by 1.5 by 4 body box has its centre raised 0.75, so the collider spans from the
		// car's origin up to 1.5.
		GameObject car = Box(Obj(name, null, tag), position, new Vector3(2, 1.5f, 4), false);
		car.layer = LayerMask.NameToLayer(layer);
		car.GetComponent<BoxCollider>().center = new Vector3(0, 0.75f, 0);
		car.AddComponent<Rigidbody>().mass = 1500;
		Obj("mass", car.transform).transform.localPosition = new Vector3(0, 0.3f, 0);
		// The wheels sit 0.9 to each side and 1.3 fore and aft. Their centre height of 0.34 equals
		// their radius, so each wheel's bottom touches y 0 of the car.
		foreach (Vector3 at in new[] { new Vector3(-0.9f, 0.34f, 1.3f), new Vector3(0.9f, 0.34f, 1.3f), new Vector3(-0.9f, 0.34f, -1.3f), new Vector3(0.9f, 0.34f, -1.3f) }) {
			GameObject wheel = Obj("Wheel", car.transform);
			wheel.transform.localPosition = at;
			// Commands.Rpm takes speed from this radius. For example, 600 rpm gives
			// 2π·0.34·600·60/1000/3.6 ≈ 21.4 m/s.
			wheel.AddComponent<WheelCollider>().radius = 0.34f;
			Obj("Mesh", wheel.transform);
		}
		for (int i = 0; i < 2; i++) {
			GameObject flame = Obj("N2O-Flame", car.transform);
			flame.AddComponent<ParticleSystem>();
			flame.AddComponent<Renderer>();
		}
		selfAttribute self = car.AddComponent<selfAttribute>();
		self.huohua.Add(Obj("Spark-Left", car.transform));
		self.huohua.Add(Obj("Spark-Right", car.transform));
		// Both sparks start inactive.
		foreach (GameObject spark in self.huohua) spark.SetActive(false);
		return car;
	}

	static GameObject Obj (string name, Transform parent = null, string tag = null) {
		GameObject go = new GameObject(name);
		// Parenting and tagging are optional. Without a parent the object is a scene root.
		if (parent != null) go.transform.parent = parent;
		if (tag != null) go.tag = tag;
		return go;
	}

	static GameObject Box (GameObject go, Vector3 position, Vector3 size, bool trigger) {
		// The position is world space, and it is set before the collider is sized.
		go.transform.position = position;
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = size;
		box.isTrigger = trigger;
		return go;
	}

	static UILabel Label (string name, Transform parent, string text = "") {
		UILabel label = Obj(name, parent).AddComponent<UILabel>();
		label.text = text;
		return label;
	}

	static UISprite Sprite (string name, Transform parent) { return Obj(name, parent).AddComponent<UISprite>(); }

	static UIButton Button (string name, Transform parent, params EventDelegate.Callback[] onClick) {
		GameObject go = Obj(name, parent);
		// The box collider is what lets a tap reach the button, and Commands.Click refuses the tap
		// while it or the button is disabled. Callbacks run in the order passed.
		go.AddComponent<BoxCollider>();
		UIButton button = go.AddComponent<UIButton>();
		foreach (EventDelegate.Callback call in onClick) EventDelegate.Add(button.onClick, call);
		return button;
	}

	// the toggle flips first, then its button's onClick runs
	static UIToggle Toggle (string name, Transform parent, int group, params EventDelegate.Callback[] onClick) {
		GameObject go = Obj(name, parent);
		go.AddComponent<BoxCollider>();
		UIToggle toggle = go.AddComponent<UIToggle>();
		// Toggles sharing a nonzero group switch each other off, while 0 leaves a toggle on its
		// own.
		toggle.group = group;
		UIButton button = go.AddComponent<UIButton>();
		foreach (EventDelegate.Callback call in onClick) EventDelegate.Add(button.onClick, call);
		return toggle;
	}

	static UISlider Slider (string name, Transform parent, EventDelegate.Callback onChange) {
		UISlider slider = Obj(name, parent).AddComponent<UISlider>();
		EventDelegate.Add(slider.onChange, onChange);
		return slider;
	}

	static UIButton Press (UIButton button) {
		button.gameObject.AddComponent<NGUI_ButtonPress>();
		return button;
	}

	/// <summary>
	/// Every tween lasts 0.5 seconds and starts disabled, so nothing plays when the scene loads. It
	/// runs only once a callback or UIPlayTween plays it.
	/// </summary>
	static T Tween<T> (GameObject go) where T : UITweener, new() {
		T tween = go.AddComponent<T>();
		tween.duration = 0.5f;
		tween.enabled = false;
		return tween;
	}

	// a bar that a scale tween opens from zero width
	static GameObject Bar (string name, Transform parent) {
		GameObject bar = Obj(name, parent);
		// A zero x scale keeps the bar shut until its tween plays.
		bar.transform.localScale = new Vector3(0, 1, 1);
		Tween<TweenScale>(bar).from = bar.transform.localScale;
		return bar;
	}

	// a panel that an alpha tween fades in
	static GameObject Fader (string name, Transform parent) {
		GameObject panel = Obj(name, parent);
		// The widget's alpha starts at 0, so the panel is invisible until its fade plays.
		panel.AddComponent<UIWidget>().alpha = 0;
		Tween<TweenAlpha>(panel).from = 0;
		return panel;
	}

	static GameObject PlayTween (GameObject on, GameObject target) {
		// Returning the source object lets calls chain, so one object can play tweens on several
		// targets.
		on.AddComponent<UIPlayTween>().tweenTarget = target;
		return on;
	}
}
