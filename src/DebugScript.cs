/*
 * When a touch ends on this object, opens the local database, marks all three achievements earned
 * for stages below 25, and sets read to 0 on every collection row.
 */
using UnityEngine;

public class DebugScript : MonoBehaviour {	
	void Update () {
		if(Input.touchCount > 0)
		{
			Touch touch = Input.GetTouch(0);
			if(touch.phase == TouchPhase.Ended){
				//タッチ状態を確認
				Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
				RaycastHit hit = new RaycastHit();
				if(Physics.Raycast(ray, out hit ,1000)){
					GameObject obj = hit.collider.gameObject;
					//タッチ対象を絞る
					if(obj == gameObject){
						
						SQLiteDB db = new SQLiteDB();
						
						// データベースのパスを参照
						string dbPath = Application.persistentDataPath + "/database.db";
						db.Open(dbPath);		// 存在する場合はローカルを開きません			
						// キーを紐直す
						db.Key("DB_KEY_PLACEHOLDER");
						string strSQL4 = "update archievement set arc1=1,arc2=1,arc3=1 where stageid<25";
						
						SQLiteQuery q4 = new SQLiteQuery(db, strSQL4);
						// Step is looped until it returns false so the update runs to completion
						// before Release.
						while(q4.Step()){}
						q4.Release();
						
						strSQL4 = "update collection set read = 0";
						
						q4 = new SQLiteQuery(db, strSQL4);
						while(q4.Step()){}
						q4.Release();
						
						db.Close();
					}
				}
			}
		}
	}
}
