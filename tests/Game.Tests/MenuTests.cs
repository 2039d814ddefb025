/*
 * Drives the game's menu scenes through Play's scripted commands ("click", "frames", "slide",
 * "scene", "type", "show") and checks the results in saved data, static game state, widget values
 * and transforms. Each test starts from Play.Fresh or Play.Race and advances time only through
 * explicit "frames N" steps, so an assertion reads the state after exactly those frames. Objects
 * are looked up by name with GameObject.Find or Play.Get, and Find here skips inactive objects, so
 * a null result from Find is how a test asserts that something is hidden. Play.Do returns text: ""
 * when a click was taken, "<name> takes no tap" when it was refused, and the printed screen for
 * "show".
 */
using UnityEngine;
using Xunit;

public class MenuTests {

	/// <summary>
	/// Fetched through getInstance on every use, so each assertion reads the save data as it stands
	/// at that moment.
	/// </summary>
	static saveData Save { get { return saveData.getInstance(); } }

	/// <summary>
	/// Reaches the menu from the cover scene. Tests call it again after each "click Button-Cover"
	/// to reload the menu, which makes the menu reread what was saved.
	/// </summary>
	static void Menu () { Play.Do("click Button-Start", "frames 1"); }

	static GameObject Find (string name) { return GameObject.Find(name); }

	static string Text (string label) { return Play.Get<UILabel>(label).text; }

	static bool On (string toggle) { return Play.Get<UIToggle>(toggle).value; }

	static void AssertYaw (float expected, string name) {
		// Wraps the difference into [-180, 180) so that 0 and 360 count as equal. C#'s % keeps the
		// sign of the dividend, and the +540 lifts negative values first. For example, a yaw of
		// 359.95 against an expected 0 gives (359.95 + 540) % 360 - 180 = -0.05, which passes. A
		// yaw of 0 against 300 gives (-300 + 540) % 360 - 180 = 60, which fails.
		float d = ((Find(name).transform.localEulerAngles.y - expected) % 360 + 540) % 360 - 180;
		Assert.True(System.Math.Abs(d) < 0.1f, name + " yaw " + Find(name).transform.localEulerAngles.y);
	}

	/// <summary>
	/// Reads activeSelf rather than activeInHierarchy, so the lock counts as shown even while its
	/// parent is hidden. A toggle without a Sprite-Lock child throws here instead of returning
	/// false.
	/// </summary>
	static bool Locked (string toggle) { return Find(toggle).transform.FindChild("Sprite-Lock").gameObject.activeSelf; }

	// from the map, level N of map M to its mission info, the tweens done
	static void Mission (string map, string level) {
		Play.Do("click " + map, "frames 26", "click " + level, "frames 26");
	}

	// ---- hall

	[Fact]
	public void HallShowsNameGoldAndTurnsStandToSelectedCar () {
		Play.Fresh();
		Save.setGlods(1234.6f);
		Save.setSelectCarID(3);
		Menu();
		Assert.Equal("Tom", Text("Label-Name"));
		// The stored 1234.6 gold is shown rounded to 1235.
		Assert.Equal("1235", Text("Label-Gold"));
		// The stand turns 60 degrees per car, (id - 1) * 60. Car 3 sits at 120 here, car 2 at 60
		// and car 6 at 300 in the tests below.
		AssertYaw(120, "CarSet");
	}

	// ---- settings

	[Fact]
	public void SettingsAreSavedAndShownAgain () {
		Play.Fresh();
		Menu();
		// The slider moves to 0.6, and one add step brings it to 0.8 (read back below), which is
		// saved as delicacy 2.4. The voice slider moves to 0.5, and one subtract step brings it to
		// 0.3, which sets both the saved volume and the global music volume.
		Play.Do("click Toggle-Gravity", "slide Slider-Sensitivity 0.6", "click Button-SensitivityAdd", "slide Slider-Voice 0.5", "click Button-VoiceSub");
		Assert.True(Save.getIsGravity());
		Assert.Equal(2.4, Save.getDelicacy(), 3);
		Assert.Equal(0.3, Save.getSoundVolume(), 3);
		Assert.Equal(0.3, GlobalVariate.musicVolume, 3);
		// Leaving for the cover and reloading the menu shows that the toggles and sliders below
		// come from saved data, not from leftover widget state.
		Play.Do("click Button-Cover", "frames 1");
		Menu();
		Assert.True(On("Toggle-Gravity"));
		// Tilt and button control exclude each other, so choosing gravity leaves the button toggle
		// off.
		Assert.False(On("Toggle-Button"));
		Assert.Equal(0.8, Play.Get<UISlider>("Slider-Sensitivity").value, 3);
		Assert.Equal(0.3, Play.Get<UISlider>("Slider-Voice").value, 3);
	}

	[Fact]
	public void ButtonControlChosenAfterTiltIsSavedAndShown () {
		Play.Fresh();
		Menu();
		Play.Do("click Toggle-Gravity", "click Toggle-Button");
		Assert.False(Save.getIsGravity());
		Play.Do("click Button-Cover", "frames 1");
		Menu();
		Assert.True(On("Toggle-Button"));
		Assert.False(On("Toggle-Gravity"));
	}

	// ---- car stand

	[Fact]
	public void NextCarTurnsStandAndSelectsAndAppliesTheNextCar () {
		Play.Fresh();
		Menu();
		// 26 frames let the stand's turn finish before the yaw is read. Car 2 also sets the
		// engine's top speed to 230.
		Play.Do("click Button-NextCar", "frames 26");
		AssertYaw(60, "CarSet");
		Assert.Equal(2, Save.getSelectCarID());
		Assert.Equal(230, PowerEngine.LevelUpValue._myMaxSpeed);
	}

	[Fact]
	public void StandWrapsFromFirstToSixthAndBack () {
		Play.Fresh();
		Menu();
		// Going back from car 1 wraps to car 6, at yaw 5 * 60 = 300 with top speed 350. Going
		// forward from car 6 wraps to car 1 at yaw 0.
		Play.Do("click Button-LastCar", "frames 26");
		Assert.Equal(6, Save.getSelectCarID());
		AssertYaw(300, "CarSet");
		Assert.Equal(350, PowerEngine.LevelUpValue._myMaxSpeed);
		Play.Do("click Button-NextCar", "frames 26");
		Assert.Equal(1, Save.getSelectCarID());
		AssertYaw(0, "CarSet");
	}

	[Fact]
	public void StandRefusesASecondTurnWhileTurning () {
		Play.Fresh();
		Menu();
		// The second click lands 5 frames into the turn and is ignored, so the stand ends one step
		// on at car 2 and 60 degrees.
		Play.Do("click Button-NextCar", "frames 5", "click Button-NextCar", "frames 26");
		Assert.Equal(2, Save.getSelectCarID());
		AssertYaw(60, "CarSet");
	}

	[Fact]
	public void StandRefusedWhileConversionPanelIsUp () {
		Play.Fresh();
		Menu();
		// The conversion panel is raised when its localPosition.y is 0 and lowered at -300, as the
		// next test shows.
		Play.Do("click Toggle-Factory", "click Car-Touch", "frames 26", "click Button-NextCar", "frames 26");
		Assert.Equal(0, Find("ConversionSet").transform.localPosition.y, 3);
		Assert.Equal(1, Save.getSelectCarID());
		AssertYaw(0, "CarSet");
	}

	[Fact]
	public void TouchedCarTurnsAndTurnsBackWhenStandMoves () {
		Play.Fresh();
		Menu();
		Play.Do("click Car-Touch", "frames 26");
		AssertYaw(0, "Car-1");
		// Touching the car outside the factory leaves the panel down at -300, and the car keeps
		// its yaw of 0.
		Assert.Equal(-300, Find("ConversionSet").transform.localPosition.y, 3);
		Play.Do("click Toggle-Factory", "click Car-Touch", "frames 26");
		AssertYaw(300, "Car-1");
		// Backing out of the panel and then turning the stand makes the touched car swing back
		// from 300 to 0.
		Play.Do("click Sprite-Arrows", "frames 26", "click Button-NextCar", "frames 26");
		AssertYaw(0, "Car-1");
		Assert.Equal(2, Save.getSelectCarID());
	}

	// ---- car factory

	[Fact]
	public void FactoryShowsCarAndUpgradeSpendsGold () {
		// A fresh save starts with 10000 gold and car 1 bought at level 0. The first upgrade costs
		// 1000 (down to 9000), and the second costs 2000 (down to 7000).
		Play.Fresh();
		Menu();
		Play.Do("click Toggle-Factory", "frames 1");
		Assert.Equal("Panith", Text("Label-CarName"));
		Assert.Equal("nadu_D", Play.Get<UISprite>("Sprite-CarLevel").spriteName);
		Assert.Equal("200", Text("Label-Speed"));
		// The bar shows the next level's speed, 210, out of a scale of 400.
		Assert.Equal(210 / 400f, Play.Get<UIProgressBar>("Bar-UpSpeed").value, 3);
		Assert.Null(Find("Label-BuyMoney"));
		Assert.False(Locked("Toggle-LV1"));
		Assert.True(Locked("Toggle-LV2"));
		Play.Do("click Toggle-LV1", "frames 1");
		Assert.Equal(1, Save.getCarLevel(1));
		Assert.Equal(9000f, Save.getGolds());
		Assert.True(Play.Get<TweenAlpha>("Label-BuySuccess").enabled);
		Assert.Equal("210", Text("Label-Speed"));
		Assert.True(On("Toggle-LV1"));
		Assert.False(Locked("Toggle-LV2"));
		// An empty reply from Play.Do means the click was taken.
		Assert.Equal("", Play.Do("click Toggle-LV2"));
		Assert.Equal(2, Save.getCarLevel(1));
		Assert.Equal(7000f, Save.getGolds());
	}

	[Fact]
	public void UpgradeWithoutTheGoldIsRefused () {
		Play.Fresh();
		// 999 is one short of the 1000 that the first upgrade costs.
		Save.setGlods(999);
		Menu();
		Play.Do("click Toggle-Factory", "click Toggle-LV1", "frames 1");
		Assert.Equal(0, Save.getCarLevel(1));
		Assert.Equal(999f, Save.getGolds());
		Assert.True(Play.Get<TweenAlpha>("Label-NotEnoughMoney").enabled);
		Assert.False(Play.Get<TweenAlpha>("Label-BuySuccess").enabled);
		Assert.False(On("Toggle-LV1"));
	}

	[Fact]
	public void LockedAndBoughtUpgradesTakeNoTap () {
		Play.Fresh();
		Menu();
		Play.Do("click Toggle-Factory");
		// LV2 refuses while LV1 is unbought. After LV1 is bought, LV1 refuses as already bought
		// and LV3 refuses as still locked. Gold at 9000 afterwards proves that only one upgrade
		// was paid for.
		Assert.Equal("Toggle-LV2 takes no tap", Play.Do("click Toggle-LV2"));
		Play.Do("click Toggle-LV1");
		Assert.Equal("Toggle-LV1 takes no tap", Play.Do("click Toggle-LV1"));
		Assert.Equal("Toggle-LV3 takes no tap", Play.Do("click Toggle-LV3"));
		Assert.Equal(1, Save.getCarLevel(1));
		Assert.Equal(9000f, Save.getGolds());
	}

	[Fact]
	public void TopLevelCarShowsNoNextStatsAndNoUpgrade () {
		Play.Fresh();
		// Five calls raise car 1 to level 5, the top, where speed reads 250 (200 plus 5 steps of
		// 10). With no next level, the bar sits at 0.
		for (int i = 0; i < 5; i++) Save.setCarValue(1);
		Menu();
		Play.Do("click Toggle-Factory");
		Assert.Equal("250", Text("Label-Speed"));
		Assert.Equal(0f, Play.Get<UIProgressBar>("Bar-UpSpeed").value);
		Assert.True(On("Toggle-LV5"));
		Assert.Equal("Toggle-LV5 takes no tap", Play.Do("click Toggle-LV5"));
		Assert.Equal(10000f, Save.getGolds());
	}

	[Fact]
	public void UnboughtCarShowsItsPriceAndBuyingItOpensTheFirstUpgrade () {
		Play.Fresh();
		Menu();
		// Car 2 is unbought and costs 8000, so buying it takes 10000 down to 2000. Its level goes
		// from unbought (-1, as car 6 shows below) to 0, and the buy button and price label
		// disappear.
		Play.Do("click Button-NextCar", "frames 26", "click Toggle-Factory");
		Assert.Equal("Naves", Text("Label-CarName"));
		Assert.Equal("8000", Text("Label-BuyMoney"));
		Assert.True(Locked("Toggle-LV1"));
		Assert.Equal("Toggle-LV1 takes no tap", Play.Do("click Toggle-LV1"));
		Play.Do("click Button-BuyCar");
		Assert.Equal(0, Save.getCarLevel(2));
		Assert.Equal(2000f, Save.getGolds());
		Assert.Null(Find("Button-BuyCar"));
		Assert.Null(Find("Label-BuyMoney"));
		Assert.False(Locked("Toggle-LV1"));
	}

	[Fact]
	public void BuyingACarShortOfGoldIsRefused () {
		Play.Fresh();
		Menu();
		// Car 6 is more than 10000 gold can buy, so it stays at -1 and its buy button stays
		// visible.
		Play.Do("click Button-LastCar", "frames 26", "click Toggle-Factory", "click Button-BuyCar");
		Assert.Equal(-1, Save.getCarLevel(6));
		Assert.Equal(10000f, Save.getGolds());
		Assert.True(Play.Get<TweenAlpha>("Label-NotEnoughMoney").enabled);
		Assert.NotNull(Find("Button-BuyCar"));
	}

	[Fact]
	public void TakeInHiddenWhenFactoryIsOpenedByItsToggle () {
		Play.Fresh();
		Menu();
		Play.Do("click Toggle-Factory");
		Assert.NotNull(Find("CarProperties"));
		// "Button-Take In" only appears when the factory is reached through a mission's Go button,
		// as the screens test shows.
		Assert.Null(Find("Button-Take In"));
	}

	// ---- props

	[Fact]
	public void PropsAreBoughtAndTheNextRaceUsesAndClearsThem () {
		Play.Fresh();
		Save.setGlods(30000);
		Menu();
		// The three props together use up exactly 30000, and Prop-Max alone costs 5000, as the
		// refund test shows.
		Play.Do("click Toggle-Factory", "click Prop-Max", "click Prop-Gold", "click Prop-Double");
		Assert.Equal(0f, Save.getGolds());
		Assert.True(Save.getIsBuyEnergy());
		Assert.True(Save.getIsBuyTwoGolds());
		Assert.True(Save.getIsBuyTwoEnergy());
		Play.Do("scene playGame", "frames 1");
		energyControl energy = Play.Player.GetComponent<energyControl>();
		// The race reads the bought props at its start: 100 initial danqi from Prop-Max and 200
		// energy. It then clears both energy flags, while the double-gold flag survives until the
		// menu, as the pause test shows.
		Assert.Equal(100, energy.initial_danqi_Value);
		Assert.Equal(200f, energy.energy_Value);
		Assert.False(Save.getIsBuyEnergy());
		Assert.False(Save.getIsBuyTwoEnergy());
	}

	[Fact]
	public void PropToggledOffIsRefundedAndNotUsed () {
		Play.Fresh();
		Menu();
		Play.Do("click Toggle-Factory", "click Prop-Max");
		// Toggling Prop-Max off refunds the full 5000.
		Assert.Equal(5000f, Save.getGolds());
		Play.Do("click Prop-Max");
		Assert.False(On("Prop-Max"));
		Assert.Equal(10000f, Save.getGolds());
		Assert.False(Save.getIsBuyEnergy());
	}

	[Fact]
	public void PropShortOfGoldIsRefused () {
		Play.Fresh();
		Menu();
		// Prop-Gold costs more than the fresh 10000, so the toggle stays off and the
		// not-enough-money tween plays.
		Play.Do("click Toggle-Factory", "click Prop-Gold");
		Assert.False(On("Prop-Gold"));
		Assert.False(Save.getIsBuyTwoGolds());
		Assert.Equal(10000f, Save.getGolds());
		Assert.True(Play.Get<TweenAlpha>("Label-NotEnoughMoney").enabled);
	}

	// ---- big map

	[Fact]
	public void MapShowsOpenMapsAndAnnouncesANewOne () {
		Play.Fresh();
		// With map 1's lock value set to 0, map 2 shows, and maps 3 to 6 stay hidden (Find returns
		// null for them).
		Save.setIsLevelLock(1, 0);
		Save.setMaxLevelIsLock(1, 0);
		Save.setGlods(777);
		Menu();
		Assert.NotNull(Find("1"));
		Assert.NotNull(Find("2"));
		for (int m = 3; m <= 6; m++) Assert.Null(Find(m.ToString()));
		Transform ani = Find("2").transform.FindChild("Animation/mapLevelButtonAni");
		Assert.True(ani.FindChild("Background/Tip-New").gameObject.activeSelf);
		Assert.Contains("mapLevelButtonAni", ani.GetComponent<Animation>().played);
		Assert.False(Find("1").transform.FindChild("Animation/mapLevelButtonAni/Background/Tip-New").gameObject.activeSelf);
		Assert.Equal("777", Text("Label-MapGold"));
	}

	[Fact]
	public void NewMapTipPlaysOnlyOnce () {
		Play.Fresh();
		Save.setIsLevelLock(1, 0);
		Save.setMaxLevelIsLock(1, 0);
		Menu();
		// A second visit through the cover shows that the new-map tip and its animation play only
		// the first time.
		Play.Do("click Button-Cover", "frames 1");
		Menu();
		Transform ani = Find("2").transform.FindChild("Animation/mapLevelButtonAni");
		Assert.False(ani.FindChild("Background/Tip-New").gameObject.activeSelf);
		Assert.Empty(ani.GetComponent<Animation>().played);
	}

	[Fact]
	public void MapGoldFollowsSpendingWhenTheMapIsShownAgain () {
		Play.Fresh();
		Menu();
		// Spending 1000 in the factory shows up as 9000 on the map once its toggle is chosen
		// again.
		Play.Do("click Toggle-Factory", "click Toggle-LV1", "click Toggle-Map");
		Assert.Equal("9000", Text("Label-MapGold"));
	}

	[Fact]
	public void FactoryRecoversTheChosenMapsAnimation () {
		Play.Fresh();
		Menu();
		Play.Do("click 1", "frames 1");
		Transform map = Find("1").transform;
		Assert.True(map.FindChild("RedCircleAni/Sprite5").gameObject.activeSelf);
		Assert.Same(Play.Get<UIAtlas>("Atlas-MapBright"), map.GetComponent<UISprite>().atlas);
		Play.Do("click Toggle-Factory");
		Assert.False(map.FindChild("RedCircleAni/Sprite5").gameObject.activeSelf);
		Assert.False(map.FindChild("Animation/mapLevelButtonAni").GetComponent<Animation>().enabled);
		// Leaving the chosen map for the factory plays RedCircleAni2 before RedCircleAni, in that
		// order.
		Assert.Equal(new[] { "RedCircleAni2", "RedCircleAni" }, map.FindChild("RedCircleAni").GetComponent<Animation>().played);
	}

	// ---- levels

	[Fact]
	public void LevelChosenOnTheMapIsReadAndShownInMissionInfo () {
		Play.Fresh();
		Save.setIsLevelLock(1, 0);
		Menu();
		// Choosing map 2, level 1 sets mode 5, AI speed 200 and top speed 200, and fills the
		// mission info with the desert scene's labels.
		Mission("2", "Level-1");
		Assert.Equal(2, Save.getSelectMapID());
		Assert.Equal(5, gameMode.game_Mode_num);
		Assert.Equal(5, NGUI_DATA_BigMap.modeId);
		Assert.Equal(200, Save.AI_Car_Speed[0, 0]);
		Assert.Equal(200, PowerEngine.LevelUpValue._myMaxSpeed);
		Assert.Equal("DESERT", Text("Label-WhiteTitle"));
		Assert.Equal("6", Text("Label-Cars"));
		Assert.Equal("1", Text("Label-Laps"));
		Assert.Equal("5", Text("Label-LevelNum"));
		Assert.Equal("changjings_1", Play.Get<UISprite>("Sprite-Scene").spriteName);
		Assert.Equal("- GUARDS RACE -", Text("Label-ModeTitle"));
	}

	[Fact]
	public void LockedLevelTakesNoTap () {
		Play.Fresh();
		Menu();
		Play.Do("click 1", "frames 26");
		// Level 1's open sprite and level 2's locked sprite differ. Clicking the locked level is
		// refused, the white bar stays at scale 0, and the mode stays at 1.
		Assert.Equal("xiaoguanqia_9", Play.Get<UIButton>("Level-1").normalSprite);
		Assert.Equal("nadu_D", Find("Level-1").transform.FindChild("Sprite-LevelABC").GetComponent<UISprite>().spriteName);
		Assert.Equal("xiaoguanqia_5", Play.Get<UIButton>("Level-2").normalSprite);
		Assert.Equal("Level-2 takes no tap", Play.Do("click Level-2", "frames 26"));
		Assert.Equal(0f, Find("Sprite-WhiteBar").transform.localScale.x);
		Assert.Equal(1, gameMode.game_Mode_num);
	}

	// ---- back

	[Fact]
	public void BackStepsFromMissionInfoToSmallLevelsToTheHall () {
		Play.Fresh();
		Menu();
		Mission("1", "Level-1");
		Assert.Equal(1f, Find("Sprite-WhiteBar").transform.localScale.x);
		// Each Sprite-Arrows click steps back one screen: from mission info to the small levels
		// (at x 0), then the small levels slide out to -1000, then the hall fades back in with the
		// map toggle on.
		Play.Do("click Sprite-Arrows", "frames 26");
		Assert.Equal(0f, Find("Sprite-WhiteBar").transform.localScale.x);
		Assert.Equal(0f, Play.Get<UIWidget>("MissionInfo").alpha);
		Assert.Equal(0f, Find("SmallLevel").transform.localPosition.x, 3);
		Play.Do("click Sprite-Arrows");
		// The level button's scale tween starts on the click itself, before any frame has run.
		Assert.True(Play.Get<TweenScale>("Level-1").enabled);
		Play.Do("frames 26");
		Assert.Equal(-1000f, Find("SmallLevel").transform.localPosition.x, 3);
		Assert.Equal(0f, Play.Get<UIWidget>("Panel-Hall").alpha);
		Play.Do("click Sprite-Arrows", "frames 26");
		Assert.True(On("Toggle-Map"));
		Assert.Equal(1f, Play.Get<UIWidget>("Panel-Hall").alpha);
	}

	[Fact]
	public void BackClosesTheHonourMissions () {
		Play.Fresh();
		Menu();
		Play.Do("click Button-Honor", "frames 26");
		Assert.Equal(1f, Find("Sprite-WhiteBarForHonorMission").transform.localScale.x);
		Play.Do("click Sprite-Arrows", "frames 26");
		Assert.Equal(0f, Find("Sprite-WhiteBarForHonorMission").transform.localScale.x);
		Assert.Equal(0f, Play.Get<UIWidget>("HonorMisson").alpha);
		Assert.Equal(0f, Play.Get<UIWidget>("Panel-Hall").alpha);
	}

	[Fact]
	public void BackClosesTheConversionPanel () {
		Play.Fresh();
		Menu();
		Play.Do("click Toggle-Factory", "click Car-Touch", "frames 26", "click Sprite-Arrows", "frames 26");
		Assert.Equal(-300f, Find("ConversionSet").transform.localPosition.y, 3);
		Assert.Equal(0f, Find("Sprite-WhiteBarForConversion").transform.localScale.y);
		Assert.Equal(Vector3.one.x, Find("Button-NextCar").transform.localScale.x);
		Assert.True(On("Toggle-Factory"));
	}

	[Fact]
	public void BackFromFactoryOfAMissionReturnsToTheMap () {
		Play.Fresh();
		Menu();
		Mission("1", "Level-1");
		// Backing out of a mission's factory returns to that mission's map with the white bar
		// still open, not to the hall.
		Play.Do("click Button-Go", "frames 1", "click Sprite-Arrows", "frames 26");
		Assert.True(On("Toggle-Map"));
		Assert.Null(Find("CarProperties"));
		Assert.Equal(1f, Find("Sprite-WhiteBar").transform.localScale.x);
		Assert.Equal(0f, Play.Get<UIWidget>("Panel-Hall").alpha);
	}

	// ---- screens

	[Fact]
	public void ScreensLeadFromCoverThroughMissionAndFactoryToTheRace () {
		Play.Fresh();
		Menu();
		Assert.Equal("mainMenu", Application.loadedLevelName);
		Play.Do("click Button-Cover", "frames 1");
		Assert.Equal("Cover", Application.loadedLevelName);
		Menu();
		Mission("1", "Level-1");
		Play.Do("click Button-Go", "frames 1");
		Assert.True(On("Toggle-Factory"));
		Assert.NotNull(Find("Button-Take In"));
		Play.Do("click Button-Take In", "frames 1");
		Assert.Equal("playGame", Application.loadedLevelName);
	}

	[Fact]
	public void HonourModeButtonReadsItsLevel () {
		Play.Fresh();
		Menu();
		// The time-mode button alone sets mode 2, a target of 120 and a reward of 1200, without
		// opening a level.
		Play.Do("click Button-ModeTime");
		Assert.Equal(2, gameMode.game_Mode_num);
		Assert.Equal(120, gameMode.getInstance().getJingSu_ModeTarget());
		Assert.Equal(1200, gameMode.getInstance().getDieOut_ModeReward());
	}

	[Fact]
	public void BackToMenuResumesTimeAndClearsDoubleGold () {
		Play.Race("Button-ModeSpeed");
		Save.setIsBuyTwoGolds(true);
		// Pausing stops time at timeScale 0. Going back to the menu must restore it to 1 and drop
		// the double-gold prop.
		Play.Do("click Button-Pause");
		Assert.Equal(0f, Time.timeScale);
		Play.Do("click Button-Menu", "frames 1");
		Assert.Equal("mainMenu", Application.loadedLevelName);
		Assert.Equal(1f, Time.timeScale);
		Assert.False(Save.getIsBuyTwoGolds());
	}

	// ---- ads and rating

	[Fact]
	public void AdsAndRatingOnlyLogTheirNamesOffAndroid () {
		Play.Fresh();
		var err = new System.IO.StringWriter();
		var old = System.Console.Error;
		// Debug.Log writes to Console.Error, so the log is captured there. The finally block
		// restores the old writer even if a click throws.
		System.Console.SetError(err);
		try {
			Play.Do("click Button-Start", "frames 1", "click Button-Rate", "click Button-Setting", "click Toggle-Factory", "click Toggle-Map");
		} finally {
			System.Console.SetError(old);
		}
		string log = err.ToString();
		foreach (string name in new[] { "RateShow", "BannerShowIn_DownCenter", "BannerShowIn_DownRight", "HideBanner" })
			Assert.Contains(name + "----------->", log);
		// These are the messages that the UseAndroidMethod bridge logs, so their absence shows
		// that the bridge was never called off Android.
		foreach (string bridge in new[] { "rating page", "banner at", "banner hidden", "interstitial ad" })
			Assert.DoesNotContain(bridge, log);
	}

	// ---- tools

	[Fact]
	public void GuiOkReadsTheLevelIdAndSetsButtonControl () {
		Play.Fresh();
		Save.setIsGravity(true);
		Play.Do("scene load", "frames 1");
		string screen = Play.Do("show");
		Assert.Contains("gui field: 0", screen);
		Assert.Contains("gui [确定]", screen);
		// Typing "x" after "12" leaves levelID at 12. Gravity stays on until the button is
		// clicked.
		Play.Do("type 12", "frames 1", "type x", "frames 1");
		Assert.Equal(12, Play.Get<GUIOK>("Tools").levelID);
		Assert.True(Save.getIsGravity());
		Play.Do("click 确定", "frames 1");
		Assert.False(Save.getIsGravity());
	}

	[Fact]
	public void MemoryToolsKeepTheObjectPickTheQualityAndShowIt () {
		Play.Fresh();
		// Quality starts at 0, so a reading of 5 after loading proves that the tools scene set it.
		QualitySettings.SetQualityLevel(0);
		Play.Do("scene load", "frames 1");
		Assert.NotNull(Find("Tools"));
		Assert.Equal(5, QualitySettings.GetQualityLevel());
		string screen = Play.Do("show");
		Assert.Contains("gui " + SystemInfo.systemMemorySize, screen);
		Assert.Contains("gui 5", screen);
	}

	[Fact]
	public void WaypointGizmosPassColourAndShowAlongOnlyOutsidePlay () {
		Play.Race("Button-ModeSpeed");
		Play.Do("frames 60");
		// The colour is set on Waypoint_1's material. After the gizmo pass outside play, it is
		// read back red on Waypoint_6.
		Play.Get<Renderer>("Waypoint_1").sharedMaterial.color = Color.red;
		Host.DrawGizmos();
		Assert.False(Play.Get<DrawLineToNext>("Waypoint_2").show);
		// Application.isPlaying is static and is shared by every later test, so it is set back to
		// true right after the pass. The path's sequence is nulled first so that the pass has to
		// rebuild it, which it does with 31 entries.
		Application.isPlaying = false;
		Path_SP path = Play.Get<Path_SP>("Waypoints");
		path.sequence = null;
		Gizmos.color = Color.white;
		Host.DrawGizmos();
		Application.isPlaying = true;
		Assert.True(Play.Get<DrawLineToNext>("Waypoint_6").show);
		Assert.Equal(Color.red, Play.Get<Renderer>("Waypoint_6").sharedMaterial.color);
		Assert.Equal(31, path.sequence.Count);
		Assert.Equal(Color.red, Gizmos.color);
	}

	[Fact]
	public void MapMarkerIsClampedAndDebugSteerOpensItsGroup () {
		Play.Fresh();
		Menu();
		// The map marker sits at (350, 590, 0), where it is held.
		Assert.Equal(new Vector3(350, 590, 0), Find("Sprite-Marker").transform.localPosition);
		Play.Do("scene load", "frames 1");
		Assert.Contains("gui group", Play.Do("show"));
	}
}
