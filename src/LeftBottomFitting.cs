/*
 * Places this object 20 pixels from the left and 160 pixels up the screen, range units in front of
 * Main Camera.
 */
using UnityEngine;

public class LeftBottomFitting : MonoBehaviour {
	
	public float range = 10f;

	// Use this for initialization
	void Start () {
		GameObject camera = GameObject.Find ("Main Camera").gameObject;
		Vector3 pos = new Vector3(20.0f, 160.0f, range);
		transform.position = camera.GetComponent<Camera>().ScreenToWorldPoint (pos);
	}
}
