/*
 * Runs the stage timer once the Princess's startGame is set. floatTime grows by deltaTime times
 * rate. The remaining time, 30 − floatTime + buffer, drives two ShowNum digits plus the Bar's
 * colour and vertical scale. ratezero stops the timer by setting rate to 0, and item takes three
 * seconds off floatTime.
 */
using UnityEngine;

public class TimeCount : MonoBehaviour {
	public float floatTime;
	public int rate;
	private float buffer;
	private int t1;
	private int t2;
	private int t3;
	private int t4;
	public string output;
	// Use this for initialization
	void Start () {
		rate = 1;
		floatTime = 0.0f;
		float tmp=30;
		// This sets the bar colour for the full 30 seconds. The formula gives (0, 0.8, 1) at 30,
		// (1, 1, 0) at 15 and (1, 0, 0) at 5 seconds left.
		transform.FindChild("Bar").transform.renderer.material.color=new Color(Mathf.Max(0.0f,Mathf.Min(1.0f,Mathf.Min(tmp,21.0f - tmp))),
				Mathf.Max(0.0f,Mathf.Min(1.0f,Mathf.Min(tmp-10.0f,Mathf.Max(5.0f-0.2f*tmp, 0.8f)))),Mathf.Min(1.0f,Mathf.Max(0.0f,tmp-20.0f)));
		buffer=0.0f;
	}

	void Update () {
		if(GameObject.Find("Princess").GetComponent<CharaControl>().startGame){
			floatTime += Time.deltaTime * rate;
			// The elapsed time as text; it stops with the timer, so ShowClearTime shows the clear time.
			output = floatTime.ToString("F2");
			float tmp = 30.0f - floatTime + buffer;
			// Clamped to 30 so the display and bar never show more than the full time.
			if(tmp > 30.0f){
				tmp = 30.0f;
			}
			if(tmp > 0.0f){
				t1 = (int)(tmp-tmp%10)/10;
				t2 = (int)(tmp-t1*10-(tmp-t1*10)%1);
				t3 = (int)((tmp-t1*10-t2-(tmp-t1*10-t2)%0.1)*10.0);
				// Any tenths raise the ones digit, so the seconds shown round up: 12.3 left shows
				// 13. At 9.5, t2 becomes 10, which carries into t1 to show 10.
				if(t3>0){
					t2++;
				}
				if(t2==10){
					t2=0;
					t1++;
				}
				transform.FindChild("1").GetComponent<ShowNum>().setnum(t1);
				transform.FindChild("2").GetComponent<ShowNum>().setnum(t2);
			}else{
				transform.FindChild("1").GetComponent<ShowNum>().setnum(0);
				transform.FindChild("2").GetComponent<ShowNum>().setnum(0);
			}
			transform.FindChild("Bar").transform.renderer.material.color=new Color(Mathf.Max(0.0f,Mathf.Min(1.0f,Mathf.Min(tmp,21.0f - tmp))),
				Mathf.Max(0.0f,Mathf.Min(1.0f,Mathf.Min(tmp-10.0f,Mathf.Max(5.0f-0.2f*tmp, 0.8f)))),Mathf.Min(1.0f,Mathf.Max(0.0f,tmp-20.0f)));
			// p runs from 1 at full time down to 0. The Max keeps the scale from going negative
			// once time runs out.
			float p = tmp / 30.0f;
			Vector3 tempScale = transform.FindChild("Bar").transform.localScale;
			tempScale.y = (Mathf.Max(p,0.0f));
			transform.FindChild("Bar").transform.localScale = tempScale;
		}
	}
	public void ratezero(){
		rate = 0;
	}
	//No.26
	public void item(){
		// Clamped at 0, so an item taken in the first three seconds only resets the elapsed time
		// to zero.
		floatTime-=3;
		if(floatTime<0.0f){
			floatTime=0.0f;
		}
	}
}
