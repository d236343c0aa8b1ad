/*
 * Start swaps the banner ad when GarvevikFramework exists. On Android, Escape loads StageSelect,
 * and GetKey stays true on every frame the key is held.
 */
using UnityEngine;

public class RankingBackControl : MonoBehaviour {

	// Use this for initialization
	void Start () {
		if(GameObject.Find("GarvevikFramework")!=null){
			GameObject.Find("OmotenashiManager").GetComponent<OmotenashiManager>().HideAd();
			GameObject.Find("OmotenashiManager").GetComponent<OmotenashiManager>().ShowAd(3);
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (Application.platform == RuntimePlatform.Android)
		{
			if (Input.GetKey(KeyCode.Escape))
			{
				Application.LoadLevel ("StageSelect");
			}
		}
	}
}
