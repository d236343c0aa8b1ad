using UnityEngine;

public class PopUpNotice : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// Asks the manager for popup 2 when this object starts.
		GameObject.Find ("OmotenashiManager").GetComponent<OmotenashiManager> ().ShowPopUp (2);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

}
