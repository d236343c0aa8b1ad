using UnityEngine;

public class KeepMenuBGM : MonoBehaviour {

	private static GameObject instance = null;

	// Use this for initialization
	void Awake () {
		// Only the first copy survives, so duplicates made by reloading the menu scene are removed.
		if (instance != null && instance != gameObject) {
			Destroy(gameObject);
			return;
		}
		instance = gameObject;
		DontDestroyOnLoad (gameObject);
	
	}
}
