/*
 * Handles NGUI button callbacks for both the menus and the race: pausing by zeroing
 * Time.timeScale, switching between button and gravity steering, drift and nitro input, scene
 * loads, game mode selection, the car showroom tween sequence, and Android ad and rating calls.
 * Start caches the player's energyControl and the gameMode component. The race handlers reach the
 * car through those references or through PowerEngine's shared instance and its static drift flag.
 * The ad methods call UseAndroidMethod.myuse only when running on Android, so anywhere else they
 * only log.
 */
using UnityEngine;

public class NGUI_ButtonClick : MonoBehaviour
{
		/// <summary>
		/// Looked up only when the loaded scene's build index is above 2. N2O_Clicked, ShiftOrBrake
		/// and both drift handlers go through it, so they rely on running in such a scene.
		/// </summary>
		private energyControl energy;
		private gameMode gm;
		private void Start ()
		{
				if (Application.loadedLevel > 2) {
						energy = GameObject.FindGameObjectWithTag ("Player").GetComponent<energyControl> ();
				}

				gm = GameObject.FindGameObjectWithTag ("mangercontrol").GetComponent<gameMode> ();
		}

		public void Pause_Clicked ()//暂停按钮
	{
		// A zero scale stops time-scaled updates and physics until Continue_Clicked or
		// backTo_MainMenu sets it back to 1.
		Time.timeScale = 0;
	}
		
		public void Continue_Clicked ()//继续按钮
	{
		Time.timeScale = 1;
	}
		
		public void Shift_Clicked ()//漂移按钮
	{
		// Drift toggles only above a current speed of 150. At 160 a click flips isDrifting and
		// sends RecordPos to every component on the player object, while at 150 or below drifting
		// is forced off.
		if (PowerEngine.getInstance().currentspeed > 150) {
			PowerEngine.isDrifting = !PowerEngine.isDrifting;
			energy.gameObject.SendMessage ("RecordPos", true);
		} else {
			PowerEngine.isDrifting = false;
		}
	}
		
		public void N2O_Clicked ()//氮气按钮
	{
		energy.energyStart ();
	}
		
		public void backTo_MainMenu ()//当战斗结束时返回主菜单按钮
	{
		// Time.timeScale is global and survives scene loads, so it is restored before leaving a
		// paused race.
		Time.timeScale = 1;
		gameMode.getInstance ().initializationData ();
		saveData.getInstance ().setIsBuyTwoGolds (false);
		Application.LoadLevel ("mainMenu");
	}

		public void ControlToButton ()//点击加速键
	{
		PowerEngine.getInstance ().Isgravity = false;
				
	}
		
		public void ControlToGravity ()//点击重力加速器
	{
		PowerEngine.getInstance ().Isgravity = true;
				
	}
		
		public void ShiftOrBrake ()//漂移键和重力漂移键
	{
				
		energy.gameObject.SendMessage ("BrakeCar", true);
	}
		
		public void CoverStartTOMain ()//开始界面到主界面
	{
		Application.LoadLevel ("mainMenu");
	}

		public void MainBackToCover ()//主界面到开始界面
	{
		Application.LoadLevel ("Cover");
	}

		public void Map_Level_Button_Click ()
	{
		Debug.Log ("88888888888888888888");
	}

		public void In_Factory ()
	{
		GameObject.Find ("Toggle-Factory").GetComponent<UIToggle> ().value = true;
	}


		/// <summary>
		/// Each mode button passes its own fixed index, from 1 to 4, to gameMode.readXml.
		/// </summary>
		public void Model_Speed ()
		{
				
				gm.readXml (1);
		}

		public void Model_Time ()
		{
				
				gm.readXml (2);
		}
	
		public void Model_WeedOut ()
		{
				
				gm.readXml (3);
		}

		public void Model_Shift ()
		{
				
				gm.readXml (4);
		}
	
		public void Start_Racing ()
		{
			Application.LoadLevel ("playGame");
		}
		
		public void NogravityShift ()//无重力漂移
	{
		if (PowerEngine.getInstance().currentspeed > 150) {
			PowerEngine.isDrifting = !PowerEngine.isDrifting;
			energy.gameObject.SendMessage ("RecordPos", true);
		} else {
			PowerEngine.isDrifting = false;
		}
		print ("click");
	}
		
		public void isTouchCarModel ()
	{
		// Runs only while CarProperties exists. The label fade is rewound before it plays so
		// repeated touches restart it, the two optional buttons are tweened only if they are
		// present, and the car arrows are hidden by scaling them to zero.
		if (GameObject.Find ("CarProperties") != null) {
			GameObject.Find ("Label-TouchTheCar").transform.GetComponent<TweenAlpha> ().ResetToBeginning ();
			GameObject.Find ("Label-TouchTheCar").transform.GetComponent<TweenAlpha> ().PlayForward ();
			GameObject.Find ("ConversionSet").GetComponent<TweenPosition> ().PlayForward ();
			GameObject.Find ("PropSet").GetComponent<TweenPosition> ().PlayForward ();
			if (GameObject.Find ("Button-Take In") != null) {
				GameObject.Find ("Button-Take In").GetComponent<TweenPosition> ().PlayForward ();
			}
			if (GameObject.Find ("Button-BuyCar") != null) {
				GameObject.Find ("Button-BuyCar").GetComponent<TweenPosition> ().PlayForward ();
			}
			GameObject.Find ("Sprite-WhiteBarForConversion").GetComponent<TweenScale> ().PlayForward ();
			GameObject.Find ("Button-LastCar").transform.localScale = new Vector3 (0f, 0f, 0f);
			GameObject.Find ("Button-NextCar").transform.localScale = new Vector3 (0f, 0f, 0f);
		}
	}
		
		/*AD广告*/
		public void InterstitialShow ()
	{
		Debug.Log ("InterstitialShow----------->");
		if (Application.platform == RuntimePlatform.Android) {
			UseAndroidMethod.myuse.DisplayInterstitial ();
		}
	}
		
		/*广告横幅显示位置控制*/
		public void BannerShowIn_DownCenter ()
	{
		Debug.Log ("BannerShowIn_DownCenter----------->");
		if (Application.platform == RuntimePlatform.Android) {
			UseAndroidMethod.myuse.DisPlayBannerWithPosition (80, 1);
		}
	}
		
		public void BannerShowIn_Upcenter ()
	{
		Debug.Log ("BannerShowIn_Upcenter----------->");
		if (Application.platform == RuntimePlatform.Android) {
			UseAndroidMethod.myuse.DisPlayBannerWithPosition (48, 1);
		}
	}
		
		public void BannerShowIn_DownLeft ()
	{
		Debug.Log ("BannerShowIn_DownLeft----------->");
		if (Application.platform == RuntimePlatform.Android) {
			UseAndroidMethod.myuse.DisPlayBannerWithPosition (3, 80);
		}
	}
		
		public void BannerShowIn_DownRight ()
	{
		Debug.Log ("BannerShowIn_DownRight----------->");
		if (Application.platform == RuntimePlatform.Android) {
			UseAndroidMethod.myuse.DisPlayBannerWithPosition (5, 80);
		}
	}
		
		public void HideBanner ()
	{
		Debug.Log ("HideBanner----------->");
		if (Application.platform == RuntimePlatform.Android) {
			UseAndroidMethod.myuse.HideBanner ();
		}
	}
		
		public void RateShow ()
	{
		Debug.Log ("RateShow----------->");
		if (Application.platform == RuntimePlatform.Android) {
			UseAndroidMethod.myuse.Rate ();
		}
	}

}
