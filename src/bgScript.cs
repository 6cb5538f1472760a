/*
 * Swaps the sky and ground sprites of this object's children, which are picked by name prefix,
 * between two background sets.
 */
using UnityEngine;

public class bgScript : MonoBehaviour
{

	public Sprite backgroundSky1;
	public Sprite backgroundSky2;
	public Sprite backgroundGround1;
	public Sprite backgroundGround2;

	// Use this for initialization
	void Start ()
	{
	}

	/// <summary>
	/// An id of 1 selects the second sprite of each pair; any other id selects the first. The
	/// search includes this object itself.
	/// </summary>
	public void changeBackground (int id)
	{
			Transform[] childs = gameObject.GetComponentsInChildren<Transform> ();
			foreach (Transform child in childs) {
				if (child.name.StartsWith ("bgSky")) {
					if (id == 1) {
						(child.renderer as SpriteRenderer).sprite = backgroundSky2;
					} else {
						(child.renderer as SpriteRenderer).sprite = backgroundSky1;
					}
				} else if (child.name.StartsWith ("bgGround")) {
					if (id == 1) {
						(child.renderer as SpriteRenderer).sprite = backgroundGround2;
					} else {
						(child.renderer as SpriteRenderer).sprite = backgroundGround1;
					}
				}
			}
	}

}
