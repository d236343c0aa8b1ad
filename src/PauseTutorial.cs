/*
 * When the first touch ends over this object's collider, swaps the Tutorial object's material to
 * pict, shows other and hides itself. The raycast from the main camera reaches 1000 units.
 */
using UnityEngine;

public class PauseTutorial : MonoBehaviour {
	public GameObject other;
	public Material pict;
	// Update is called once per frame
	void Update () {
		if(Input.touchCount>0){
			if(Input.GetTouch(0).phase==TouchPhase.Ended){
				Ray ray=Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
				RaycastHit hit=new RaycastHit();
				if(Physics.Raycast(ray,out hit,1000)){
					GameObject g = hit.collider.gameObject;
					if(g==this.gameObject){
						GameObject.Find("Tutorial").renderer.material=pict;
						other.SetActive(true);
						gameObject.SetActive(false);
					}
				}
			}
		}
	}
}
