/*
 * setData fills the pause screen from the local SQLite database. It opens database.db under
 * persistentDataPath and selects the archievement rows for the Princess's current stage. For each
 * row it sets the three star materials and the mission picture, choosing by whether arc1–arc3 and
 * mission2 are zero. The target time in mission3 is split into four ShowNum digits. The query is
 * released and the connection closed at the end.
 */
using UnityEngine;

public class PauseData : MonoBehaviour {
	public Material[] star;
	public Material[] mission;
	public void setData(){
		SQLiteDB sql=new SQLiteDB();
		string dbName=Application.persistentDataPath+"/database.db";
		sql.Open(dbName);
		sql.Key("YOUR_DATABASE_KEY");
		string str="select * from archievement where stageid = "+GameObject.Find("Princess").GetComponent<CharaControl>().stage; 
		SQLiteQuery query=new SQLiteQuery(sql, str);
		// If several rows match, the last one wins, since each pass overwrites the same objects.
		// If none match, every material and digit keeps its previous value.
		while(query.Step()){
			if(query.GetInteger("arc1")==0){
				transform.FindChild("Star").transform.FindChild("Star1").renderer.material=star[0];
			}else{
				transform.FindChild("Star").transform.FindChild("Star1").renderer.material=star[1];
			}
			if(query.GetInteger("arc2")==0){
				transform.FindChild("Star").transform.FindChild("Star2").renderer.material=star[0];
			}else{
				transform.FindChild("Star").transform.FindChild("Star2").renderer.material=star[1];
			}
			if(query.GetInteger("arc3")==0){
				transform.FindChild("Star").transform.FindChild("Star3").renderer.material=star[0];
			}else{
				transform.FindChild("Star").transform.FindChild("Star3").renderer.material=star[1];
			}
			if(query.GetInteger("mission2")==0){
				GameObject.Find("missionPict").renderer.material=mission[0];
			}else{
				GameObject.Find("missionPict").renderer.material=mission[1];
			}
			// This is the same split as on the clear screen. Adding 0.005 makes truncation round
			// to hundredths, so in exact arithmetic 7.5 becomes 7.505 and gives digits 0, 7, 5, 0.
			float time=(float)query.GetDouble("mission3")+0.005f;
			int t1=(int)(time-time%10.0f)/10;
			int t2=(int)(time-t1*10-(time-t1*10)%1.0f);
			int t3=(int)((time-t1*10-t2-(time-t1*10-t2)%0.1)*10.0);
			int t4=(int)((time-t1*10-t2-t3*0.1-(time-t1*10-t2-t3*0.1)%0.01)*100.0);
			transform.FindChild("TargetTime").transform.FindChild("t1").GetComponent<ShowNum>().setnum(t1);
			transform.FindChild("TargetTime").transform.FindChild("t2").GetComponent<ShowNum>().setnum(t2);
			transform.FindChild("TargetTime").transform.FindChild("t3").GetComponent<ShowNum>().setnum(t3);
			transform.FindChild("TargetTime").transform.FindChild("t4").GetComponent<ShowNum>().setnum(t4);
		}
		query.Release();
		sql.Close();
	}
}
