/*
 * Plays the splash intro once per app run and sets up sign-in and ads. On the first load, if
 * online, it starts Google Play Games sign-in and creates a hidden top banner. It then fades the
 * logo in and reveals two child parts, and finally deactivates the intro's parent and restores
 * normal time. The static initOnce flag makes later scene loads skip the intro at once. showBanner
 * and hideBanner use the shared bannerView and track visibility in adShown.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GooglePlayGames;
using GoogleMobileAds.Api;


public class Intro : MonoBehaviour {
	
		public float delayTime = 5.0f; // Duration of fade.
		private static bool initOnce = false;
		static BannerView bannerView;
		static bool adShown = false;
		public bool adProductiv=false;


	
		IEnumerator Start()
		{
				QualitySettings.vSyncCount = 0;
				Application.targetFrameRate = 60;

				// WaitForSeconds runs on scaled time, so at 0.8 each 5 s wait lasts 6.25 real
				// seconds.
				Time.timeScale = 0.8f;


				if (!initOnce) {
						gameObject.renderer.enabled = true;



						if (InternetConnectivity.isInternetReady (true)) {
								/*init GPGS*/
								if (menuGameCenter.isGameCenterUsed ()) {
										GooglePlayGames.PlayGamesPlatform.Instance.Authenticate (ProcessAuthentication);
								}

								/*Only open Banner, if a connection is available */
								try {
										RequestBanner ();
										hideBanner ();
								} catch (Exception) {
										bannerView = null;
								}
						}
						yield return new WaitForSeconds (delayTime);
						showChildrenByName ("child1", true);
						yield return new WaitForSeconds (delayTime / 2f);
						showChildrenByName ("child2", true);

						// Set before the final wait, so a reload during that wait already skips
						// the intro.
						initOnce = true;
						yield return new WaitForSeconds (delayTime);
						gameObject.transform.parent.gameObject.SetActive (false);
						Time.timeScale = 1;
				} else {
						gameObject.transform.parent.gameObject.SetActive (false);
						Time.timeScale = 1;
				}

        

		}

		private void ProcessAuthentication (bool success) {
				if (success) {
						menuGameCenter.usesGameCenter ();
						if (Debug.isDebugBuild) {
								Debug.Log ("Authenticated");
						}
						menuGameCenter.gameCenterLoggedIn = true;
						
				}
				else {
						if (Debug.isDebugBuild) {
								Debug.Log ("Failed to authenticate");
						}
						menuGameCenter.gameCenterLoggedIn = false;
						
				}

		}


		/// <summary>
		/// Switches the renderer of every active descendant with this exact name, including this
		/// object itself.
		/// </summary>
		public void showChildrenByName (String name, bool render)
		{
				Transform[] trans = gameObject.GetComponentsInChildren<Transform> ();

				foreach (Transform t in trans) {
						if( t.name.Equals(name)) {
								t.renderer.enabled = render;
						}
				}
		}
	
		public void Update() 
		{
				// Fades alpha in with scaled time. For example, at Time.time 2.5 with delayTime 5
				// the alpha is 0.5, and it stops updating once it reaches delayTime.
				if(Time.time <delayTime)
					renderer.material.color = new Color(1,1,1, Time.time/delayTime);
		}


		private void RequestBanner()
		{

				string adUnitId = "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX";

				// Create a smart banner at the top of the screen.
				if(adUnitId!=null){
						bannerView = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Top);
						bannerView.LoadAd(createAdRequest());
				}else
						bannerView = null;

		}



		private AdRequest createAdRequest(){


				// When adProductiv is off, the listed devices are registered as test devices.
				if (adProductiv == false) {
						Debug.Log ("ads in testmode");
						return new AdRequest.Builder ()
								.AddTestDevice ("SIMULATOR")
								.AddTestDevice ("TEST_DEVICE_ID_1")
								.AddTestDevice ("TEST_DEVICE_ID_2")
								.AddTestDevice ("TEST_DEVICE_ID_3")
								.Build ();
				} else {
						return new AdRequest.Builder ().Build ();
				}
		}


		public static void showBanner(){		
				// adShown keeps Show from being called again until hideBanner resets it.
				if (bannerView != null && adShown == false) {
						bannerView.Show();
						adShown = true;
				}

		}
	
		public static void hideBanner(){
				if (bannerView != null) {
						bannerView.Hide();
						adShown = false;
				}

		}

	
}
