/*
 * Quits the application when the first touch ends on this object, which is found by a main-camera
 * raycast up to 1000 units.
 */
using UnityEngine;

public class EndApplication : MonoBehaviour {
	// Update is called once per frame
	void Update () {
		if (Input.touchCount > 0) {
			if (Input.GetTouch (0).phase == TouchPhase.Ended) {
				Ray ray = Camera.main.ScreenPointToRay (Input.GetTouch (0).position);
				RaycastHit hit = new RaycastHit ();
				if (Physics.Raycast (ray, out hit, 1000f)) {
					GameObject hitObj = hit.collider.gameObject;
					if (hitObj == gameObject) {
						Application.Quit();
					}
				}
			}
		}
	}
}
