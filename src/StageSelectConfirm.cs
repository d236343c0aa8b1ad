/*
 * When a touch ends over this object, starts the chosen stage through StageSelectMother.moveScene,
 * which uses the stage and section already set.
 */
using UnityEngine;

public class StageSelectConfirm : MonoBehaviour {
	void Update () {
		if(Input.touchCount > 0 ){
			if(Input.GetTouch(0).phase == TouchPhase.Ended){
				Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
				RaycastHit hit = new RaycastHit();
				if(Physics.Raycast(ray, out hit, 1000)){
					GameObject hitobj = hit.collider.gameObject;
					if(hitobj==this.gameObject){
						GameObject.Find("Main Camera").GetComponent<StageSelectMother>().moveScene();
					}
				}
			}
		}
	}
}
