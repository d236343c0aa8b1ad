/*
 * Fills the section list of the chosen stage. Awake caches the four section slots s1 to s4 under
 * the UI object, and create sets the stage header. For each slot, create uses the cleared count to
 * decide whether the slot is unlocked and hides it if not. Otherwise it reads the slot's three
 * achievement flags and best ranking time from the SQLite database to set stars and a four-digit
 * time.
 */
using UnityEngine;

public class CreateStageData : MonoBehaviour {
	public Material[] header;
	public Material[] star;
	private GameObject uibase;
	private GameObject[] ui;

	private void Awake(){
		uibase = GameObject.Find ("UI").gameObject;
		ui = new GameObject[4];
		ui[0] = uibase.transform.FindChild("s1").gameObject;
		ui[1] = uibase.transform.FindChild("s2").gameObject;
		ui[2] = uibase.transform.FindChild("s3").gameObject;
		ui[3] = uibase.transform.FindChild("s4").gameObject;
	}

	public void create(){
		// clearedStage is the total summed from arc1 in StageSelectMother.Start.
		int clearedStage = GameObject.Find("Main Camera").GetComponent<StageSelectMother>().clearedStage;
		int stage = GameObject.Find("Main Camera").GetComponent<StageSelectMother>().stage;
		//最初にヘッダー画像を適切に貼る
		transform.FindChild("TOP").renderer.material = header[stage-1];

		//その後セクションの貼り付けロジックを作る
		for(int i = 0;i < 4;i++){
			// Slot i unlocks once the cleared count reaches the stage id of the section before it.
			// Example: with clearedStage 5 on stage 2, slots 0 and 1 show (4 and 5 do not exceed
			// 5), while slots 2 and 3 are hidden.
			if(clearedStage>=(stage-1)*4+i){
				ui[i].SetActive(true);
				// A separate connection is opened and closed for each unlocked slot.
				SQLiteDB database = new SQLiteDB();
				string filename= Application.persistentDataPath + "/database.db";
				database.Open(filename);
				database.Key("DATABASE_KEY");
				// Adding 1 turns the 0-based slot index into a 1-based section, matching the stage
				// id used by the confirm panel.
				string prg="select arc1,arc2,arc3 from archievement where stageid = "+((stage-1)*4+i+1);
				SQLiteQuery q=new SQLiteQuery(database,prg);
				while(q.Step()){
					if(q.GetInteger("arc1")==0){
						ui[i].transform.FindChild("Star").transform.FindChild("Star1").renderer.material = star[0];
					}else{
						ui[i].transform.FindChild("Star").transform.FindChild("Star1").renderer.material = star[1];
					}
					
					if(q.GetInteger("arc2")==0){
						ui[i].transform.FindChild("Star").transform.FindChild("Star2").renderer.material = star[0];
					}else{
						ui[i].transform.FindChild("Star").transform.FindChild("Star2").renderer.material = star[1];
					}
					
					if(q.GetInteger("arc3")==0){
						ui[i].transform.FindChild("Star").transform.FindChild("Star3").renderer.material = star[0];
					}else{
						ui[i].transform.FindChild("Star").transform.FindChild("Star3").renderer.material = star[1];
					}
				}
				q.Release();

			
				//=========最速タイムを表示する========================
				prg="select time from ranking where stageid = "+((stage-1)*4+i+1)+" order by time limit 1";
				q=new SQLiteQuery(database,prg);
				while(q.Step()){
					// This is the same rounding and digit split as the confirm panel: a best time
					// of 25.5 becomes 25.505 and shows 2, 5, 5, 0.
					float ts = (float)q.GetDouble("time") + 0.005f;
					int i1 = ((int)(ts-ts%10f)/10);
					int i2 = ((int)((ts-i1*10-(ts-i1*10)%1f)));
					int i3 = ((int)(((ts-i1*10-i2-(ts-i1*10-i2)%0.1)*10)));
					int i4 = ((int)(((ts-i1*10-i2-i3*0.1-(ts-i1*10-i2-i3*0.1)%0.01)*100)));
					
					ui[i].transform.FindChild("Time").transform.FindChild("1").GetComponent<ShowNum>().setnum(i1);
					ui[i].transform.FindChild("Time").transform.FindChild("2").GetComponent<ShowNum>().setnum(i2);
					ui[i].transform.FindChild("Time").transform.FindChild("3").GetComponent<ShowNum>().setnum(i3);
					ui[i].transform.FindChild("Time").transform.FindChild("4").GetComponent<ShowNum>().setnum(i4);
				}
				q.Release();
				database.Close();
			}else{
				ui[i].SetActive(false);
			}
		}
	}
}
