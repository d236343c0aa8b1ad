/*
 * Loads a new scene when Move is called. The scene is chosen from inspector flags, the Princess
 * CharaControl cleared value, and achievement rows in a local SQLite database. Move opens the
 * database on each call and takes exactly one branch: extend, story, ending or a plain move. Every
 * branch spawns the loading prefab before loading its scene.
 */
using UnityEngine;

public class GUISceneMove : MonoBehaviour
{
	public string nextScene = string.Empty;
	public string extendScene = string.Empty;
	public int checkStage;
	public bool extend;
	public bool story;
	public bool continueBGM;
	public bool ending;
	public GameObject loading;

	private SQLiteDB database;
	private string filename;

	void Start()
	{
		// The Loading prefab from Resources replaces whatever was assigned to loading in the
		// inspector.
		loading = (GameObject)Resources.Load("Loading");
	}
	
	public void Move ()
	{		
		database = new SQLiteDB();
		filename = Application.persistentDataPath + "/database.db";
		database.Open(filename);
		database.Key("DATABASE_KEY_PLACEHOLDER");
			
		// Extend applies only while cleared is 0. Otherwise the story, ending and plain branches
		// are tried in that order.
		if(extend && GameObject.Find("Princess").GetComponent<CharaControl>().cleared == 0)
		{
			Instantiate(loading, new Vector3(0, 0, 0), Quaternion.identity);
			Application.LoadLevel(extendScene);
		}
		else if (story)
		{
			// The loop keeps the last row's arc1. If no row exists, value stays 0 and the player
			// is sent to extendScene.
			string query = "select arc1 from archievement where stageid = " + checkStage;
			SQLiteQuery qurey = new SQLiteQuery(database, query);
			int value = 0;
			while(qurey.Step())
			{
				value = qurey.GetInteger("arc1");
			}
			qurey.Release();
			database.Close();
			
			if(value == 0)
			{
				Instantiate(loading, new Vector3(0, 0, 0), Quaternion.identity);
				Application.LoadLevel(extendScene);
			}
			else
			{
				Instantiate(loading, new Vector3(0, 0, 0), Quaternion.identity);
				Application.LoadLevel(nextScene);
			}
		}
		else if(ending)
		{
			// valueTrue shows whether the true-ending row, stageid 1933, already has arc1 set.
			string query = "select arc1 from archievement where stageid = 1933";
			SQLiteQuery qurey = new SQLiteQuery(database, query);
			int valueTrue = 0;
			while(qurey.Step())
			{
				valueTrue = qurey.GetInteger("arc1");
			}
			qurey.Release();
			
			// allFirst adds arc1, arc2 and arc3 for stage 24. For example, 1+1+1 gives 3, which
			// unlocks the true ending.
			query = "select arc1,arc2,arc3 from archievement where stageid = 24";
			qurey = new SQLiteQuery(database, query);
			int allFirst = 0;
			while(qurey.Step())
			{
				allFirst = allFirst + qurey.GetInteger("arc1");
				allFirst = allFirst + qurey.GetInteger("arc2");
				allFirst = allFirst + qurey.GetInteger("arc3");
			}
			qurey.Release();
			
			// While cleared is 0, the true ending loads whenever allFirst is 3, even if it was
			// reached before. Once cleared, it loads only if valueTrue is still 0; otherwise
			// nextScene loads.
			if(GameObject.Find("Princess").GetComponent<CharaControl>().cleared == 0)
			{
				if(allFirst == 3)
				{
					// Stores the true-ending flag before the scene loads, so a later cleared run
					// sees valueTrue as 1.
					string columns = "update archievement set arc1 = 1 "
					+ "where stageid = 1933";
					qurey = new SQLiteQuery(database, columns);
					qurey.Step();
					qurey.Release();
					Instantiate(loading, new Vector3(0, 0, 0), Quaternion.identity);
					Application.LoadLevel("TrueEnding");
				}
				else
				{
					Instantiate(loading, new Vector3(0, 0, 0), Quaternion.identity);
					Application.LoadLevel("Ending");
				}
			}
			else
			{
				if(valueTrue == 0 && allFirst == 3)
				{
					string columns = "update archievement set arc1 = 1 "
					+ "where stageid = 1933";
					qurey = new SQLiteQuery(database, columns);
					qurey.Step();
					qurey.Release();
					Instantiate(loading, new Vector3(0, 0, 0), Quaternion.identity);
					Application.LoadLevel("TrueEnding");
				}
				else
				{
					Instantiate(loading, new Vector3(0, 0, 0), Quaternion.identity);
					Application.LoadLevel(nextScene);
				}
			}
		}
		else
		{
			Instantiate(loading, new Vector3(0, 0, 0), Quaternion.identity);
			Application.LoadLevel(nextScene);
		}
		database.Close();
	}
}
