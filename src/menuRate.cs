/*
 * After the button's press animation, opens the app's market page and then calls
 * FreeCoin.freeCoin.
 */
using UnityEngine;
using System.Collections;

public class menuRate : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	
	}

	private void OnMouseUp ()
	{
		StartCoroutine (delayedMethod ());
	}

	IEnumerator delayedMethod ()
	{

		Vector3 pos = gameObject.transform.position;
		pos.y -= 0.05f;
		gameObject.transform.position = pos;
		Camera.main.audio.PlayOneShot (Resources.Load<AudioClip> ("swooshing"));
		yield return new WaitForSeconds (0.2f);
		pos.y += 0.05f;
		gameObject.transform.position = pos;
		yield return new WaitForSeconds (0.2f);
		rate (StartGame.bundleId, StartGame.iOSappId);
		
		FreeCoin.freeCoin (0);
	}

	/// <summary>
	/// Builds a market URL from androidId and hands it to Application.OpenURL.
	/// </summary>
	private void rate (string androidId, string iosId)
	{
		Application.OpenURL ("market://details?id=" + androidId);
	}
}
