/*
 * Reloads scene 0 after the button's press animation.
 */
using UnityEngine;
using System.Collections;

public class menuPlay : MonoBehaviour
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
		// The static flag is reset before the scene loads, since statics survive LoadLevel.
		BirdMovement.changed = false;
		Application.LoadLevel (0);
	}

}
