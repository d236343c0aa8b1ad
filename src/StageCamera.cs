/*
 * On screens whose height-to-width ratio is under 1.6, scales the main camera's orthographic size
 * by ratio/1.6. A ratio of 1.5 turns size 10 into 9.375.
 */
using UnityEngine;

public class StageCamera : MonoBehaviour {

	// Use this for initialization
	void Start () {
		if((float)Screen.height/(float)Screen.width<1.6){
			GameObject.Find ("Main Camera").GetComponent<Camera>().orthographicSize = (float)(GameObject.Find ("Main Camera").GetComponent<Camera>().orthographicSize/1.6*Screen.height/Screen.width);
		}
	}
}
