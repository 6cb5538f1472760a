/*
 * Fires a burst of bullets, one per frame, whenever another script sets the static fire flag. Each
 * bullet is offset sideways from the template bullet by its index times distance, and a shot sound
 * chosen by gun is played. config sets the burst size, the gun and whether the sound plays once
 * per burst.
 */
using UnityEngine;

public class Weapons : MonoBehaviour
{
	public GameObject bullet;
	public static bool fire;
	public AudioClip audioFire;
	public AudioClip audioAk47;
	public AudioClip audioMg;
	public AudioClip audioMachineGun;
	private int i;

	private int bulletsCount = 1;
	private float distance = 0.2f;
	private string gun = string.Empty;

	private bool playOnce;
	private bool playedOnce;

	void Start ()
	{
		fire = false;
	}

	void Update ()
	{
		if (fire) {
			// Restarts the muzzle-flash timer that fireButton counts up.
			fireButton.deltaTimeStop = 0.01f;
			GameObject fireBall = Instantiate (bullet, new Vector3 (bullet.transform.position.x + (i * distance), bullet.transform.position.y, bullet.transform.position.z), bullet.transform.parent.rotation) as GameObject;
			fireBall.SetActive (true);
			

			GUIUtility.hotControl = 0;
			// With playOnce false the sound plays for every bullet; with it true, only for the
			// first bullet of a burst.
			if (!playedOnce || !playOnce) {
				if (gun == "ak47") {
					gameObject.transform.parent.audio.PlayOneShot (audioAk47);
					playedOnce = true;
				} else if (gun == "mg") {
					gameObject.transform.parent.audio.PlayOneShot (audioMg);
					playedOnce = true;
				} else if (gun == "machine") {
					gameObject.transform.parent.audio.PlayOneShot (audioMachineGun);
					playedOnce = true;
				} else {
					gameObject.transform.parent.audio.PlayOneShot (audioFire);
					playedOnce = true;
				}
			}
			// With bulletsCount 3, bullets appear at offsets 0, 0.2 and 0.4 over three frames, and
			// then the burst ends and resets.
			if (++i >= bulletsCount) {
				fire = false;
				playedOnce = false;
				i = 0;
			}
		}
	}

	public void config (int bulletsCount, string gun, bool playOnce)
	{
		this.bulletsCount = bulletsCount;
		this.gun = gun;
		this.playOnce = playOnce;
	}
}
