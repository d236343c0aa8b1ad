/*
 * Places this object at the right edge, halfway up the screen, 10 units in front of Main Camera.
 */
using UnityEngine;

public class RightFitting : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		GameObject camera = GameObject.Find ("Main Camera").gameObject;
		Vector3 pos = new Vector3(Screen.width, Screen.height / 2f, 10f);
		transform.position = camera.GetComponent<Camera>().ScreenToWorldPoint (pos);
	}
}
