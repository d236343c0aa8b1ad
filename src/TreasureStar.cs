/*
 * Shows mat[0] for state 0 and the last frame for state 2. Otherwise it animates through mat at 20
 * frames per second from the time getBase recorded, then holds the last frame.
 */
using UnityEngine;

public class TreasureStar : MonoBehaviour {
	public bool act;
	public int state;
	public Material[] mat;
	private float t;
	// Update is called once per frame
	void Update () {
		float tmp=(Time.timeSinceLevelLoad-t)*20.0f;
			if(state==0){
				renderer.material=mat[0];
			}else if(state==2){
				renderer.material=mat[mat.Length-1];
			}else	if(tmp>=mat.Length){
				renderer.material=mat[mat.Length-1];
			}else{
				renderer.material=mat[(int)tmp];
			}
	}
	public void getBase(){
		t=Time.timeSinceLevelLoad;
	}
}
