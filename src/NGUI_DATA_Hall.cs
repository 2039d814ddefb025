/*
 * Shows the player's gold and turns the car stand 60 degrees per car id past 1, so id 4 gives 180.
 */
using UnityEngine;

public class NGUI_DATA_Hall : MonoBehaviour {
	public UILabel playerName;
	public UILabel playerMoney;
	public Transform carInCenter;
	void Start () {
		playerName.text = "Tom";
		playerMoney.text = saveData.getInstance().getGolds().ToString("F0");
		int selectId = saveData.getInstance().getSelectCarID();
		carInCenter.Rotate(Vector3.up * 60 * (selectId -1));
	}
}
