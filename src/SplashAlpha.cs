/*
 * Fades the splash in over 0.5 s, holds it, fades it out from 2.5 s, and loads Title once alpha
 * goes negative after 3 s.
 */
using UnityEngine;

public class SplashAlpha : MonoBehaviour {
	
	// スプラッシュ開始時間
	float jointime;
	float t;
	void Start () {
		jointime = Time.time;
	}
	
	void Update () {
		t = Time.time - jointime;
		
		float A = Mathf.Min (Mathf.Min ((t), (3 - t)) * 2, 1);
		transform.renderer.material.color = new Color (GUI.color.r, GUI.color.g, GUI.color.b, A);
		if (A < 0) {
			Application.LoadLevel ("Title");
		}
	}
}
