/*
 * Places a plant on a pipe, sways it up and down while it is shown, and switches its child's
 * renderer and all child colliders on for show and off for hide. addPlantToPipe must run first,
 * because calcPlantPosition finds the child Transform that show, hide and resetPosition use.
 * animHide disables the colliders at once, gives one coin, and hides the plant after 2.5 seconds.
 */
using UnityEngine;
using System.Collections;

public class PlantScript : MonoBehaviour {

	public int direction;
	private bool isUp;
	private bool isShow = false;

	private Transform childGameObject;

	private int defaultPosY;
	private int defaultPosX;

	private float t;
	private float upDown;

	private Animator animator;
	// Use this for initialization
	void Start () {
		direction = 1;
	}
	
	/// <summary>
	/// While shown, the plant moves by the previous step's offset. t then advances by a random step
	/// that drifts forward on average, so the plant sways on a sine curve by at most 0.01 units per
	/// step. While hidden, t is folded back into the range 0 to 5.
	/// </summary>
	void FixedUpdate () {
		if(BirdMovement.started){
			if(isShow){
				transform.Translate(new Vector3(0,1,0) * upDown);
				t += Random.Range(-0.05f,0.1f);
				upDown = Mathf.Sin(t) / 100; 
			}else{
				if(t > 5){
					t = Random.Range(0f,5f);
				}
			}
		}
	}

	public void show(){	
		isShow = true;
		childGameObject.renderer.enabled = true;
		foreach (Collider2D col in gameObject.GetComponentsInChildren<Collider2D>())
		{
			col.enabled = true;
		}
		resetPosition();
	}

	public void resetPosition(){
		childGameObject.localPosition = new Vector3(0, 0, 0);
		// Upper plants have their child turned upside down; lower plants keep the identity
		// rotation.
		if(isUp){
			childGameObject.localRotation = Quaternion.Euler(0, 180, 180);
		}else{
			childGameObject.localRotation = Quaternion.Euler(0, 0, 0);
		}	
	}

	public void animHide(){
		StartCoroutine(delayedHide());
	}

	/// <summary>
	/// Colliders are disabled before the coin is given, so the plant cannot be hit again during the
	/// 2.5 second wait. A failed GiveItem is logged only in debug builds, and the plant still
	/// hides.
	/// </summary>
	IEnumerator delayedHide()
	{
		childGameObject.animation.Play();
		foreach (Collider2D col in gameObject.GetComponentsInChildren<Collider2D>())
		{
			col.enabled = false;
		}
		
		try{
			Soomla.Store.StoreInventory.GiveItem ("coin", 1);
		}catch (System.Exception e) {
			if (Debug.isDebugBuild) {
				Debug.Log (e);
			}
		}	

		yield return new WaitForSeconds(2.5f);
		hide();
		childGameObject.animation.Stop();
	}
	

	public void hide(){
		isShow = false;
		childGameObject.renderer.enabled = false;
		foreach (Collider2D col in gameObject.GetComponentsInChildren<Collider2D>())
		{
			col.enabled = false;
		}
		resetPosition();

	}


	public void addPlantToPipe(GameObject pipe, string prefLab, int pipeIndex){
		Transform parent = pipe.GetComponentsInChildren<Transform>()[pipeIndex];

		gameObject.transform.parent = parent;

		// The name prefix alone decides isUp; direction -1 flips the half-height offset in
		// calcPlantPosition.
		isUp = name.StartsWith ("enemy_plant_up");
		if(isUp){
			direction = -1;
		}
		calcPlantPosition ();	
	}

	/// <summary>
	/// Example: a parent at y 2 with a collider height of 4 gives y 4.5 for a lower plant and -0.5
	/// for an upper plant, whose direction is -1. The parent must have a Collider2D.
	/// </summary>
	public void calcPlantPosition(){
		Transform parent = gameObject.transform.parent;
		Vector3 position = parent.transform.position;
		position.z = -1;
		position.x -= 0.05f;
		position.y += parent.collider2D.bounds.size.y /2 * direction;	
		if(!isUp){
			position.y += 0.5f;
		}else{
			position.y -= 0.5f;
		}
		gameObject.transform.position = position; 
		childGameObject =gameObject.GetComponentsInChildren<Transform>()[1];
	}
}
