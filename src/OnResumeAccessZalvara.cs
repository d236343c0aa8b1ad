/*
 * Checks the stored user id with the server again each time the app resumes. On unpause it starts
 * checkUsrID, which reads the id from the local database and waits for the check request. On
 * result code 0 it copies the id into UserIdManager.
 */
using UnityEngine;
using System.Collections;

public class OnResumeAccessZalvara : MonoBehaviour
{
		// アプリケーションの一時停止処理
		void OnApplicationPause ( bool pauseStatus )
		{
				// trueだと一時停止
				if (pauseStatus == false) {
						StartCoroutine ("checkUsrID");
				}

		}

	
		IEnumerator checkUsrID ()
		{
				SQLiteDB database = new SQLiteDB ();
				string filename = Application.persistentDataPath + "/database.db";
				database.Open (filename);		
				database.Key ("YOUR_DB_KEY");
				string query = "select userid from userdata";
				SQLiteQuery qr = new SQLiteQuery (database, query);
				string usrid = string.Empty;
				// The loop keeps the last row's id; with no rows usrid stays empty.
				while (qr.Step()) {
						int id = qr.GetInteger ("userid");
						usrid = id.ToString ();
				}
				qr.Release ();
				database.Close ();

				//本番用でセット
				WWW loginCheck = new WWW (ServerUrlManager.UserCheckUrl (usrid));
				yield return loginCheck;

				// Wrapping the body in brackets lets a single JSON object parse as a one-item
				// list.
				IList buffs = (IList)MiniJSON.Json.Deserialize ("[" + loginCheck.text + "]");
				foreach (IDictionary buf in buffs) {
						string result_code = (string)buf ["result_code"];

						if (result_code.Equals ("0")) {
								Debug.Log ("Login Success.");
								if (GameObject.Find ("UserIdManager") != null) {
										GameObject.Find ("UserIdManager").GetComponent<UserIdManager> ()._StrUserId = usrid;
								}
						} else {
								Debug.Log ("Login Failure. : " + result_code);
						}

				}	
				
		}
}
