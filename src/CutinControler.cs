/*
 * Once activate sets act, plays the materials as frames at ten per second and deactivates the
 * object after the last frame.
 */
using UnityEngine;

public class CutinControler : MonoBehaviour {
	public bool act;
	public Material[] mat;
	private float t;
	// Update is called once per frame
	void Update () {
		if(act){
			t+=Time.deltaTime;
			if(t*10<mat.Length){
				renderer.material=mat[(int)Mathf.Floor(t*10)];
			}else{
				gameObject.SetActive(false);
			}
		}

	}

	public void activate(){
		act=true;
	}
}
