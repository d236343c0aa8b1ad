/*
 * Enlarges the orthographic size on screens taller than 3:2; for example, a 16:9 portrait screen
 * gets about 1.185 times.
 */
using UnityEngine;

public class CameraEdge : MonoBehaviour {

	// Use this for initialization
	void Awake () {
		float a = (float)Screen.height / (float)Screen.width;
		if(a > 1.5){
			GetComponent<Camera>().orthographicSize *= a/1.5f;
		}
	}
}
