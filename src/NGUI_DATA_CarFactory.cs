/*
 * Drives the car garage screen: reFreshCarProperties reads the selected car's id and upgrade level
 * from saveData and rebuilds the buy/upgrade buttons, name, grade sprite, stat bars and upgrade
 * toggles. A negative level means the car is not owned, so only the buy price is shown and every
 * upgrade toggle stays locked. BuyCar and carLevelUp parse their prices back out of labels that
 * the refresh wrote, so a refresh must have run for the current car before either is called. Both
 * refresh again after a purchase. The three Prop handlers each charge or credit a fixed gold
 * amount and store a purchase flag in saveData.
 */
using UnityEngine;

public class NGUI_DATA_CarFactory : MonoBehaviour {
	//显示车的属性
	public UILabel m_CarName;
	public UIProgressBar[] m_properties;
	public UIProgressBar[] m_upProperties;
	public UILabel[] m_propertiesValue;
	public UIToggle[] m_conversionSet;
	public UIToggle[] m_propSet;
	public UIButton[] m_buyAndTakeIn;
	public UILabel m_buyCarMoney;
	public GameObject m_notEnoughMoney;
	public GameObject m_buySuccess;
	public UISprite m_carLevel;
	//等级
	private int conversionId;
	//当前选择车号
	private int currentCarId;
	//从哪个界面进去的判别
	private bool fromToggleFactory;

	public void setFactoryIn() {
		fromToggleFactory = true;
	}

	public void setNotFactoryIn() {
		fromToggleFactory = false;
	}

	void Start () {
		Debug.Log ("HideBanner----------->");
		if (Application.platform == RuntimePlatform.Android) {
			UseAndroidMethod.myuse.HideBanner();
		}
		reFreshCarProperties ();
	}

	//刷新界面显示
	public void reFreshCarProperties() {
		//得到当前车的ID
		currentCarId = saveData.getInstance ().getSelectCarID ();
		//得到当前车的等级
		conversionId = saveData.getInstance ().getCarLevel (currentCarId);
		// Below zero the buy button (index 0) is shown and the upgrade button (index 1) hidden,
		// and the price is column 8 of the level-0 row from getShowCar.
		if (conversionId < 0) {
			//显示购买Button，隐藏改装Button
			m_buyAndTakeIn[0].gameObject.SetActive(true);
			m_buyAndTakeIn[1].gameObject.SetActive(false);
			//显示购买价格
			m_buyCarMoney.gameObject.SetActive(true);
			//获得购买价格
			m_buyCarMoney.GetComponent<UILabel>().text = saveData.getInstance().getShowCar(currentCarId, 0)[8].ToString();
		} else {
			//隐藏购买Button,显示改装Button
			m_buyAndTakeIn[0].gameObject.SetActive(false);
			//隐藏买
			m_buyCarMoney.gameObject.SetActive(false);
			//判断当前是否转换界面
			if(fromToggleFactory) {
				// For an owned car the upgrade button is hidden when the screen was entered
				// through setFactoryIn and shown otherwise.
				m_buyAndTakeIn[1].gameObject.SetActive(false);
			} else {
				m_buyAndTakeIn[1].gameObject.SetActive(true);
			}
		}
		//根据当前车号显示车名
		switch(currentCarId)
		{
		// Ids outside 1 to 6 leave the previous name on the label.
		case 1:
			m_CarName.text = "Panith";
			break;
		case 2:
			m_CarName.text = "Naves";
			break;
		case 3:
			m_CarName.text = "Odamate";
			break;
		case 4:
			m_CarName.text = "Nagelen";
			break;
		case 5:
			m_CarName.text = "Ricth";
			break;
		case 6:
			m_CarName.text = "Bugaron";
			break;
		}
		//获得车的级别并显示
		int showLevel = saveData.getInstance().getCarShowLevel(currentCarId);
		// Grades 1 to 5 map to the D up to S sprites; any other value keeps the previous sprite.
		switch(showLevel)
		{
		case 1:
			m_carLevel.spriteName = "nadu_D";
			break;
		case 2:
			m_carLevel.spriteName = "nadu_C";
			break;
		case 3:
			m_carLevel.spriteName = "nandu_B";
			break;
		case 4:
			m_carLevel.spriteName = "nandu_A";
			break;
		case 5:
			m_carLevel.spriteName = "nadu_S";
			break;
		}
		//显示基本属性
		m_properties[0].value = saveData.getInstance().getCarValue(currentCarId)[0] / 400f;
		m_properties[1].value = saveData.getInstance().getCarValue(currentCarId)[1] / 1287f;
		m_properties[2].value = saveData.getInstance().getCarValue(currentCarId)[2]/saveData.getInstance().getCarValue(currentCarId)[3] / 2.7f;
		m_properties[3].value = saveData.getInstance().getCarValue(currentCarId)[6] / 47f;
		//显示基本属性数值
		m_propertiesValue[0].text = saveData.getInstance().getCarValue(currentCarId)[0].ToString();
		// The second readout is 2553 divided by entry 1 rather than the entry itself, shown to two
		// decimals: an entry of 1287 prints 1.98.
		m_propertiesValue[1].text = (2553f / saveData.getInstance().getCarValue(currentCarId)[1]).ToString("F2");
		m_propertiesValue[2].text = (saveData.getInstance().getCarValue(currentCarId)[2] / saveData.getInstance().getCarValue(currentCarId)[3]).ToString("F2");
		m_propertiesValue[3].text = saveData.getInstance().getCarValue(currentCarId)[6].ToString();
		//显示加成属性
		showUpProperties();
		//显示改装价格
		for (int i = 0; i < m_conversionSet.GetLength(0); i++) {
			// Toggle i shows the price of level i+1 (column 8 of that getShowCar row); carLevelUp
			// later parses this text as the cost of the next upgrade.
			m_conversionSet[i].transform.FindChild("Label-MoneyLV").GetComponent<UILabel>().text = saveData.getInstance().getShowCar(currentCarId, i + 1)[8].ToString();
		}
		//改装状态转换
		if (conversionId > 0) {
			// With level n above 0, toggle n-1 is checked, toggles 0 to n-1 are unlocked but their
			// colliders disabled so they can't be bought again, and toggle n becomes clickable
			// only below level 5. For n = 2, toggles 0 and 1 are done and toggle 2 is the next
			// purchase. Indexing up to 4 needs at least five toggles.
			m_conversionSet[conversionId - 1].GetComponent<UIToggle>().value = true;
			for (int i = 0; i < conversionId; i++ ){
				m_conversionSet[i].transform.FindChild("Sprite-Lock").gameObject.SetActive(false);
				m_conversionSet[i].GetComponent<BoxCollider>().enabled = false;
			}
			if (conversionId < 5) {
				m_conversionSet[conversionId].GetComponent<BoxCollider>().enabled = true;
				m_conversionSet[conversionId].transform.FindChild("Sprite-Lock").gameObject.SetActive(false);
			}	
		} else {
			//初始化锁住所有改装项
			for (int i = 0; i < m_conversionSet.GetLength(0); i++) {
				m_conversionSet[i].transform.FindChild("Sprite-Lock").gameObject.SetActive(true);
				m_conversionSet[i].GetComponent<BoxCollider>().enabled = false;
			}
			if (conversionId < 0) {
				return ;
			}
			m_conversionSet[0].GetComponent<UIToggle>().value = false;
			m_conversionSet[0].transform.FindChild("Sprite-Lock").gameObject.SetActive(false);
			m_conversionSet[0].GetComponent<BoxCollider>().enabled = true;
		}
	}

	//显示升级后属性
	public void showUpProperties() {
		//判断是否已到最高级
		if (conversionId > 4) {
			for(int i = 0; i < m_upProperties.GetLength(0); i ++) {
				m_upProperties[i].value = 0;
			}
			return ;
		}
		// Previews use the getShowCar row for the next level (conversionId + 1) with the same
		// divisors as the base bars, though the column indices differ from those read from
		// getCarValue.
		m_upProperties[0].value = saveData.getInstance().getShowCar(this.currentCarId, this.conversionId + 1)[1] / 400f;
		m_upProperties[1].value = saveData.getInstance().getShowCar(this.currentCarId, this.conversionId + 1)[7] / 1287f;
		m_upProperties[2].value = saveData.getInstance().getShowCar(this.currentCarId, this.conversionId + 1)[3]/saveData.getInstance().getShowCar(this.currentCarId, this.conversionId + 1)[2] / 2.7f;
		m_upProperties[3].value = saveData.getInstance().getShowCar(this.currentCarId, this.conversionId + 1)[6] / 47f;
	}

	//等级提高函数
	public void carLevelUp() {
		//获得当前级别价格
		int upMoney = int.Parse(m_conversionSet[conversionId].transform.FindChild("Label-MoneyLV").GetComponent<UILabel>().text);
		// Both outcomes refresh; on success setCarValue is called before the refresh so the
		// refresh reads the updated saved values.
		if (!saveData.getInstance().loseGlods(upMoney)) {
			NotEnoughMoney();
			reFreshCarProperties();
		} else {
			BuySuccess();
			saveData.getInstance().setCarValue(currentCarId);
			reFreshCarProperties();
		}
	}


	public void PropMaxCheck() {
		// Runs after the toggle has changed: unchecked credits 5000 gold back and clears the
		// energy purchase flag; checked tries to spend 5000 and, if loseGlods reports failure,
		// resets the toggle and flag so no purchase is recorded.
		if(!m_propSet[0].GetComponent<UIToggle>().value) {
			float gold = saveData.getInstance().getGolds();
			gold += 5000;
			saveData.getInstance().setGlods(gold);
			saveData.getInstance().setIsBuyEnergy(false);
			m_propSet[0].GetComponent<UIToggle>().value = false;
		} else {
			if(!saveData.getInstance().loseGlods(5000)) {
				NotEnoughMoney();
				saveData.getInstance().setIsBuyEnergy(false);
				m_propSet[0].GetComponent<UIToggle>().value = false;
			} else {
				BuySuccess();
				m_propSet[0].GetComponent<UIToggle>().value = true;
				saveData.getInstance().setIsBuyEnergy(true);
			}
		}
	}

	/// <summary>
	/// Same pattern as PropMaxCheck with toggle 1, 15000 gold and the IsBuyTwoGolds flag, which
	/// NGUI_DATA_Settle checks to double race rewards.
	/// </summary>
	public void PropGoldCheck() {
		if(!m_propSet[1].GetComponent<UIToggle>().value) {
			float gold = saveData.getInstance().getGolds();
			gold += 15000;
			saveData.getInstance().setGlods(gold);
			saveData.getInstance().setIsBuyTwoGolds(false);
			m_propSet[1].GetComponent<UIToggle>().value = false;
		} else {
			if(!saveData.getInstance().loseGlods(15000)) {
				NotEnoughMoney();
				saveData.getInstance().setIsBuyTwoGolds(false);
				m_propSet[1].GetComponent<UIToggle>().value = false;
			} else {
				BuySuccess();
				m_propSet[1].GetComponent<UIToggle>().value = true;
				saveData.getInstance().setIsBuyTwoGolds(true);
			}
		}
	}

	/// <summary>
	/// Same pattern with toggle 2, 10000 gold and the IsBuyTwoEnergy flag.
	/// </summary>
	public void PropDoubleCheck() {
		if(!m_propSet[2].GetComponent<UIToggle>().value) {
			float gold = saveData.getInstance().getGolds();
			gold += 10000;
			saveData.getInstance().setGlods(gold);
			saveData.getInstance().setIsBuyTwoEnergy(false);
			m_propSet[2].GetComponent<UIToggle>().value = false;
		} else {
			if(!saveData.getInstance().loseGlods(10000)) {
				NotEnoughMoney();
				saveData.getInstance().setIsBuyTwoEnergy(false);
				m_propSet[2].GetComponent<UIToggle>().value = false;
			} else {
				BuySuccess();
				m_propSet[2].GetComponent<UIToggle>().value = true;
				saveData.getInstance().setIsBuyTwoEnergy(true);
			}
		}
	}

	//购买车辆函数
	public void BuyCar() { 
		// Price comes from the label written while the car was unowned; after buyCarID the refresh
		// rebuilds the panel from the saved state.
		int buyCarMoney = int.Parse(m_buyCarMoney.text);
		//计算运行结果
		if(!saveData.getInstance().loseGlods(buyCarMoney)) {
			NotEnoughMoney();
		} else {
			BuySuccess();
			saveData.getInstance().buyCarID(currentCarId);
			reFreshCarProperties();
		}
	}
	
	public void NotEnoughMoney() {
		m_notEnoughMoney.transform.GetComponent<TweenAlpha>().PlayForward();
	}

	public void BuySuccess() {
		m_buySuccess.transform.GetComponent<TweenAlpha>().PlayForward();
	}
}
