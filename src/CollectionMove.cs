/*
 * An arrow on the treasure popup. When the first touch ends on this object, it pages the
 * TreasurePopup CollectionDisplay forward if movement is set, otherwise back.
 */
using UnityEngine;

public class CollectionMove : MonoBehaviour {
	public bool movement;
	
	void Update () {
		if(Input.touchCount>0){
			if(Input.GetTouch(0).phase==TouchPhase.Ended){
				Ray ray = Camera.main.ScreenPointToRay (Input.GetTouch (0).position);
				RaycastHit hit = new RaycastHit ();
				if (Physics.Raycast (ray, out hit, 1000f)) {
					GameObject hitObj = hit.collider.gameObject;
					if (hitObj == gameObject) {
						if(movement){
							GameObject.Find("TreasurePopup").GetComponent<CollectionDisplay>().next();
						}else{
							GameObject.Find("TreasurePopup").GetComponent<CollectionDisplay>().back();
						}
					}
				}
			}
		}
	}
}
