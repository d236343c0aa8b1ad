/*
 * Fills the confirmation panel for the chosen stage and section. create reads stage and section
 * from the StageSelectMother on the main camera and sets the header materials. It then reads that
 * stage id's achievement row and best ranking time from the local SQLite database. From these it
 * sets the stars, the mission image, the stamp and two four-digit time readouts. The database is
 * opened at the start of create and closed at its end, so each call uses a fresh connection.
 */
using UnityEngine;

public class CreateConfirmData : MonoBehaviour {
	
	public Material[] head;
	public Material[] section;
	public Material[] num;
	public Material[] star;
	public Material[] mission;
	private SQLiteDB database;
	private string filename;
	
	public void create(){
		database = new SQLiteDB();
		filename= Application.persistentDataPath + "/database.db";
		database.Open(filename);
		database.Key("DATABASE_KEY");
		
		// Stage and section are 1-based, so one is subtracted before indexing the material arrays.
		transform.FindChild("StagePict").renderer.material = head[GameObject.Find("Main Camera").GetComponent<StageSelectMother>().stage-1];
		transform.FindChild("SectionPict").renderer.material = section[GameObject.Find("Main Camera").GetComponent<StageSelectMother>().section-1];
		int stage = GameObject.Find("Main Camera").GetComponent<StageSelectMother>().stage;
		int sec = GameObject.Find("Main Camera").GetComponent<StageSelectMother>().section;
		// Stage ids run four per stage: stage 2, section 3 gives (2-1)*4+3 = 7.
		string prg="select * from archievement where stageid = "+((stage-1)*4+sec);
		SQLiteQuery q=new SQLiteQuery(database,prg);
		while(q.Step()){
			// Each of arc1, arc2 and arc3 picks star[0] when it is 0 and star[1] otherwise, so
			// star needs at least two materials.
			if(q.GetInteger("arc1")==0){
				transform.FindChild("Star").transform.FindChild("Star1").renderer.material = star[0];
			}else{
				transform.FindChild("Star").transform.FindChild("Star1").renderer.material = star[1];
			}
			
			if(q.GetInteger("arc2")==0){
				transform.FindChild("Star").transform.FindChild("Star2").renderer.material = star[0];
			}else{
				transform.FindChild("Star").transform.FindChild("Star2").renderer.material = star[1];
			}

			if(q.GetInteger("arc3")==0){
				transform.FindChild("Star").transform.FindChild("Star3").renderer.material = star[0];
			}else{
				transform.FindChild("Star").transform.FindChild("Star3").renderer.material = star[1];
			}
			
			// mission2 picks the mission image the same way, but that object is looked up
			// scene-wide rather than under this panel.
			if(q.GetInteger("mission2")==0){
				GameObject.Find("missionPict").renderer.material = mission[0];
			}else{
				GameObject.Find("missionPict").renderer.material = mission[1];
			}
			
			// Adding 0.005 makes the split below round to the nearest hundredth. Each step
			// subtracts a remainder to peel off tens, units, tenths and hundredths: 12.345 becomes
			// 12.35 and gives 1, 2, 3, 5. t1 is a single digit only while the value is under 100.
			float ts = (float)q.GetDouble("mission3") + 0.005f;
			int t1 = ((int)(ts-ts%10f)/10);
			int t2 = ((int)((ts-t1*10-(ts-t1*10)%1f)));
			int t3 = ((int)(((ts-t1*10-t2-(ts-t1*10-t2)%0.1)*10)));
			int t4 = ((int)(((ts-t1*10-t2-t3*0.1-(ts-t1*10-t2-t3*0.1)%0.01)*100)));
				
			transform.FindChild("TargetTime").transform.FindChild("1").GetComponent<ShowNum>().setnum(t1);
			transform.FindChild("TargetTime").transform.FindChild("2").GetComponent<ShowNum>().setnum(t2);
			transform.FindChild("TargetTime").transform.FindChild("3").GetComponent<ShowNum>().setnum(t3);
			transform.FindChild("TargetTime").transform.FindChild("4").GetComponent<ShowNum>().setnum(t4);
			
			//==========もしクリアタイムを3枚クリアしていれば、スタンプを表示する============
			if(q.GetInteger("arc1")==1 && q.GetInteger("arc2")==1 && q.GetInteger("arc3")==1){
				GameObject.Find("Main Camera").GetComponent<StageSelectMother>().stamp.SetActive(true);
			}else{
				GameObject.Find("Main Camera").GetComponent<StageSelectMother>().stamp.SetActive(false);
			}
		}
		q.Release ();
			
			//=========最速タイムを表示する========================
			prg="select time from ranking where stageid = "+((stage-1)*4+sec)+" order by time limit 1";
			q=new SQLiteQuery(database,prg);
			while(q.Step()){
				float s = (float)q.GetDouble("time") + 0.005f;
				int i = ((int)(s-s%10f)/10);
				int j = ((int)((s-i*10-(s-i*10)%1f)));
				int k = ((int)(((s-i*10-j-(s-i*10-j)%0.1)*10)));
				int l = ((int)(((s-i*10-j-k*0.1-(s-i*10-j-k*0.1)%0.01)*100)));
				
				transform.FindChild("Time").transform.FindChild("1").GetComponent<ShowNum>().setnum(i);
				transform.FindChild("Time").transform.FindChild("2").GetComponent<ShowNum>().setnum(j);
				transform.FindChild("Time").transform.FindChild("3").GetComponent<ShowNum>().setnum(k);
				transform.FindChild("Time").transform.FindChild("4").GetComponent<ShowNum>().setnum(l);
			}
			q.Release ();
		
		database.Close();
	}
}
