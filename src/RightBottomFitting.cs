/*
 * Places this object 10 pixels from the right and 160 pixels up, range units in front of Main
 * Camera.
 */
using UnityEngine;

public class RightBottomFitting : MonoBehaviour {	
	
	public float range = 10f;
	
	// Use this for initialization
	void Start () {
		GameObject camera = GameObject.Find ("Main Camera").gameObject;
		Vector3 pos = new Vector3(Screen.width - 10f, 160.0f, range);
		transform.position = camera.GetComponent<Camera>().ScreenToWorldPoint (pos);
		
		// On the Title scene only, world y is then forced to -3.5.
		if (Application.loadedLevelName.Equals("Title")){
			transform.position = new Vector3(transform.position.x,-3.5f,transform.position.z);
		}
	}
}
