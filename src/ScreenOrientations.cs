/*
 * Places this object once, at a fraction of the screen size converted to world space 5 units from
 * the main camera, then shows its renderer.
 */
using UnityEngine;

public class ScreenOrientations : MonoBehaviour {
	public float widthTabletPercent;
	public float widthPercent;
	public float heightPercent;
	private bool init;
	// Use this for initialization
	void Start () {
		init = false;
	}

	void OnGUI() {
		// Waits until the screen matches the device class: portrait on phones, landscape on
		// tablets, any orientation in the editor. Until then, every OnGUI call tries again.
		if (!init) {
			if (Application.isEditor || 
			    	(!StartGame.isTablet && Screen.height >= Screen.width) || 
					(StartGame.isTablet && Screen.height <= Screen.width)) {

				 if(StartGame.isTablet){
					Vector3 pos = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width * widthTabletPercent, Screen.height * heightPercent, 5));
					this.gameObject.transform.position = pos;
				 }else{
					Vector3 pos2 = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width * widthPercent, Screen.height * heightPercent, 5));
					this.gameObject.transform.position = pos2;
				 }	
					init = true;
					this.gameObject.renderer.enabled = true;
			}
		}
	}
}
