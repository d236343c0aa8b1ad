/*
 * Shows the material for the first key time that t has not yet reached. t counts real seconds from
 * the first frame in which the Princess's CharaControl reports end with life above zero.
 */
using UnityEngine;

public class GoalLightControl : MonoBehaviour {
	public float[] key;
	public Material[] materials;
	public int section;
	private float t;
	private float begintime;
	public bool once=true;
	// Use this for initialization
	void Start () {
		section = 0;
		t=0.0f;
	}
	
	// Update is called once per frame

	void Update () {
		if(GameObject.Find("Princess").GetComponent<CharaControl>().end&&GameObject.Find("Princess").GetComponent<CharaControl>().life>0){
			if(once){
				// once fixes begintime at that first goal frame, so later frames measure from it;
				// realtimeSinceStartup keeps running even when timeScale is 0.
				begintime=Time.realtimeSinceStartup;
				once=false;
			}
			t=Time.realtimeSinceStartup-begintime;
		}
		// key is expected to rise in order. Once t passes the last key no entry matches, so the
		// last material and section stay as they were.
		for(int i=0; i<key.Length; i++){
			if(t<key[i]){
				renderer.material=materials[i];
				section=i;
				break;
			}
		}
	}
}
