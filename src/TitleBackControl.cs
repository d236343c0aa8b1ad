/*
 * Start swaps the ad and hides the ending object. On Android, Escape closes Option if it is
 * active, and otherwise toggles ending.
 */
using UnityEngine;

public class TitleBackControl : MonoBehaviour {
	private GameObject ending;

	void Start () {
		if(GameObject.Find("GarvevikFramework")!=null){
			GameObject.Find("OmotenashiManager").GetComponent<OmotenashiManager>().HideAd();
			GameObject.Find("OmotenashiManager").GetComponent<OmotenashiManager>().ShowAd(1);
		}
		ending=GameObject.Find ("ending");
		ending.SetActive (false);
	}
	
	// Update is called once per frame
	void Update () {
		if (Application.platform == RuntimePlatform.Android)
		{
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				// Find returns null for an inactive Option, so once Option is closed the next
				// press toggles ending.
				if (GameObject.Find ("Option") != null) {
					GameObject.Find ("Option").SetActive (false);
				} else {
					if (!ending.activeSelf) {
						ending.SetActive (true);
					} else {
						ending.SetActive (false);
					}
				}
			}
		}
	}
}
