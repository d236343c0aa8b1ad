/*
 * Blinks this object while the timer's floatTime is between 25 and 30, and keeps it transparent
 * otherwise. It hides itself once the Princess reports end.
 */
using UnityEngine;

public class Warning : MonoBehaviour {
	// Update is called once per frame
	void Update () {
		float t=GameObject.Find("Timer").GetComponent<TimeCount>().floatTime;
		if(t>25&&t<30){
			t%=1.0f;
			// The alpha rises and falls once a second and peaks at 1 on the half second: t=27.25
			// has fraction 0.25, giving alpha 0.5.
			t=Mathf.Min(t,1.0f-t)*2.0f;
			transform.renderer.material.color=new Color(GUI.color.r, GUI.color.g, GUI.color.b, t);
		}else{
			transform.renderer.material.color=new Color(GUI.color.r, GUI.color.g, GUI.color.b, 0.0f);
		}
		if(GameObject.Find("Princess").GetComponent<CharaControl>().end){
			gameObject.SetActive(false);
		}
	}
}
