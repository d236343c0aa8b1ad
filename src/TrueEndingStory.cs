/*
 * Steps through ending screens one layer at a time. Each tap can hit only objects on the current
 * layer, starting at 11; the hit object is hidden and the next layer becomes current. A tap on
 * layer 13 loads Title.
 */
using UnityEngine;

public class TrueEndingStory : MonoBehaviour {
	int layerMask, t;

	void Start () {
		if(GameObject.Find("GarvevikFramework")!=null){
			GameObject.Find("OmotenashiManager").GetComponent<OmotenashiManager>().HideAd();
		}
		// 1 << 11 = 2048 selects layer 11 only; t holds the same layer number, so the mask can be
		// rebuilt as t grows.
		layerMask = 1 << 11;
		t = 11;
	}

	void Update () {
		if(Input.touchCount > 0 ){
			if(Input.GetTouch(0).phase == TouchPhase.Ended){
				Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
				RaycastHit hit = new RaycastHit();
				if(Physics.Raycast(ray, out hit, Mathf.Infinity, layerMask)){
					GameObject hitobj = hit.collider.gameObject;
					if(hitobj != null){
						if(t==13){
							Application.LoadLevel("Title");
						}
						hitobj.SetActive(false);
						t++;
						layerMask = 1 << t;
					}
				}
			}
		}
	}
}
