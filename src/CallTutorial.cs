/*
 * Hides the Tutorial picture and both arrows at start. When a touch ends on this object's
 * collider, found by a raycast from the main camera, it shows the picture and the Right arrow.
 */
using UnityEngine;

public class CallTutorial : MonoBehaviour {
	private GameObject pict;
	private GameObject[] arrow = new GameObject[2];
	
	void Start () {
		pict = GameObject.Find("Tutorial");
		arrow[0] = GameObject.Find("Right");
		arrow[1] = GameObject.Find("Left");
		pict.SetActive(false);
		arrow[0].SetActive(false);
		arrow[1].SetActive(false);
	}
	void Update () {
		if(Input.touchCount > 0)
		{
			Touch touch = Input.GetTouch(0);
			if(touch.phase == TouchPhase.Ended){
				//タッチ状態を確認
				Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
				RaycastHit hit = new RaycastHit();
				if(Physics.Raycast(ray, out hit ,1000)){
					GameObject obj = hit.collider.gameObject;
					//タッチ対象を絞る
					if(obj == gameObject){
						pict.SetActive(true);
						arrow[0].SetActive(true);
					}
				}
			}
		}
	}
}
