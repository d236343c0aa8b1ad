/*
 * Holds the stage select screen's shared state: the chosen stage and section, the cleared count,
 * and the UI and Confirm panels. Start counts clears from the database and hides both panels.
 * Update enables or disables button colliders depending on which panel is open. Section buttons
 * and panel scripts call into it, and moveScene loads the chosen scene.
 */
using UnityEngine;

public class StageSelectMother : MonoBehaviour {
	public int stage,section;
	public int clearedStage = 0;
	public GameObject stamp;
	public GameObject ui;
	public GameObject confirm;
	GameObject golist;
	private SQLiteDB database;
	private string filename;
	public void Start () {
		//chogeの広告を消す
		if(GameObject.Find("GarvevikFramework")!=null){
			GameObject.Find("OmotenashiManager").GetComponent<OmotenashiManager>().HideAd();
		}

		database = new SQLiteDB();
		filename= Application.persistentDataPath + "/database.db";
		database.Open(filename);
		database.Key("DATABASE_KEY");
		//すべての総クリア数を最初に調べる
		string prg="select arc1 from archievement";
		SQLiteQuery q=new SQLiteQuery(database,prg);
		// Each row's arc1 is added, so if the column holds only 0 or 1, clearedStage is the number
		// of rows set to 1.
		while(q.Step()){
			clearedStage+=q.GetInteger("arc1");
		}
		q.Release();
		database.Close();

		// These are found while still active, since GameObject.Find does not return inactive
		// objects; ui and confirm are hidden only afterwards.
		stamp = GameObject.Find("Stamp");
		ui = GameObject.Find("UI");
		confirm = GameObject.Find ("Confirm");
		golist = GameObject.Find ("golist");
		ui.SetActive(false);
		confirm.SetActive(false);
	}

	void Update(){
		string[] obj1 = new string[]{"ステージ1","ステージ2","ステージ3","ステージ4","ステージ5","ステージ6",
									"ボタン_タイトルへ","コレクション 1","ランキング 1","ボタン_タイトルへ"};
		string[] obj2 = new string[]{"s1","s2","s3","s4","golist"};
		// Confirm open: the main buttons and unlocked section buttons are disabled and golist is
		// hidden. UI open: the main buttons are disabled, unlocked section buttons are enabled and
		// golist is shown. Neither open: the main buttons are enabled.
		if(confirm.activeSelf){
			for(int i = 0; i < obj1.Length;i++){
				GameObject.Find(obj1[i]).collider.enabled = false;
			}
			// Visits the same unlocked slots as CreateStageData.create, at most four, so the fifth
			// name in obj2 is never reached here.
			for(int i = 0; (stage-1)*4+i <= clearedStage && i < 4;i++){
				GameObject.Find(obj2[i]).transform.FindChild("button").collider.enabled = false;
				golist.SetActive (false);
			}
		}else if(ui.activeSelf){
			for(int i = 0; i < obj1.Length;i++){
				GameObject.Find(obj1[i]).collider.enabled = false;
			}
			for(int i = 0; (stage-1)*4+i <= clearedStage && i < 4;i++){
				GameObject.Find(obj2[i]).transform.FindChild("button").collider.enabled = true;
				golist.SetActive (true);
			}
		}else{
			for(int i = 0; i < obj1.Length;i++){
				GameObject.Find(obj1[i]).collider.enabled = true;
			}
		}
	}
	
	public void setStage(int i){
		stage = i;
	}
	
	public void setSection(int i){
		section = i;
	}
	
	public void moveScene(){
		// Example: stage 3, section 1 gives 9. If stage 9 is not cleared, its branch loads its own
		// scene; otherwise the fall-through loads Stage9.
		int stageSelecterIndex = (stage-1)*4 + section;
		string stageLevel = "Stage"+stageSelecterIndex;
		if(stageSelecterIndex==1){
			//収監
			if(notCleared(1)){
				Instantiate((GameObject)Resources.Load("Loading"), new Vector3(0f,0f,0f), Quaternion.identity);
				Application.LoadLevel("Prison");
				return;
			}
		}else if(stageSelecterIndex==2){
			//チュートリアル
			if(notCleared(2)){
				Instantiate((GameObject)Resources.Load("Loading"), new Vector3(0f,0f,0f), Quaternion.identity);
				Application.LoadLevel("Tutorial2");
				return;
			}
		}else if(stageSelecterIndex==5){
			//武器庫
			if(notCleared(5)){
				Instantiate((GameObject)Resources.Load("Loading"), new Vector3(0f,0f,0f), Quaternion.identity);
				Application.LoadLevel("Armory");
				return;
			}
		}else if(stageSelecterIndex==9){
			//食堂
			if(notCleared(9)){
				Instantiate((GameObject)Resources.Load("Loading"), new Vector3(0f,0f,0f), Quaternion.identity);
				Application.LoadLevel("Dinner");
				return;
			}
		}else if(stageSelecterIndex==13){
			//宝物庫
			if(notCleared(13)){
				Instantiate((GameObject)Resources.Load("Loading"), new Vector3(0f,0f,0f), Quaternion.identity);
				Application.LoadLevel("Treasure");
				return;
			}
		}else if(stageSelecterIndex==17){
			//ホール
			if(notCleared(17)){
				Instantiate((GameObject)Resources.Load("Loading"), new Vector3(0f,0f,0f), Quaternion.identity);
				Application.LoadLevel("Hall");
				return;
			}
		}else if(stageSelecterIndex==21){
			//ロビー
			if(notCleared(21)){
				Instantiate((GameObject)Resources.Load("Loading"), new Vector3(0f,0f,0f), Quaternion.identity);
				Application.LoadLevel("Lobby");
				return;
			}
		}
		// The Loading prefab is instantiated before every scene load.
		Instantiate((GameObject)Resources.Load("Loading"), new Vector3(0f,0f,0f), Quaternion.identity);
		Application.LoadLevel(stageLevel);
	}
	
	public void activateUI(bool act){
		// create runs whether the panel is being shown or hidden.
		ui.SetActive(act);
		ui.GetComponent<CreateStageData>().create();
	}
	
	public void activateConfirm(bool act){
		confirm.SetActive(act);
		confirm.GetComponent<CreateConfirmData>().create();
	}

	/// <summary>
	/// Returns true at the first row for stageid whose arc1 is 0; returns false when every row is
	/// nonzero or there is no row.
	/// </summary>
	public bool notCleared(int stageid){
		database = new SQLiteDB();
		filename= Application.persistentDataPath + "/database.db";
		database.Open(filename);
		database.Key("DATABASE_KEY");
		string prg="select arc1 from archievement where stageid = "+stageid;
		SQLiteQuery q=new SQLiteQuery(database,prg);
		bool canplay = false;
		while(q.Step()){
			if(q.GetInteger("arc1")==0){
				 canplay = true;
				 break;
			}
		}
		q.Release();
		database.Close();
		return canplay;
	}
}
