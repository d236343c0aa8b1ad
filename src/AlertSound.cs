/*
 * Plays the Alert sound once each time the tracked timer value crosses a whole second from 25
 * through 29.
 */
using UnityEngine;

public class AlertSound : MonoBehaviour {
	private float alp;
	
	void Update () {
		// alp is last frame's timer value, so adding deltaTime tests for a crossing this frame;
		// e.g. alp 24.98 plus 0.03 crosses 25.
		if((alp < 25 && 25 < alp + Time.deltaTime) ||
		   (alp < 26 && 26 < alp + Time.deltaTime)||
		   (alp < 27 && 27 < alp + Time.deltaTime)||
		   (alp < 28 && 28 < alp + Time.deltaTime)||
		   (alp < 29 && 29 < alp + Time.deltaTime)){
			GameObject.Find("Alert").GetComponent<Player>().play();
		}
		if(!GameObject.Find("Princess").GetComponent<CharaControl>().end){
			alp = GameObject.Find("Timer").GetComponent<TimeCount>().floatTime;
		}
	}
}
