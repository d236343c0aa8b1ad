using UnityEngine;

public class KeepMenuBGM : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		// Only the object found by name survives, so duplicates made by reloading the menu scene
		// are removed.
		if (GameObject.Find ("MenuBGM") != gameObject) {
			Destroy(gameObject);
			return;
		}
		DontDestroyOnLoad (gameObject);
	
	}
}
