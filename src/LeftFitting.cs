/*
 * Places this object at the left edge, halfway up the screen, 10 units in front of Main Camera.
 */
using UnityEngine;

public class LeftFitting : MonoBehaviour {
		
	// Use this for initialization
	void Start () {
		GameObject camera = GameObject.Find ("Main Camera").gameObject;
		Vector3 pos = new Vector3(0.0f, Screen.height / 2f, 10f);
		transform.position = camera.GetComponent<Camera>().ScreenToWorldPoint (pos);
	}
}
