/*
 * Places this object at the top-centre of the screen, 7 units in front of Main Camera.
 */
using UnityEngine;

public class TopFitting : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		GameObject camera = GameObject.Find ("Main Camera").gameObject;
		Vector3 pos = new Vector3(Screen.width / 2f, Screen.height, 7);
		transform.position = camera.GetComponent<Camera>().ScreenToWorldPoint (pos);
	}
}
