/*
 * Handles the leaderboard button. A press plays a short press animation and then either signs in
 * with Play Games or, once signed in, shows the leaderboard. The static gameCenterLoggedIn flag
 * tracks the sign-in, and PlayerPrefs records that the service has been used.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GooglePlayGames;

public class menuGameCenter : MonoBehaviour
{

	/// <summary>
	/// Blocks overlapping presses until the coroutine has finished.
	/// </summary>
	bool clicked = false;

	public static bool gameCenterLoggedIn = false;

	// Use this for initialization
	void Start ()
	{
		clicked = false;
	}

	private void callGC ()
	{
		if (!gameCenterLoggedIn) {
			GooglePlayGames.PlayGamesPlatform.Instance.Authenticate (ProcessAuthentication);
			
			// In the editor the sign-in is treated as successful at once.
			if (Application.isEditor) {
				ProcessAuthentication (true);
			}
		} else {
			showLeaderBoard ();
		}
	}

	private void showLeaderBoard ()
	{
		try {
			PlayGamesPlatform.Instance.SetDefaultLeaderboardForUI ("YOUR_LEADERBOARD_ID");
			PlayGamesPlatform.Instance.ShowLeaderboardUI ();
		} catch (System.Exception) {
			// Clearing the flag makes the next press try to sign in again.
			gameCenterLoggedIn = false;
		}
		
	}

	private void OnMouseUp ()
	{
		StartCoroutine (delayedMethod ());
	}

	IEnumerator delayedMethod ()
	{
		if (!clicked) {
			clicked = true;
			
			Vector3 pos = gameObject.transform.position;
			// The button dips 0.05 units for 0.2 s and rises back for 0.2 s before acting.
			pos.y -= 0.05f;
			gameObject.transform.position = pos;

			Camera.main.audio.PlayOneShot (Resources.Load<AudioClip> ("swooshing"));
			yield return new WaitForSeconds (0.2f);
			
			pos.y += 0.05f;
			gameObject.transform.position = pos;
			yield return new WaitForSeconds (0.2f);

			callGC ();
			
			clicked = false;
		}
	}


	void ProcessAuthentication (bool success)
	{
		if (success) {
			usesGameCenter ();

			if (Debug.isDebugBuild)
				Debug.Log ("Authenticated");

			// On first sign-in the score is saved before the leaderboard is shown; the flag is set
			// first, so a leaderboard that fails to show clears it again.
			if (!gameCenterLoggedIn) {
				gameCenterLoggedIn = true;
				ScoreMenu.saveScore ();
				showLeaderBoard ();
			}
		} else {
			gameCenterLoggedIn = false;
		}
	}

	public static void usesGameCenter ()
	{
		// Stores 1 under usesGameCenter; isGameCenterUsed checks for that same value.
		PlayerPrefs.SetInt ("usesGameCenter", 1);
	}

	public static bool isGameCenterUsed ()
	{
		return PlayerPrefs.GetInt ("usesGameCenter") == 1;
	}
}
