/*
 * Makes sure a local database exists, then registers or checks the player's id with the server.
 * getUserData first copies the bundled database if none is stored, then reads each userid row. A 0
 * starts getUsrID to sign up, and any other id starts checkUsrID. On result code 0 both write the
 * id into UserIdManager, and getUsrID also saves it into the row that held 0.
 */
using UnityEngine;
using System.Collections;

public class SignIn : MonoBehaviour {
		/// <summary>
		/// Used by getUserData and CheckDataBaseDirectory; getUsrID replaces it with a new
		/// instance.
		/// </summary>
		private SQLiteDB database;
		private bool valid;
		private string str;

		void Start () {
				database = new SQLiteDB ();
				getUserData ();

		}
		
		private void getUserData(){
				valid = false;
				
				// Must run before the open below, since on first launch the file only exists once
				// this copies it.
				CheckDataBaseDirectory ("database.db");
				//開くDBサーバーファイルへのパス
				string filename = Application.persistentDataPath+"/database.db";
				database.Open(filename);
				database.Key("YOUR_DB_KEY");
				string query ="SELECT userid FROM userdata";
				SQLiteQuery qr = new SQLiteQuery (database, query);
				// One coroutine starts for each row, so several rows start several requests.
				while(qr.Step()) {
						int u_id = qr.GetInteger("userid");
						str = u_id.ToString();
						if(str == "0"){//未登録
							StartCoroutine("getUsrID");
						}else {						
							StartCoroutine("checkUsrID");
						}	
				}
				qr.Release ();
				database.Close ();
		}



		/// <summary>
		/// The id is read again from a fresh connection of its own before the server check.
		/// </summary>
		IEnumerator checkUsrID(){		
				// This local str hides the field of the same name; it holds the last row's id, or
				// stays empty with no rows.
				string str = string.Empty;
				SQLiteDB database = new SQLiteDB ();
				string filename = Application.persistentDataPath + "/database.db";
				database.Open (filename);		
				database.Key ("YOUR_DB_KEY");
				string query = "select userid from userdata";
				SQLiteQuery qr = new SQLiteQuery (database, query);
				while (qr.Step()) {
						int id = qr.GetInteger ("userid");
						str = id.ToString ();
				}
				qr.Release ();
				database.Close ();

				Debug.Log(SingletonBase<ServerUrlManager>.instance);
				//本番用でセット
				WWW loginCheck = new WWW (ServerUrlManager.UserCheckUrl (str));
				yield return loginCheck;

				IList buffs = (IList)MiniJSON.Json.Deserialize ("[" + loginCheck.text + "]");
				foreach (IDictionary buf in buffs) {
						string result_code = (string)buf ["result_code"];

						if (result_code.Equals ("0")) {
								Debug.Log ("Login Success.");
								if (GameObject.Find ("UserIdManager") != null) {
										GameObject.Find ("UserIdManager").GetComponent<UserIdManager> ()._StrUserId = str;
								}
						} else {
								Debug.Log ("Login Failure. : " + result_code);
						}

				}	
				
		}

		IEnumerator getUsrID(){
				//本番用でセット
				WWW signup = new WWW(ServerUrlManager.SignUpUrl);
				yield return signup;

				// JSON
				IList buffs = (IList)MiniJSON.Json.Deserialize("[" + signup.text + "]");
				foreach(IDictionary buf in buffs) {
						string result_code = (string)buf["result_code"];
						string str = string.Empty;

						if(result_code.Equals("0")) {
								str = (string)buf["usrId"];
								
								long newId;
								// The row is updated only if usrId parses as a long, while
								// UserIdManager gets the string either way.
								if (long.TryParse (str, out newId)) {
										database = new SQLiteDB ();
										string filename = Application.persistentDataPath + "/database.db";
										database.Open(filename);		
										database.Key("YOUR_DB_KEY");
										// Only the row holding 0 changes, so the next start takes
										// the checkUsrID path.
										string query = "update userdata set userid = " + newId + " where userid = 0";
										SQLiteQuery qr = new SQLiteQuery (database, query);
										qr.Step();
										qr.Release();
										
										database.Close ();
								}
								if (GameObject.Find ("UserIdManager") != null) {
										GameObject.Find ("UserIdManager").GetComponent<UserIdManager> ()._StrUserId = str;
								}
								Debug.Log("Get Success.");
								
						} else {
								Debug.Log("Get Failure. : " + result_code);
						}
			
				}	
		}
		
		private string CheckDataBaseDirectory(string dbName){
				
				// Copying happens only when the file is missing, so an existing database keeps its
				// data.
				string filepath = System.IO.Path.Combine (Application.persistentDataPath, dbName);
				bool isReadable = true;
				//初回起動時はDBがないので展開する
				if (System.IO.File.Exists(filepath) == false) {
						
						Debug.Log ("pathDB : " + filepath);
						string loadDb = System.IO.Path.Combine (Application.streamingAssetsPath, dbName);
						
						// Androidは読み込みようにファイルを展開する
						if (loadDb.Contains ("://")) {
								WWW www = new WWW (loadDb);
								// Spins on the main thread until the read finishes, so the bytes
								// exist before they are written.
								while (!www.isDone) {
								}//(do nothing)
								if (string.IsNullOrEmpty (www.error)) {
										System.IO.File.WriteAllBytes (filepath, www.bytes);
										
										string filename = Application.persistentDataPath+"/database.db";
										database.Open(filename);		
										// Rekey sets the key on the fresh copy, so later opens
										// that call Key can read it.
										database.Rekey("YOUR_DB_KEY");
										database.Close();
								} else {
										isReadable = false;
								}
						} else if (System.IO.File.Exists (loadDb)) {
								// コピー元の読み込み可能確認後、初回起動時は空のDBファイルを展開する
								System.IO.File.Copy (loadDb, filepath, true);
								string filename = Application.persistentDataPath+"/database.db";
								database.Open(filename);		
								database.Rekey("YOUR_DB_KEY");
								database.Close();
						} else {
								isReadable = false;
								Debug.Log ("ERROR: the file DB named " + dbName + " doesn't exist in the StreamingAssets.");
						}
				}
				return filepath;
		}
}
