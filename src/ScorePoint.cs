/*
 * Adds one point, and plays a clip if one is set, when a collider tagged Player enters this
 * trigger.
 */
using UnityEngine;

public class ScorePoint : MonoBehaviour 
{
	public AudioClip audioScored;

	void OnTriggerEnter2D (Collider2D collider)
	{
		if (collider != null && collider.tag != null && collider.tag == "Player") {
			Score.AddPoint ();

			if(audio != null && audioScored != null){
				audio.PlayOneShot (audioScored);			
			}
		}
	}
}
