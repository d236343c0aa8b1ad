/*
 * Shows the five best times for one ranking section and the tabs for picking it. Start counts the
 * open sections by adding up arc1 over the achievement rows. getData then reads the times for the
 * section chosen by stage and section, redraws the tabs and fills the five rank rows. next and
 * back move between groups of four sections, and callers call getData afterwards to refresh the
 * times.
 */
using UnityEngine;

public class GetRankingData : MonoBehaviour {
	public int stageid;
	public int stages;
	public int stage;
	public int section;
	public Material[] mat;
	private string filename;
	private SQLiteDB database;
	// Use this for initialization
	void Start() {
		database = new SQLiteDB ();
		filename = Application.persistentDataPath + "/database.db";
		//全体フレームワークがある場合は広告を隠す
		if(GameObject.Find("GarvevikFramework") != null){
			GameObject.Find("OmotenashiManager").GetComponent<OmotenashiManager>().HideAd();
			
		}
		//プレイ可能なステージのステージ数取得
		stages = 0;
		database.Open(filename);		
		database.Key("YOUR_DB_KEY");
		string query ="select arc1 from archievement where stageid < 25";
		SQLiteQuery qr = new SQLiteQuery(database, query);
		
		// The sum of arc1 over rows with stageid below 25 becomes stages, the count that createTab
		// and the paging rely on.
		while(qr.Step()) {
			stages += qr.GetInteger("arc1");
		}


		qr.Release();
		database.Close ();
		// With nothing unlocked the count is raised to 1, so Section1 stays open and there is
		// exactly one page.
		if (stages == 0) stages = 1;
		getData ();
	}
	public void getData() {
		database = new SQLiteDB ();
		filename = Application.persistentDataPath + "/database.db";
		database.Open(filename);		
		database.Key("YOUR_DB_KEY");
		// Times come back fastest first, for the id that createStage builds from stage and
		// section.
		string query ="select time from ranking where stageid = " + createStage() +" order by time";
		SQLiteQuery qr = new SQLiteQuery(database, query);
		int i = 0;
		float[] data = new float[5];
		// At most five rows are read: after index 4 is stored, the check i > 3 ends the loop.
		// Slots with no row stay 0 and show as a zero time.
		while(qr.Step()) {
			data[i] = (float)qr.GetDouble("time");
			if(i > 3) break;
			i++;
		}
		qr.Release();
		// createTab below sets the header again from mat[stage], so that material is the one left
		// showing.
		GameObject.Find ("Header").renderer.material = mat [stageid];
		createTab ();
		createRanking (data);
		database.Close ();
	}
	private void createRanking(float[] data) {
		parseTime (data [0], GameObject.Find ("1st"));
		parseTime (data [1], GameObject.Find ("2nd"));
		parseTime (data [2], GameObject.Find ("3rd"));
		parseTime (data [3], GameObject.Find ("4th"));
		parseTime (data [4], GameObject.Find ("5th"));
	}
	private int createStage() {
		// Each stage holds four sections and ids start at 1, so stage 1, section 2 gives 1*4+2+1 =
		// 7.
		return stage * 4 + section + 1;
	}
	private void createTab() {
		//ロードの見栄えをよくするためここで生成
		GameObject.Find ("Header").renderer.material = mat [stage];

		for (int i = 0; i < 4; i++) {
			// A tab opens when the unlocked count reaches into this page. With stages 6 and stage
			// 1, 6-4 = 2, so Section1 and Section2 get material 1 and valid, and Section3 and
			// Section4 get material 2 and are locked.
			if(stages - stage*4 > i) {
				GameObject.Find ("Section" + (i + 1)).GetComponent<SetStageTab> ().setMaterial (1);
				GameObject.Find ("Section" + (i + 1)).GetComponent<SetStageTab> ().valid = true;
				GameObject.Find ("Section" + (i + 1)).GetComponent<IsButton>().invalid = false;
			}else {
				GameObject.Find ("Section" + (i + 1)).GetComponent<SetStageTab> ().setMaterial (2);
				GameObject.Find ("Section" + (i + 1)).GetComponent<IsButton>().invalid = true;
			}
		}
		//Section1のマテリアルを選択中にする
		GameObject.Find ("Section1").GetComponent<SetStageTab> ().setMaterial (0);
		// Section1 is always drawn as selected here; SetStageTab.resetMaterial repaints after a
		// tab tap.
		GameObject.Find ("Section1").GetComponent<IsButton> ().enabled = true;
	}
	private void parseTime(float t, GameObject obj) {
		// Adding 0.005 rounds to hundredths before the digits are cut off.
		t += 0.005f;
		// t1 is the tens digit, t2 the ones, t3 the tenths and t4 the hundredths. For example, 5
		// becomes 5.005 and shows as 0, 5, 0, 0.
		int t1 = (int)(t - (t % 10)) / 10;
		int t2 = (int)(t - (t1 * 10) - ((t - (t1 * 10)) % 1));
		int t3 = (int)((t - (t1 * 10) - t2 - ((t - (t1 * 10) - t2) % 0.1))*10);
		int t4 = (int)((t - (t1 * 10) - t2 - (t3 * 0.1) - ((t - (t1 * 10) - t2 - (t3 * 0.1)) % 0.01))*100);
		obj.transform.FindChild ("t1").GetComponent<ShowNum> ().setnum (t1);
		obj.transform.FindChild ("t2").GetComponent<ShowNum> ().setnum (t2);
		obj.transform.FindChild ("t3").GetComponent<ShowNum> ().setnum (t3);
		obj.transform.FindChild ("t4").GetComponent<ShowNum> ().setnum (t4);
		
	}
	public void next () {
		// The page count is ceil(stages/4): (stages-1) is rounded down to a multiple of 4, divided
		// by 4, and 1 is added. With stages 6 that gives 4/4+1 = 2 pages, so stage cycles 0, 1, 0.
		stage = (stage + 1) % ((stages - 1 - (stages - 1) % 4) / 4 + 1);
		section = 0;
		createTab ();
	}
	public void back () {
		// The page count is added before the modulo so that stepping back from page 0 wraps to the
		// last page instead of going negative.
		stage = (stage - 1 + ((stages - 1 - (stages - 1) % 4) / 4 + 1)) % ((stages - 1 - (stages - 1) % 4) / 4 + 1);
		section = 0;
		createTab ();

	}
}
