/*
 * Reads the three achievement flags for two stages from the local SQLite database. For each flag
 * it places a true or false star prefab, with each stage's stars stacked in their own column.
 */
using UnityEngine;

public class CreateStar : MonoBehaviour {
		
	public int index;
	public GameObject trueStar;
	public GameObject falseStar;
	public void Star(){

		SQLiteDB db = new SQLiteDB();

		// データベースのパスを参照
		string dbPath = Application.persistentDataPath + "/database.db";
		db.Open(dbPath);
		db.Key("DB_KEY_PLACEHOLDER");
		// Queries stageid index and index+1, and each stage sits 3.19 units lower; e.g. i=2 puts
		// arc1 at 3.95-6.38 = -2.43.
		for(int i = 1; i < 3; i++){
			
			string strSQL = "select arc1, arc2, arc3 from archievement where stageid = " + (index+i-1);
			SQLiteQuery q = new SQLiteQuery(db, strSQL);
			float y = (float)(3.19*i);
			while (q.Step()) {
				// A zero flag gives falseStar and any other value gives trueStar; arc1 to arc3 sit
				// 0.3 units apart.
				if(q.GetInteger("arc1")==0){
					Instantiate(falseStar, new Vector3(-1.0f,3.95f - y,-0.5f), Quaternion.Euler(90,180,0));
				}else{
					Instantiate(trueStar, new Vector3(-1.0f,3.95f - y,-0.5f), Quaternion.Euler(90,180,0));
				}
				if(q.GetInteger("arc2")==0){
					Instantiate(falseStar, new Vector3(-1.0f,3.65f - y,-0.5f), Quaternion.Euler(90,180,0));
				}else{
					Instantiate(trueStar, new Vector3(-1.0f,3.65f - y,-0.5f), Quaternion.Euler(90,180,0));
				}
				if(q.GetInteger("arc3")==0){
					Instantiate(falseStar, new Vector3(-1.0f,3.35f - y,-0.5f), Quaternion.Euler(90,180,0));
				}else{
					Instantiate(trueStar, new Vector3(-1.0f,3.35f - y,-0.5f), Quaternion.Euler(90,180,0));
				}
			}
			q.Release();
		}
		db.Close();
	}
}
