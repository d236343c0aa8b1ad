/*
 * Hides LicenseTable at Start and shows it again when the first touch ends on this object.
 */
using UnityEngine;

public class CallLicense : MonoBehaviour {
	private GameObject obj;

	// Use this for initialization
	void Start () {
		// The reference is kept in a field because GameObject.Find cannot find the table once it
		// has been deactivated.
		obj = GameObject.Find("LicenseTable");
		obj.SetActive (false);
	}

	// Update is called once per frame
	void Update () {
		if (Input.touchCount > 0) {
			if (Input.GetTouch (0).phase == TouchPhase.Ended) {
				Ray ray = Camera.main.ScreenPointToRay (Input.GetTouch (0).position);
				RaycastHit hit = new RaycastHit ();
				if (Physics.Raycast (ray, out hit, 1000f)) {
					GameObject hitObj = hit.collider.gameObject;
					if (hitObj == gameObject) {
						obj.SetActive (true);
					}
				}
			}
		}
	}
}
