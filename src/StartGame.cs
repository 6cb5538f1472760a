/*
 * Sets a 60 frame target and locks the orientation, landscape for tablets and portrait otherwise.
 * It stores the result in the static isTablet for other scripts.
 */
using UnityEngine;

public class StartGame : MonoBehaviour {
	public static bool isTablet;
	public static string iOSappId = "APP_STORE_ID";
	public static string bundleId = "dratevio.game.flaboom";

	// Use this for initialization
	void Start () {
		Application.targetFrameRate = 60;
		if (IsTablet()) {
			Screen.orientation = ScreenOrientation.Landscape;
		} else {
			Screen.orientation = ScreenOrientation.Portrait;
		}
	}

	bool IsTablet() {
		if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android) {
			// A dpi below 1 is treated as unknown and counts as a phone, as does any platform
			// other than iPhone or Android.
			if(Screen.dpi < 1) 
			{
				isTablet = false;
				return false;
			}
			
			float screenWidth  = Screen.width  / Screen.dpi;
			float screenHeight = Screen.height / Screen.dpi;
			
			// Gives the screen diagonal in inches. Example: 1536 by 2048 pixels at 264 dpi gives
			// about 9.7, which counts as a tablet.
			double size = Mathf.Sqrt(Mathf.Pow(screenWidth, 2) + Mathf.Pow(screenHeight, 2));
			
			if (size >= 6) {
				isTablet = true;
				return true;
			} else {
				isTablet = false;
				return false;
			}
		} else {
			isTablet = false;
			return false;
		}
	}


}
