/*
 * When a touch ends and a ray from the main camera hits this object within 1000 units, records num
 * as the section and then opens the confirm panel. The order matters because the panel's create
 * reads that section.
 */
using UnityEngine;

public class SetSection : MonoBehaviour {
	
	public int num;
	
	void Update () {
		if(Input.touchCount > 0 ){
			if(Input.GetTouch(0).phase == TouchPhase.Ended){
				Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
				RaycastHit hit = new RaycastHit();
				if(Physics.Raycast(ray, out hit, 1000)){
					GameObject hitobj = hit.collider.gameObject;
					if(hitobj==this.gameObject){
						GameObject.Find("Main Camera").GetComponent<StageSelectMother>().setSection(num);
						GameObject.Find("Main Camera").GetComponent<StageSelectMother>().activateConfirm(true);
					}
				}
			}
		}
	}
}
