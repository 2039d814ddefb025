/*
 * Binds the settings screen to saveData: control-scheme toggles, a sensitivity slider stored as
 * delicacy on a 0 to 3 scale, and a volume slider stored directly and mirrored to
 * GlobalVariate.musicVolume. Start loads saved values into the widgets first.
 */
using UnityEngine;

public class NGUI_Opration : MonoBehaviour {
	//设置界面数据
	public UIToggle[] m_controlButton;
	public UISlider m_sensitivity;
	public UISlider m_voice;
	public UIButton[] m_sensitivityButton;
	public UIButton[] m_voiceButton;

	void Start () {
		ReFreashSetInfo();
		if (Application.platform == RuntimePlatform.Android) {
			UseAndroidMethod.myuse.DisPlayBannerWithPosition(80,1);
		}
	}

	//设置控制函数
	public void setControlToGravity()
	{
		saveData.getInstance().setIsGravity(true);
	}
	public void setControlToButton()
	{
		saveData.getInstance().setIsGravity(false);
	}
	//设置灵敏度函数
	public void SetSensitivity()
	{
		// The slider value is tripled, so 0.4 stores 1.2; ReFreashSetInfo divides by 3 to get it
		// back.
		saveData.getInstance().setDelicacy(m_sensitivity.value * 3);
	}
	//设置具体的灵敏度函数
	public void AddSensitivityByButton ()
	{
		// Each button step moves the slider by 0.2 and saves at once.
		m_sensitivity.value += 0.2f;
		SetSensitivity();
	}
	public void SubSensitivityByButton()
	{
		m_sensitivity.value -= 0.2f;
		SetSensitivity();
	}
	
	public void SetVoice()
	{
		saveData.getInstance().setSoundVolume(m_voice.value);
		GlobalVariate.musicVolume = m_voice.value;
	}
	//设置具体的声音大小
	public void AddVoiceByButton()
	{
		m_voice.value += 0.2f;
		SetVoice();
	}
	public void SubVoiceByButton()
	{
		m_voice.value -= 0.2f;
		SetVoice();
	}
	//具体控制函数
	//初始化设置参数
	public void ReFreashSetInfo()
	{
		if (saveData.getInstance().getIsGravity()) {
			// Only the toggle matching the saved scheme is set; the other isn't changed here.
			m_controlButton[0].value = true;
		} else {
			m_controlButton[1].value = true;
		}
		print (saveData.getInstance().getIsGravity());
		//初始化灵敏度
		m_sensitivity.value = saveData.getInstance().getDelicacy() / 3f;
		//初始化声音
		m_voice.value = saveData.getInstance().getSoundVolume();
	}
}
