/*
 * Pushes a bullet forward along its z rotation and destroys it when it leaves the screen or hits
 * anything.
 */
using UnityEngine;

public class bulletScript : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		// A force of 80 is added every frame, so the bullet keeps speeding up.
		Vector3 relativeForceToApply = Quaternion.AngleAxis (transform.rotation.eulerAngles.z, Vector3.forward) * Vector3.right * 80;
		rigidbody2D.AddForce (relativeForceToApply);
	}

	void OnBecameInvisible ()
	{
		DestroyObject (gameObject);
	}

	void OnCollisionEnter2D (Collision2D collision)
	{
		// Only a visible bullet that hits a collider named ColliderBig hides the plant that
		// collider belongs to.
		if (gameObject.renderer.isVisible && collision.collider.name.StartsWith ("ColliderBig")) {
			collision.collider.gameObject.transform.parent.GetComponent<PlantScript> ().animHide ();
		}
		DestroyObject (gameObject);
	}
}
