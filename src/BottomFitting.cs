/*
 * Places this object at the bottom-centre of the screen, range units in front of Main Camera.
 */
using UnityEngine;

public class BottomFitting : MonoBehaviour {
	public float range = 7f;
	void Start () {
		GameObject camera = GameObject.Find ("Main Camera").gameObject;
		Vector3 pos = new Vector3(Screen.width / 2f, 0.0f, range);
		transform.position = camera.GetComponent<Camera>().ScreenToWorldPoint (pos);
	}
}
