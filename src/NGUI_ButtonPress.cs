/*
 * Turns holding and releasing an NGUI button into steering and braking input, choosing the action
 * by the button's name. OnPressed and OnReleased flip a flag that Update reads every frame.
 */
using UnityEngine;

public class NGUI_ButtonPress : MonoBehaviour
{
		private UIButton button;//一个button
		private bool pressed = false;//判断是否按下
		private energyControl Player;//车自己
		private float presstime = 0;//按下的时间

		private void Start ()
		{
				button = GetComponent<UIButton> ();//获得button
				Player = (energyControl)GameObject.FindGameObjectWithTag ("Player").GetComponent ("energyControl");


		}


		private void Update ()
		{
				if (pressed) {
						presstime += Time.deltaTime;//开启计时
						
						if (button.name == "Button-Right") {
								PowerEngine.getInstance ()._ishorizontal = 1.0f;//右移
						} else if (button.name == "Button-Left") {
								PowerEngine.getInstance ()._ishorizontal = -1.0f;//左移
						} else if (button.name == "Button-Shift" || button.name == "Button-Shift-Left" || button.name == "Button-Shift-Right") {
								// Shift buttons brake only after being held for more than 0.5 s,
								// which is about 30 frames at 60 fps. Braking also cancels the
								// drift and clears both energy flags.
								if (presstime > 0.5f) {//长按0.5秒下开启刹车
										PowerEngine.isDrifting = false;
										Player.energy_first = false;
										Player.energy_second = false;
										Player.gameObject.SendMessage ("BrakeCar", true);
								}
						}
				} else {
						presstime = 0f;//归零计时
				}
		}

		public void OnPressed ()//按下判断方法
	{

				pressed = true;
		}

		public void OnReleased ()//未按下判断方法
	{
				pressed = false;
				// Releasing any of these buttons clears the horizontal input, and a shift button
				// also sends BrakeCar false.
				PowerEngine.getInstance ()._ishorizontal = 0;
				if (button.name == "Button-Shift" || button.name == "Button-Shift-Left" || button.name == "Button-Shift-Right") {
						Player.gameObject.SendMessage ("BrakeCar", false);
						
				}
		}

}
