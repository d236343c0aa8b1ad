/*
 * When a touch ends on this object, opens the local database, clears all three achievement flags
 * for stages below 30, and sets read to 0 on every collection row.
 */
using UnityEngine;

public class DebugScript2 : MonoBehaviour {	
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
						string strSQL5 = "update archievement set arc1=0,arc2=0,arc3=0 where stageid<30";
						
						SQLiteQuery q5 = new SQLiteQuery(db, strSQL5);
						// The empty loop drives each update to completion before Release frees the
						// query.
						while(q5.Step()){}
						q5.Release();
						
						strSQL5 = "update collection set read = 0";
						
						q5 = new SQLiteQuery(db, strSQL5);
						while(q5.Step()){}
						q5.Release();
						
						db.Close();
					}
				}
			}
		}
	}
}
