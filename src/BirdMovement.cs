/*
 * Drives the flappy bird and holds the shared game state flags. The static started and dead flags
 * are read by other scripts. Update turns taps into a flap request or a fire request, FixedUpdate
 * applies forward force, the speed clamp, gravity and tilt, and the first collision sets dead.
 * After a 0.6 second death delay the score menu opens exactly once. Start also picks a random look
 * when the static changed flag has been cleared.
 */
using UnityEngine;
using System.Collections;

public class BirdMovement : MonoBehaviour
{
	/// <summary>
	/// Upward force added on the physics step after a flap request.
	/// </summary>
	public float flapSpeed = 100;
	public float forwardSpeed = 1;
	public bool godMode;
	/// <summary>
	/// Set in Update and consumed in FixedUpdate, so a tap between physics steps is not lost.
	/// </summary>
	private bool didFlap;
	public static bool dead;
	/// <summary>
	/// Seconds between the death and the opening of the game-over menu. Update counts it down only
	/// while dead.
	/// </summary>
	float deathCooldown = 0.6f;
	 
	public AudioClip audioSwing;
	public AudioClip audioCrash;
	public AudioClip audioGameOver;
	/// <summary>
	/// Seconds spent falling since the last flap. Above 0.3 the bird starts tilting nose-down.
	/// </summary>
	private float noFlapRotateDelay = 0;
	
	private Animator animator;

	public ScoreMenu scoreMenu;

	public static bool started;

	public GameObject body;
	public Sprite birdGreen;
	public Sprite birdBlue;
	public Sprite birdRed;
	public Sprite birdWhite;

	private bool triggerGameOver;

	/// <summary>
	/// changeOnRestart runs only while this is false, and it sets the flag back to true so the
	/// randomisation happens once each time it is cleared.
	/// </summary>
	public static bool changed = true;


	void Start()
	{
		// Sixteen layer pairs are excluded from collision. The last four pass true explicitly,
		// which is the default, so every pair is treated the same way.
		Physics2D.IgnoreLayerCollision(0, 10);
		Physics2D.IgnoreLayerCollision(11, 10);
		Physics2D.IgnoreLayerCollision(12, 11);
		Physics2D.IgnoreLayerCollision(11, 11);
		Physics2D.IgnoreLayerCollision(12, 9);
		Physics2D.IgnoreLayerCollision(11, 9);
		Physics2D.IgnoreLayerCollision(10, 9);
		Physics2D.IgnoreLayerCollision(12, 15);
		Physics2D.IgnoreLayerCollision(11, 15);
		Physics2D.IgnoreLayerCollision(13, 15);
		Physics2D.IgnoreLayerCollision(14, 15);
		Physics2D.IgnoreLayerCollision(10, 15);
		Physics2D.IgnoreLayerCollision(13, 11,true);
		Physics2D.IgnoreLayerCollision(13, 10,true);
		Physics2D.IgnoreLayerCollision(14, 10,true);
		Physics2D.IgnoreLayerCollision(14, 12,true);

		triggerGameOver = false;
		started = false;
		dead = false;
		animator = GetComponentInChildren<Animator>();
		if (animator  == null)
			if (Debug.isDebugBuild)
		Debug.LogError("Didn't find animator!");
		if (scoreMenu == null)
			if (Debug.isDebugBuild)
			Debug.LogError("Didn't find scoreMenu!");

		// Gravity stays off until the game starts, and FixedUpdate then raises it to 1.1.
		rigidbody2D.gravityScale = 0;

		changeOnRestart();
	}

	private void changeOnRestart(){
		if(!changed){
			changed = true;

			/*Change Background*/
			GameObject.FindGameObjectWithTag("BG").GetComponentInChildren<bgScript>().changeBackground(Random.Range(0,2));
					
			/*Change Birdcolor*/
			int rand = Random.Range(1,12);
			// Random.Range(1,12) yields 1..11, so green, red and white each get 3 of 11 values
			// (1-3, 4-6, 7-9) and blue gets 2 (10-11).
			if (rand<4)
				body.GetComponent<SpriteRenderer>().sprite = birdGreen;
			else
				if(rand<7)
					body.GetComponent<SpriteRenderer>().sprite = birdRed;
				else
					if(rand<10)
				    	body.GetComponent<SpriteRenderer>().sprite = birdWhite;
					else
				    	body.GetComponent<SpriteRenderer>().sprite = birdBlue;

						
			/*Change CameraColor*/
			Color randomColor;
			// Random.Range(1,10) yields 1..9, so each of the three background colours gets 3 of 9
			// values. Components are divided by 255 to give 0..1 channels.
			int rand2 = Random.Range(1,10);
			if (rand2<4)
				randomColor = new Vector4(78f,97f,133f)/255;
			else
				if(rand2<7)
					randomColor = new Vector4(241f,251f,177f)/255;
				else
					randomColor = new Vector4(177f,218f,251f)/255;

			Camera.main.backgroundColor = randomColor;
		}
	}

	void Update()
	{
		// remember user input
		if (dead) {

			// Counts down from 0.6 s. Once it reaches zero, triggerGameOver makes sure
			// triggerMenu(true) is called only once per death.
			deathCooldown -= Time.deltaTime;
			
			if(!triggerGameOver && deathCooldown<=0){
				scoreMenu.triggerMenu(true);
				triggerGameOver = true;
			}

		} else if (started) {
			// When any touch is present, mouse and keyboard input are ignored for that frame. Each
			// newly began touch is either a fire request, if it lands on a "fireBtn…" object, or a
			// flap request.
			if (Input.touchCount > 0) { 
				for (var i = 0; i < Input.touchCount; i++)
				{
					if (Input.touches [i].phase == TouchPhase.Began) { 
						if (isClickedObjLike ("fireBtn", Input.touches [i].position))
							Weapons.fire = true;
						else
							didFlap = true;
					}
				}
			} else {
				if (Input.GetMouseButtonDown (0)) {
					if (isClickedObjLike ("fireBtn", Input.mousePosition))
						Weapons.fire = true;
					else
						didFlap = true;
				} else {
					// The space key flaps only inside the editor.
					if (Application.isEditor && Input.GetKeyDown (KeyCode.Space)) {
						didFlap = true;
					}
				}
			}
		}
	}

	private bool isClickedObjLike(string objname, Vector3 pos){
		// A zero-length raycast from the touch's world point returns the collider under that
		// point. Matching uses StartsWith, so any object whose name begins with objname counts.
		RaycastHit2D hit = Physics2D.Raycast(new Vector2(Camera.main.ScreenToWorldPoint(pos).x,Camera.main.ScreenToWorldPoint(pos).y),Vector2.zero, 0f);
		if(hit.transform != null)
			return hit.transform.name.StartsWith(objname);


		return false;
	}

	void FixedUpdate()
	{
		if (dead) {
			return;
		}

		rigidbody2D.AddForce (Vector2.right * forwardSpeed);

		// Caps speed at 4 and then restores the horizontal component, so only vertical speed is
		// effectively limited. For example, (3,4) has magnitude 5, is clamped to (2.4,3.2), and
		// becomes (3,3.2).
		Vector2 vel = Vector2.ClampMagnitude (rigidbody2D.velocity, 4);
		vel.x = rigidbody2D.velocity.x; // retain forward speed
		rigidbody2D.velocity = vel;

		// Before the game starts, the bird only drifts forward and keeps replaying the flap
		// animation. Gravity and input are not yet applied.
		if (!started) {
			if(!animator.IsInTransition(0))
				animator.SetTrigger ("doFlap");
			return;
		}

		if (rigidbody2D.gravityScale == 0) {
			rigidbody2D.gravityScale = 1.1f;
		}

		if (didFlap) {
			rigidbody2D.AddForce (Vector2.up * flapSpeed);

			audio.PlayOneShot (audioSwing);
			animator.SetTrigger ("doFlap");

			didFlap = false;
			noFlapRotateDelay = 0;

		} else {
			// Without a flap, a small downward push of 0.2 × forwardSpeed is added on top of
			// gravity.
			rigidbody2D.AddForce (Vector2.up * -forwardSpeed * 0.2f);
		}

		if (noFlapRotateDelay > 0.3f) {
			// rotate player pack toward horizontal
			float rotate = Mathf.Lerp (0, -90, -rigidbody2D.velocity.y / 1.5f);
			transform.rotation = Quaternion.Slerp (transform.rotation, Quaternion.Euler (0, 0, rotate), 4 * Time.deltaTime); 
		} else if (rigidbody2D.velocity.y < 0) {
			// delay rotation after flap, and wait for downward movement
			noFlapRotateDelay += Time.deltaTime;
		} else {
			// rotate body pack to vertical
			transform.rotation = Quaternion.Slerp (transform.rotation, Quaternion.Euler (0, 0, 20), 7 * Time.deltaTime);
		}
	}

	/// <summary>
	/// The death trigger fires on every collision, but the crash sound and flash play only on the
	/// first one, because dead is checked before it is set.
	/// </summary>
	void OnCollisionEnter2D(Collision2D collision)
	{
		if (!godMode) {
			animator.SetTrigger("doDeath");

			if(!dead){
				audio.PlayOneShot (audioCrash);
				StartCoroutine(crashFlash ());
			}

			dead = true;
		}
	}

	/// <summary>
	/// Shows the first child of the "Flash" object for 0.1 s, then plays the game-over sound 0.2 s
	/// later.
	/// </summary>
	private IEnumerator crashFlash(){
		GameObject flashBox = GameObject.FindWithTag("Flash");
		GameObject flash = flashBox.transform.GetChild(0).gameObject;

		if (flash!=null) {
			flash.SetActive(true);
			yield return new WaitForSeconds(0.1f);
			flash.SetActive(false);
			yield return new WaitForSeconds(0.2f);
			audio.PlayOneShot (audioGameOver);
		}
	}
}
