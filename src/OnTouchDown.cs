/*
 * Lets touch screens trigger OnMouseDown handlers. For each touch that begins, it casts a 3D ray
 * from the main camera and sends OnMouseDown to the first collider hit.
 */
using UnityEngine;

public class OnTouchDown : MonoBehaviour {
	
		void Update() {
				RaycastHit hit;
				
				// Screen Touches
				for(int i = 0; i < Input.touchCount; ++i) {
						if (Input.GetTouch(i).phase.Equals(TouchPhase.Began)) {
								
								// Construct a ray from the current touch coordinates
								Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(i).position);
								                                                            
								if (Physics.Raycast (ray, out hit)) {
										hit.transform.gameObject.SendMessage("OnMouseDown");
								}
						}
				}
		}

}
