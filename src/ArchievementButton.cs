/*
 * Opens the achievements screen when the first touch ends on this object's own collider, found by
 * a 1000-unit raycast from the main camera.
 */
using UnityEngine;

public class ArchievementButton : MonoBehaviour {

	// Update is called once per frame
	void Update () {
		if(Input.touchCount > 0){
			if(Input.GetTouch(0).phase == TouchPhase.Ended){
				Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
				RaycastHit hit = new RaycastHit ();
				
				
				if (Physics.Raycast (ray, out hit, 1000)) {
					GameObject g = hit.collider.gameObject;
					if(g == gameObject){
						// The tap is ignored if no object named GameServiceManager is active.
						if(GameObject.Find("GameServiceManager") != null)
							GameObject.Find("GameServiceManager").GetComponent<GameServiceManager>().ShowAchievements();
					}
				}
			}
		}
	}
}
