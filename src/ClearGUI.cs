using UnityEngine;

public class ClearGUI : MonoBehaviour {
	// Use this for initialization
	void Start () {
		// Hides this object as soon as it starts.
		this.gameObject.SetActive(false);
	}
}
