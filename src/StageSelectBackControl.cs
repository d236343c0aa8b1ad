using UnityEngine;

public class StageSelectBackControl : MonoBehaviour {
	// Use this for initialization
	void Start () {
		if(GameObject.Find("GarvevikFramework")!=null){
			GameObject.Find("OmotenashiManager").GetComponent<OmotenashiManager>().HideAd();
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (Application.platform == RuntimePlatform.Android)
		{
			// Back closes the confirm dialog first, then the ui panel, and only then goes to
			// Title, one step per press.
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				if(GameObject.Find ("Main Camera").GetComponent<StageSelectMother>().confirm.activeSelf){
					GameObject.Find ("Main Camera").GetComponent<StageSelectMother>().confirm.SetActive(false);
				}else if(GameObject.Find ("Main Camera").GetComponent<StageSelectMother>().ui.activeSelf){
					GameObject.Find ("Main Camera").GetComponent<StageSelectMother>().ui.SetActive(false);
				}else{
					Application.LoadLevel ("Title");
				}
			}
		}
	}
}
