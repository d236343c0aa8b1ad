using UnityEngine;

public class ShowClearTime : MonoBehaviour {

	// Update is called once per frame
	void Update () {

		// Copies TimeCount.output every frame.
		guiText.text=GameObject.Find("Timer").GetComponent<TimeCount>().output;
	}
}
