/*
 * Lets a ranking tab pick its section. A finished tap on a tab whose IsButton isn't invalid writes
 * this tab's stage into GetRankingData.section and reloads. resetMaterial then paints every open
 * tab as available and this one as selected.
 */
using UnityEngine;

public class SetStageTab : MonoBehaviour {
	public int stage;
	public bool valid;
	public Material[] mat;
	
	// Update is called once per frame
	void Update () {
		if(Input.touchCount > 0) {
			if(Input.GetTouch(0).phase == TouchPhase.Ended){
				Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
				RaycastHit hit = new RaycastHit();
				if(Physics.Raycast(ray, out hit, 1000)) {
					GameObject obj = hit.collider.gameObject;
					if(obj == this.gameObject) {
						if(!this.gameObject.GetComponent<IsButton>().invalid){
							GameObject.Find("Back").GetComponent<GetRankingData>().section = stage;
							GameObject.Find("Back").GetComponent<GetRankingData>().getData();
							resetMaterial();
						}
					}
				}
			}
		}
		
	}
	public void setMaterial(int i) {
		this.gameObject.renderer.material = mat [i];
	}
	/// <summary>
	/// Runs after getData, whose createTab marked Section1 as selected, so the tapped tab's
	/// highlight is the one that stays.
	/// </summary>
	public void resetMaterial() {
		for (int i = 1; i <= 4; i++) {
			if (!GameObject.Find ("Section" + i).GetComponent<IsButton> ().invalid) {
				GameObject.Find("Section" + i).GetComponent<SetStageTab>().setMaterial(1);
			}
		}
		if (valid) {
			setMaterial(0);
		}
	}
}
