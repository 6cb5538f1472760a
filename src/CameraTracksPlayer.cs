/*
 * Moves the camera to follow the player horizontally, 0.5 units ahead, while the bird is alive.
 * After death it shakes the main camera once per frame for 15 frames and then returns it to the
 * position captured on the first shake frame.
 */
using UnityEngine;

public class CameraTracksPlayer : MonoBehaviour {
		private Transform player;
		/// <summary>
		/// Frames of shake left. Start sets it to 15, which is the value that triggers capturing
		/// the rest position.
		/// </summary>
		private float shake = 10.0f;
		Vector3 shakePosition =  Vector3.zero;
		void Start () {
				GameObject obj = GameObject.FindGameObjectWithTag ("Player");
				if (obj == null) {
						if (Debug.isDebugBuild)
								Debug.LogError ("Couldn't find an object with tag 'Player'!");
						return;
				}
				player = obj.transform;
				shake = 15;
		}
		void Update () {
			if (!BirdMovement.dead) {
					if (player != null) {
							Vector3 camPosition = transform.position;
							camPosition.x = player.position.x +.5f;
							transform.position = camPosition;

					}
			} else {
					if (shake > 0) {
							Vector3 camPosition = Camera.main.transform.localPosition;
							if (shake == 15)
									shakePosition = camPosition;
							// Even counts nudge y and odd counts nudge x by sin(shake)/20. Each
							// nudge starts from the already moved position, so the offsets
							// accumulate. For example, 15 moves x and 14 moves y.
							if (shake % 2 == 0) {
									camPosition.y += Mathf.Sin (shake) / 20;
							} else {
									camPosition.x += Mathf.Sin (shake) / 20;
							}
							Camera.main.transform.localPosition = camPosition;
							shake--;
					} else {
							shake = 0;
							if (player != null) {
									transform.position = shakePosition;
							}
					}
			}


		}

}
