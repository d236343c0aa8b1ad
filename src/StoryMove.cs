/*
 * Turns a touch that ends on this object into a page turn on StoryPopup's CollectionDisplay: next
 * when movement is true, back otherwise.
 */
using UnityEngine;

public class StoryMove : MonoBehaviour {

	public bool movement;//true:next false:back
		
	// Update is called once per frame
	void Update () {
		if(Input.touchCount > 0)
		{
			Touch touch = Input.GetTouch(0);
			if(touch.phase == TouchPhase.Ended){
				//タッチ状態を確認
				Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
				RaycastHit hit = new RaycastHit();
				// The ray reaches 1000 units, and only the first touch's hit collider is compared
				// with this object.
				if(Physics.Raycast(ray, out hit ,1000)){
					GameObject obj = hit.collider.gameObject;
					//タッチ対象を絞る
					if(obj == gameObject){
						if(movement == true){
							GameObject.Find ("StoryPopup").GetComponent<CollectionDisplay>().next();
						}else{
							GameObject.Find ("StoryPopup").GetComponent<CollectionDisplay>().back();
						}
					}
				}
			}
		}
	}
}
