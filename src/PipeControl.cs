using UnityEngine;

public class PipeControl : MonoBehaviour {

		bool init;
		// Use this for initialization
		void Start () {
		
		}
	
		// Update is called once per frame
		void Update () {

				// Runs once, on the first frame after start, and snaps the pipe's x to the
				// camera's x.
				if (!init && BirdMovement.started) {
						init = true;
					Vector3 pos = transform.position;
					pos.x = Camera.main.transform.position.x;
					transform.position = pos;
			}
	}
}
