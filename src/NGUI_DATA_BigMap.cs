/*
 * Fills the map selection screen from saveData: which map buttons are shown, a one-time new-map
 * animation, the player's gold, and the mission panel for the selected map and mode. Start
 * refreshes the map and the gold and shows an Android banner. The mission panel reads the static
 * modeId, the selected map ID and NGUI_PropertiesButton.smallNumber, so those must be set before
 * ReFreashMissionInfo is called.
 */
using UnityEngine;

public class NGUI_DATA_BigMap : MonoBehaviour
{

		public UIButton[] m_BigLevel;
		public UIButton[] m_SmallLevel;
		public GameObject[] m_RedCircleAni;
		public UILabel playerMoney;
		public UILabel modeTitle;
		public UILabel modeExplain;
		public UISprite modePic;
		public UILabel[] levelInfo;
		/// <summary>
		/// Static and shared by all instances. ReFreashMissionInfo maps values 1 to 5 to a title
		/// and an explanation, and any other value leaves the labels unchanged.
		/// </summary>
		public static int modeId;
		public UILabel whiteTitle;
		public UILabel levelNumInMissionInfo;

		private void Start ()
		{
				ReFreshMapInfo ();
				ReFreashPlayrInfo ();
		
				Debug.Log ("BannerShowIn_DownRight----------->");
				if (Application.platform == RuntimePlatform.Android) {
						UseAndroidMethod.myuse.DisPlayBannerWithPosition (5, 80);
				}
		}

		public void RecoverButton ()
		{
				for (int i=0; i<m_SmallLevel.GetLength(0); i++) {

						m_SmallLevel [i].GetComponent<TweenScale> ().PlayReverse ();
				}
		}

		public void ReFreshMapInfo ()
		{
				// Rows of the lock table are maps and columns are levels, so m_BigLevel needs at
				// least as many entries as there are rows.
				int m_Map = saveData.getInstance ().getIsLevelLock ().GetLength (0);
				int m_level = saveData.getInstance ().getIsLevelLock ().GetLength (1);
				// Every map button is hidden first, and a map is then shown again if any cell in
				// its row equals 1.
				for (int i=0; i<m_Map; i++) {
						m_BigLevel [i].gameObject.SetActive (false);
				}

				for (int i=0; i<m_Map; i++) {

						for (int j=0; j<m_level; j++) {
								if (saveData.getInstance ().getIsLevelLock () [i, j] == 1) {
										m_BigLevel [i].gameObject.SetActive (true);

										// Because the flag is set to 1 after playing, the new-map
										// tip and animation run only the first time a newly shown
										// map is found.
										if (saveData.getInstance ().getMaxLevelIsLock () [i] == 0) {

												m_BigLevel [i].transform.FindChild ("Animation/mapLevelButtonAni/Background/Tip-New").gameObject.SetActive (true);
												m_BigLevel [i].transform.FindChild ("Animation/mapLevelButtonAni").GetComponent<Animation> ().enabled = true;
												m_BigLevel [i].transform.FindChild ("Animation/mapLevelButtonAni").GetComponent<Animation> ().PlayQueued ("mapLevelButtonAni", QueueMode.PlayNow);
												saveData.getInstance ().setMaxLevelIsLock (i, 1);
										}
								}
						}
				}
		}

		public void RecoverBigLevelAni ()
		{
				for (int i=0; i<m_BigLevel.GetLength(0); i++) {
						m_BigLevel [i].transform.FindChild ("Animation/mapLevelButtonAni").GetComponent<Animation> ().enabled = false;
						m_BigLevel [i].transform.FindChild ("RedCircleAni/Sprite5").gameObject.SetActive (false);
						m_BigLevel [i].transform.FindChild ("RedCircleAni").GetComponent<Animation> ().PlayQueued ("RedCircleAni", QueueMode.PlayNow);
				}
		}

		public void ReFreashPlayrInfo ()
		{
				// F0 formats the gold with no decimal places.
				playerMoney.text = saveData.getInstance ().getGolds ().ToString ("F0");
		}

		public void ReFreashMissionInfo ()
		{
				// Map IDs are 1-based, hence the minus 1 when indexing the button array and the
				// road level table.
				int m_Map = saveData.getInstance ().getSelectMapID ();



				whiteTitle.text = m_BigLevel [m_Map - 1].transform.FindChild ("Animation/mapLevelButtonAni/Background/Label-1").GetComponent<UILabel> ().text;

				levelInfo [0].GetComponent<UILabel> ().text = saveData.getInstance().getCarsNum().ToString();
				levelInfo [1].GetComponent<UILabel> ().text = saveData.getInstance().getGameCircle().ToString();
				Debug.Log(m_Map+"________________"+modeId);
				levelNumInMissionInfo.text = saveData.getInstance ().getRoadLevel () [m_Map - 1,NGUI_PropertiesButton.smallNumber].ToString();


				// Maps share backgrounds in pairs: 1 and 2, 3 and 4, 5 and 6. Any other ID keeps
				// the previous sprite.
				switch (m_Map) {
				case 1:
		case 2:
			modePic.GetComponent<UISprite>().spriteName="changjings_1";

						break;
				case 3:
		case 4:
			modePic.GetComponent<UISprite>().spriteName="changjings_2";

						break;
				case 5:
		case 6:
			modePic.GetComponent<UISprite>().spriteName="changjings_3";

						break;
				}


				switch (modeId) {
				case 1:
						modeTitle.GetComponent<UILabel>().text="- SPEED RACE -";
						modeExplain.GetComponent<UILabel>().text="  For the first.";
			break;
				case 2:
					    modeTitle.GetComponent<UILabel>().text="- LIMIT COMPETITION -";
						modeExplain.GetComponent<UILabel>().text="Crossed the finish line in a limited period of time!";
						break;
				case 3:
					modeTitle.GetComponent<UILabel>().text="- ELIMINATION GAME -";
						modeExplain.GetComponent<UILabel>().text="To maintain your leading position,dont be eliminated,until only yourself.";
						break;
			case 4:
					modeTitle.GetComponent<UILabel>().text="- DRIFT RACE -";
						modeExplain.GetComponent<UILabel>().text="Drift target meters.";
						break;
			case 5:
					modeTitle.GetComponent<UILabel>().text="- GUARDS RACE -";
						modeExplain.GetComponent<UILabel>().text="Don't be transcended!To maintain its leading position, not by other vehicles beyond, until victory!";
						break;
				}
		}
}
