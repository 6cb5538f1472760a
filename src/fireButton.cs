/*
 * Shows the fire animation for a short time after a shot, timed through the static deltaTimeStop,
 * and hides the button and the animation once the bird is dead.
 */
using UnityEngine;

public class fireButton : MonoBehaviour
{
	public static float deltaTimeStop = 0;
	private GameObject fireAnimGameObject;

	void Start ()
	{
		fireAnimGameObject = GameObject.FindGameObjectWithTag ("FireAnim");
		fireAnimGameObject.renderer.enabled = false;
		deltaTimeStop = 0;
	}

	// Update is called once per frame
	void Update ()
	{
		if (BirdMovement.dead) {
			if (gameObject.renderer.enabled) {
				gameObject.renderer.enabled = false;
				fireAnimGameObject.renderer.enabled = false;
				
				deltaTimeStop = 0;
			}
		}

		// A value above 0 means a flash is running. Weapons sets it to 0.01 and each frame adds
		// its time, so the flash lasts until the value passes 0.2, roughly 0.19 s.
		if (deltaTimeStop > 0) {
			deltaTimeStop += Time.deltaTime;
			if (deltaTimeStop > 0.2f) {
				fireAnimGameObject.renderer.enabled = false;
				deltaTimeStop = 0;
			} else {
				if (!fireAnimGameObject.renderer.enabled) {
					fireAnimGameObject.renderer.enabled = true;
				}
			}
		}
	}
}
