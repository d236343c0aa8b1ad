/*
 * Each frame, this hides the ad when GarvevikFramework exists. On Android, Escape steps back one
 * view on the collection screen through the CollectionMother on Main Camera.
 */
using UnityEngine;

public class CollectionBackControl : MonoBehaviour {
	// Update is called once per frame
	void Update () {
		if(GameObject.Find("GarvevikFramework")!=null){
			GameObject.Find("OmotenashiManager").GetComponent<OmotenashiManager>().HideAd();
		}
		if (Application.platform == RuntimePlatform.Android)
		{
			// GetKeyDown fires once per press, so a held key steps back one layer only.
			if (Input.GetKeyDown(KeyCode.Escape))
			{
				int layer=GameObject.Find("Main Camera").GetComponent<CollectionMother>().layer;
				// Layer 3 (the treasure popup) returns to layer 1 and layer 4 (the story popup)
				// returns to layer 2, showing the grid again. Any other layer leaves for
				// StageSelect.
				switch(layer){
				case 3:
				GameObject.Find("Main Camera").GetComponent<CollectionMother>().layer=1;
				GameObject.Find("Main Camera").GetComponent<CollectionMother>().tr.SetActive(true);
				GameObject.Find("Main Camera").GetComponent<CollectionMother>().trpop.SetActive(false);
				// setNew refreshes the New marks for the grid that is now shown.
				GameObject.Find("Main Camera").GetComponent<CollectionMother>().setNew();
				break;
				case 4:
				GameObject.Find("Main Camera").GetComponent<CollectionMother>().layer=2;
				GameObject.Find("Main Camera").GetComponent<CollectionMother>().st.SetActive(true);
				GameObject.Find("Main Camera").GetComponent<CollectionMother>().stpop.SetActive(false);
				GameObject.Find("Main Camera").GetComponent<CollectionMother>().setNew();
				break;
				default:
					Application.LoadLevel ("StageSelect");
					break;
				}
			}
		}
	}
}
