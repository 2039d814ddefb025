/*
 * Static values shared across scripts without needing an instance; nothing here changes them.
 */
using UnityEngine;

public class GlobalVariate : MonoBehaviour {
	
	//游戏结束， 是否开始读秒
	public static bool IsPrefectRuning = false;
	
	public static float delaytime = 11f;
	
	public static bool iscollider = false;
	
	public static bool iscollider_car = false;
	
	//是否要销毁小车
	public static bool Isdestroy_maycar = false;
	
	public static float musicVolume = 1.0f;
	
}
