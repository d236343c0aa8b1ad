/*
 * Hides the ad through OmotenashiManager whenever a GarvevikFramework object exists.
 */
using UnityEngine;

public class OmotenashiHide: MonoBehaviour {

	// Use this for initialization
	void Start () {
		if(GameObject.Find("GarvevikFramework") != null){
			GameObject.Find("OmotenashiManager").GetComponent<OmotenashiManager>().HideAd();

		}
	
	}
}
