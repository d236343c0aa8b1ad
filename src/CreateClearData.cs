/*
 * Fills the clear screen: the "mission" object gets mat[0] when the mission value is 0 and mat[1]
 * otherwise. The time is then split into tens, ones, tenths and hundredths, and each digit goes to
 * a ShowNum under ClearMission/TargetT.
 */
using UnityEngine;

public class CreateClearData : MonoBehaviour {
	public Material[] mat;
	public void create(int mission,float time){
		if(mission==0){
			GameObject.Find("mission").renderer.material=mat[0];
		}else{
			GameObject.Find("mission").renderer.material=mat[1];
		}
		// Adding 0.005 makes the truncating digit split round to the nearest hundredth. In exact
		// arithmetic 12.347 becomes 12.352, which gives t1=1, t2=2, t3=3 and t4=5.
		time+=0.005f;
		int t1=(int)(time-time%10.0f)/10;
		int t2=(int)(time-t1*10-(time-t1*10)%1.0f);
		int t3=(int)((time-t1*10-t2-(time-t1*10-t2)%0.1)*10.0);
		int t4=(int)((time-t1*10-t2-t3*0.1-(time-t1*10-t2-t3*0.1)%0.01)*100.0);
		transform.FindChild("ClearMission").transform.FindChild("TargetT").transform.FindChild("t1").GetComponent<ShowNum>().setnum(t1);
		transform.FindChild("ClearMission").transform.FindChild("TargetT").transform.FindChild("t2").GetComponent<ShowNum>().setnum(t2);
		transform.FindChild("ClearMission").transform.FindChild("TargetT").transform.FindChild("t3").GetComponent<ShowNum>().setnum(t3);
		transform.FindChild("ClearMission").transform.FindChild("TargetT").transform.FindChild("t4").GetComponent<ShowNum>().setnum(t4);
	}

}
