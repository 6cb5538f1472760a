using UnityEngine;

/// <summary>
/// Tells whether the device can reach the internet; offline, it can tell the user with a pop-up.
/// </summary>
public class InternetConnectivity {

	public static bool isInternetReady(bool showMessage){
		if (Application.internetReachability == NetworkReachability.NotReachable) {
			if (showMessage) {
				new MobileNativeMessage ("Problem", "No internet connection.");
			}
			return false;
		}
		return true;
	}
}
