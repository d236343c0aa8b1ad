/*
 * Places this object at the top-right screen corner, range units in front of Main Camera.
 */
using UnityEngine;

public class RightTopFitting : MonoBehaviour {

	public float range = 10f;
		
	// Use this for initialization
	void Start () {
		GameObject camera = GameObject.Find ("Main Camera").gameObject;
		Vector3 pos = new Vector3(Screen.width, Screen.height, range);
		transform.position = camera.GetComponent<Camera>().ScreenToWorldPoint (pos);
	}
}
