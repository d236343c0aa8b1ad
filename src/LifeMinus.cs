/*
 * After move is called, plays the Zminus sound and raises the object one unit per second from its
 * starting local position. After one second it resets t and hides itself.
 */
using UnityEngine;

public class LifeMinus : MonoBehaviour {
	public float t;
	private bool doing;
	private Vector3 pos;
	public void Start () {
		pos=transform.localPosition;
	}
	public void Update () {
		if(doing){
			t+=Time.deltaTime;
			transform.localPosition=new Vector3(pos.x,pos.y+t,pos.z);
		}
		if(t>1.0f){
			doing=false;
			t=0.0f;
			gameObject.SetActive(false);
		}
	}

	public void move(){
		doing=true;
		GameObject.Find("Zminus").GetComponent<Player>().play();
	}
}
