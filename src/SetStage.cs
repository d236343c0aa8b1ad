/*
 * Unlocks and selects a stage button. Every frame it becomes active once clearedStage reaches (num
 * - 1) * 4, so num 3 needs 8. A finished tap on an active button passes num to StageSelectMother
 * and shows its UI.
 */
using UnityEngine;

public class SetStage: MonoBehaviour {
	
	public Material[] mat;
	public int num;
	public bool isActive;
	// Update is called once per frame
	void Update() {
		if(GameObject.Find("Main Camera").GetComponent<StageSelectMother>().clearedStage >= (num - 1) * 4) {
			this.renderer.material = mat[1];
			isActive = true;
		}else {
			this.renderer.material = mat[0];
			isActive = false;
		}
		if(Input.touchCount > 0) {
			if(Input.GetTouch(0).phase == TouchPhase.Ended){
				Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
				RaycastHit hit = new RaycastHit();
				if(Physics.Raycast(ray, out hit, 1000)) {
					GameObject obj = hit.collider.gameObject;
					if(obj == this.gameObject) {
						if(isActive) {
							GameObject.Find("Main Camera").GetComponent<StageSelectMother>().setStage(num);
							GameObject.Find("Main Camera").GetComponent<StageSelectMother>().activateUI(true);
						}
					}
				}
			}
		}
	}
}
