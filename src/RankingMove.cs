/*
 * Turns a tap on this object into paging the ranking screen. When a touch ends on it, movement
 * picks next or back on GetRankingData, and getData then reloads the first section of the new
 * page.
 */
using UnityEngine;

public class RankingMove : MonoBehaviour {
	public bool movement;
	
	void Update () {
		if(Input.touchCount > 0) {
			if(Input.GetTouch(0).phase == TouchPhase.Ended){
				Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
				RaycastHit hit = new RaycastHit();
				if(Physics.Raycast(ray, out hit, 1000)) {
					GameObject obj = hit.collider.gameObject;
					if(obj == this.gameObject) {
						if(movement) {
							GameObject.Find("Back").GetComponent<GetRankingData>().next();
						}else {
							GameObject.Find("Back").GetComponent<GetRankingData>().back();
						}
						GameObject.Find("Back").GetComponent<GetRankingData>().getData();
						
					}
				}
			}
		}
	}
}
