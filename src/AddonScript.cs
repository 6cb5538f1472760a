/*
 * Applies cosmetic loadouts to the player character. It finds the tagged gun, muzzle-flash,
 * glasses and beard objects in the scene on each call and changes their sprites, local offsets and
 * collider boxes to match the item id. Each gun id also passes a weapon number and flag to the
 * Weapons component. Ids that match no branch leave everything unchanged.
 */
using UnityEngine;

public class AddonScript : MonoBehaviour {

		public Sprite gunDefault;
		public Sprite gunGolden;
		public Sprite gunAK;
		public Sprite gunMG;
		public Sprite gunMachine;
		public Sprite glassesDefault;
		public Sprite glassesSilver;
	
		void Start()
		{
			
		}

		/// <summary>
		/// Looks up the Weapons component and the "Gun" and "FireAnim" tagged objects on every
		/// call. Each recognised id then sets the sprite, gun offset, flash offset, collider and
		/// weapon config together. "goldengun" and "defaultgun" share the same layout and config(1,
		/// id, false) and differ only in sprite.
		/// </summary>
		public void changeGun(string itemId)
		{
				Weapons weaponsScript = FindObjectOfType<Weapons>();
				GameObject Gun = GameObject.FindGameObjectWithTag("Gun");
				GameObject FireAnim = GameObject.FindGameObjectWithTag("FireAnim");
				if (itemId == "goldengun") {
						Gun.GetComponent<SpriteRenderer>().sprite = gunGolden;
						changeLocalPosition(Gun.transform,-0.028f,0.060f,-4);
						changeLocalPosition(FireAnim.transform,0.245f,0.082f,0);
						changeBoxColliderSize(Gun, 0.41f, 0.24f, 0, 0);
						weaponsScript.config(1, itemId, false);
				} else if (itemId == "ak47") {
						Gun.GetComponent<SpriteRenderer>().sprite = gunAK;
						changeLocalPosition(Gun.transform,-0.028f,0.060f,0);
						changeLocalPosition(FireAnim.transform,0.395f,0.079f,0);
						changeBoxColliderSize(Gun, 0.71f ,0.20f ,0.09f, 0.04f);
						weaponsScript.config(2, itemId, true);
				} else if (itemId == "mg") {
						Gun.GetComponent<SpriteRenderer>().sprite = gunMG;
						changeLocalPosition(Gun.transform,-0.068f,0.0524f,0);
						changeLocalPosition(FireAnim.transform,0.467f,0.083f,0);
						changeBoxColliderSize(Gun, 0.68f ,0.20f ,0.09f, 0.07f);
						weaponsScript.config(3, itemId, true);
				} else if (itemId == "machine") {
						Gun.GetComponent<SpriteRenderer>().sprite = gunMachine;
					// Like the golden and default guns, this one sets z to -4. The ak47 and mg set
					// it to 0.
					changeLocalPosition(Gun.transform,-0.1f,0.0830f,-4);						
						changeLocalPosition(FireAnim.transform,0.469f,0.0485f,0);
						changeBoxColliderSize(Gun, 0.68f ,0.20f ,0.09f, 0.07f);
						// The machine gun is configured as weapon 5 with the flag true, as are the
						// ak47 (2) and mg (3).
						weaponsScript.config(5, itemId, true);
				} else if (itemId == "defaultgun") {
						Gun.GetComponent<SpriteRenderer>().sprite = gunDefault;
						changeLocalPosition(Gun.transform,-0.028f,0.060f,-4);
						changeLocalPosition(FireAnim.transform,0.245f,0.082f,0);
					changeBoxColliderSize(Gun, 0.41f, 0.24f, 0, 0);
						weaponsScript.config(1, itemId, false);

				}
		}

		/// <summary>
		/// Only "glass" and "defaultglass" change the sprite. Any other id leaves the current
		/// glasses as they are.
		/// </summary>
		public void changeGlasses(string itemId)
		{
				GameObject Glass = GameObject.FindGameObjectWithTag("Glasses");
				if (itemId == "glass") {
						Glass.GetComponent<SpriteRenderer>().sprite = glassesSilver;
				} else if (itemId == "defaultglass") {
						Glass.GetComponent<SpriteRenderer>().sprite = glassesDefault;
				}
		}

		/// <summary>
		/// Unlike the glasses, any id other than "beard" hides the beard by disabling its renderer
		/// rather than swapping a sprite.
		/// </summary>
		public void changeBeard(string itemId)
		{
		GameObject Beard = GameObject.FindGameObjectWithTag("Beard");
				if (itemId == "beard") {
				Beard.GetComponent<SpriteRenderer>().enabled = true;
				} else {
				Beard.GetComponent<SpriteRenderer>().enabled = false;
				}
		}

/// <summary>
/// Returns the first transform, in GetComponentsInChildren order, whose name matches exactly, or
/// null when none does. The search includes fromGameObject itself and skips inactive children.
/// </summary>
public static GameObject getChildGameObject(GameObject fromGameObject, string withName) {
          
Transform[] ts = fromGameObject.transform.GetComponentsInChildren<Transform>();
          
foreach (Transform t in ts)if (t.gameObject.name == withName) return t.gameObject;
           return null;
    }

		public void changeBoxColliderSize(GameObject obj,float x,float y, float centerX, float centerY)
		{
			// The center is set before the size. Guns with a 0,0 center keep the box centred on
			// the sprite.
			BoxCollider2D box = (BoxCollider2D)obj.collider2D;
			box.center = new Vector2(centerX, centerY);
			box.size = new Vector2(x,y);         
		}

		/// <summary>
		/// Overwrites all three local coordinates, so the z passed also sets the draw depth
		/// relative to the parent.
		/// </summary>
		public static void changeLocalPosition(Transform transform,float x,float y, float z)
		{
				Vector3 localPosition = transform.localPosition;
				localPosition.x = x;
				localPosition.y = y;
				localPosition.z = z;
				transform.localPosition = localPosition;
		}



}
