/*
 * Sends a finished tap to the handlers on the tapped object. When the first touch ends, a
 * 1000-unit raycast from the main camera picks the object. Move is then called on its
 * GUICallObject, GUISceneMove, InactiveSelf, ResumeMove and DeleteSelf, whichever it has.
 */
using UnityEngine;

public class GetSelected : MonoBehaviour {
	
	// Update is called once per frame
	void Update () {
		if(Input.touchCount > 0){
			if(Input.GetTouch(0).phase == TouchPhase.Ended){
				Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
				RaycastHit hit = new RaycastHit ();
				
				
				if (Physics.Raycast (ray, out hit, 1000)) {
					GameObject g = hit.collider.gameObject;
					
					// The checks are independent, so an object with several of these components
					// triggers each of them in this order.
					GUICallObject callObj = g.GetComponent(typeof(GUICallObject)) as GUICallObject;
					if (callObj != null) {
						callObj.Move();
					}
					
					GUISceneMove sceneMove = g.GetComponent(typeof(GUISceneMove)) as GUISceneMove;
					if (sceneMove != null) {
						sceneMove.Move();
					}
					
					InactiveSelf inactive = g.GetComponent (typeof(InactiveSelf)) as InactiveSelf;
					if (inactive != null) {
						inactive.Move();
					}
					
					ResumeMove resume = g.GetComponent (typeof(ResumeMove)) as ResumeMove;
					if (resume != null) {
						resume.Move();
					}
					
					DeleteSelf delete = g.GetComponent (typeof(DeleteSelf)) as DeleteSelf;
					if (delete != null) {
						delete.Move();
					}
				}
			}
		}
	}
}
