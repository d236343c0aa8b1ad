using UnityEngine;
using System.Collections;

using System;

#if UNITY_EDITOR
using UnityEditor;
#endif


public class CharaControl : MonoBehaviour
{
	public int[][] map;
	public float walkTime;
	public float jumpTime;
	public float fallTime;
	public float gobrinTime;
	public float bahamutTime;
	public float pauseTime;
	public float canonTime;
	public float bogTime;
	public float threshold;
	public int angle;
	public int[] position = new int[2];
	public int[] destination = new int[2];
	public bool isMove;
	public bool isWalk;
	public bool isJump;
	public bool isTouch;
	public bool isFall;
	public bool isGobrin;
	public bool isPause;
	public bool isBahamut;
	public bool isTimeOver;
	public bool isCanon;
	public bool isBog;
	public bool escapeBog;
	public bool goblin;
	public bool isCanonAnimation;
	public int getItem;

	public int[][] isTrap;

	public bool end;
	public bool startGame;

	public int life;

	public int stage;
	public int cleared;
	public bool clearStage;
	public bool isDamage;
	public bool getTreasure;

	public bool endJump;

	private float timer;

	private Vector2 point;

	private GameObject cgui;
	private GameObject gui;
	private GameObject fgui;
	private GameObject pgui;
	private GameObject cutin;
	private GameObject tcutin;
	private GameObject nRecord;
	private GameObject tgui;

	private float passtime;
	private GameObject gobrin;
	private GameObject bahamut;
	private GameObject canon;

	private GameObject zetaminus;

	private GameObject stamp;

	private bool once;
	private bool once2;
	private bool once3;

	private float resultTime;

	private int walkcount;

	private float t;

	private int caught;
	private GameObject count1;
	private GameObject count2;

	private int border;
	private int treasureMaterial;
	public int stampState;

	private float thr;

	// Use this for initialization
	void Start ()
	{
		string stageName = Application.loadedLevelName;

		stage = int.Parse (stageName.Substring (5));

		getTreasure = false;
		escapeBog = false;
		isDamage = false;
		isCanonAnimation = false;
		caught = 0;
		walkcount = 0;
		clearStage = false;
		startGame = false;
		isTimeOver = false;
		endJump = false;
		life = 3;
		passtime = 0.0f;
		GameObject.Find ("Timer").GetComponent<TimeCount> ().floatTime = 0.0f;
		Time.timeScale = 1;
		isPause = false;

		stampState = 0;

		gui = GameObject.Find ("GUI");
		cgui = GameObject.Find ("ClearGUI");
		fgui = GameObject.Find ("GameOverGUI");
		pgui = GameObject.Find ("PauseGUI");
		cutin = GameObject.Find ("Cutin");
		tcutin = GameObject.Find ("TimeUpCutin");
		zetaminus = GameObject.Find ("Zdec");

		nRecord = GameObject.Find ("NewRecord");
		tgui = GameObject.Find ("TreasureGUI");

		stamp = GameObject.Find ("Stamp");


		count1 = GameObject.Find ("Count1");
		count2 = GameObject.Find ("Count2");

		cgui.SetActive (false);
		fgui.SetActive (false);
		pgui.SetActive (false);
		zetaminus.SetActive (false);

		cutin.SetActive (false);
		tcutin.SetActive (false);

		nRecord.SetActive (false);
		tgui.SetActive (false);

		stamp.SetActive (false);

		count1.SetActive (false);
		count2.SetActive (false);


		angle = 0;
		position [0] = 0;
		position [1] = 0;
		once = true;
		once2 = true;
		once3 = true;

		thr = 100.0f;

		if (Screen.dpi != 0) {
			thr = 3 * Mathf.Pow (Screen.dpi, 2) / 160;
			Debug.Log ("@@@@@@@@@@@@@@@@@@@@" + thr);
		}

		SQLiteDB db = new SQLiteDB ();
		string dbFile = Application.persistentDataPath + "/database.db";
		db.Open (dbFile);
		db.Key ("YOUR_DATABASE_KEY");

		string query = "select * from stage where stageid = " + stage + " order by positionx";

		SQLiteQuery com = new SQLiteQuery (db, query);
	
		int cnt = 0;
		map = new int[14][];
		while (com.Step ()) {
			map [cnt] = new int[12] { 
				com.GetInteger ("pos0"),
				com.GetInteger ("pos1"),
				com.GetInteger ("pos2"),
				com.GetInteger ("pos3"),
				com.GetInteger ("pos4"),
				com.GetInteger ("pos5"),
				com.GetInteger ("pos6"),
				com.GetInteger ("pos7"),
				com.GetInteger ("pos8"),
				com.GetInteger ("pos9"),
				com.GetInteger ("pos10"),
				com.GetInteger ("pos11")
			};
			cnt++;
		}
		com.Release ();
		db.Close ();

		isTrap = new int[map.Length][];
		for (int i = 0; i < map.Length; i++) {
			isTrap [i] = new int[map [0].Length];
			for (int j = 0; j < map [0].Length; j++) {
				isTrap [i] [j] = 0;
			}
		}
	}

	void createClearTime ()
	{
		
		int time_1, time_2, time_3, time_4;
		float tmpTime = resultTime;

		time_1 = (int)(tmpTime - (tmpTime % 10.0f)) / 10;
		time_2 = (int)(tmpTime - time_1 * 10 - (tmpTime - time_1 * 10) % 1);
		time_3 = (int)((tmpTime - time_1 * 10 - time_2 - ((tmpTime - time_1 * 10 - time_2) % 0.1)) * 10);
		time_4 = (int)((tmpTime - time_1 * 10 - time_2 - (time_3 * 0.1) - ((tmpTime - time_1 * 10 - time_2 - time_3 * 0.1) % 0.01)) * 100) + 1;
		if (time_4 == 10) {
			time_4 = 0;
			time_3 += 1;
		}
		if (time_3 == 10) {
			time_3 = 0;
			time_2 += 1;
		}
		if (time_2 == 10) {
			time_2 = 0;
			time_1 += 1;
		}

		GameObject.Find ("ClearTime").transform.FindChild ("t1").GetComponent<ShowNum> ().setnum (time_1);
		GameObject.Find ("ClearTime").transform.FindChild ("t2").GetComponent<ShowNum> ().setnum (time_2);
		GameObject.Find ("ClearTime").transform.FindChild ("t3").GetComponent<ShowNum> ().setnum (time_3);
		GameObject.Find ("ClearTime").transform.FindChild ("t4").GetComponent<ShowNum> ().setnum (time_4);
	}

	// Update is called once per frame
	void Update () {

		GameObject.Find ("Boss").GetComponent<Animator> ().SetBool ("isWake", false);
		GameObject.Find ("Sweat").GetComponent<Animator> ().SetBool ("isSweat", false);
		if (!startGame) {
			return;
		}

		setPosition ();

		bool touched = true;
		if(Input.touchCount > 0){
			if(Input.GetTouch (0).phase == TouchPhase.Began){
				if (onGUI ()) {
					drawPause ();
					stopTimer ();
					touched = false;
				}
			}
		}

		if(touched && isPause){
			if (endPause ()) {
				isPause = false;
				GameObject.Find ("BGM").GetComponent<Player>().resume();
				timer = 0.0f;
				Debug.Log ("resume");
				return;
			} else {
				return;
			}
		}

		if (clearStage && !isTimeOver) {

			Vector3 cp = transform.position;
			cp.z = 11.3f;
			transform.position = cp;

			timer += Time.deltaTime;

			if (timer > 3.5f && getTreasure && once3) {
				tgui.SetActive (true);
				GameObject.Find ("tr2").GetComponent<ShowNum> ().setnum (border % 10);
				GameObject.Find ("tr1").GetComponent<ShowNum> ().setnum ((border - border % 10) / 10);
				GameObject.Find ("TreasureGet").GetComponent<ChangeTreasure> ().set (treasureMaterial);
				GameObject.Find ("TreasurePopSound").GetComponent<Player> ().play ();
				once3 = false;
			} else if (timer > 2.0f && once) {
				cgui.SetActive (true);
				if (stage == 4) {
					GameObject.Find ("GameServiceManager").GetComponent<GameServiceManager> ().Complete (AchievmentEnum.e_14_beginningprincess);
				} else if (stage == 8) {
					GameObject.Find ("GameServiceManager").GetComponent<GameServiceManager> ().Complete (AchievmentEnum.e_15_growingprincess);
				} else if (stage == 12) {
					GameObject.Find ("GameServiceManager").GetComponent<GameServiceManager> ().Complete (AchievmentEnum.e_16_fullstomachprincess);
				} else if (stage == 16) {
					GameObject.Find ("GameServiceManager").GetComponent<GameServiceManager> ().Complete (AchievmentEnum.e_17_greedyprincess);
				} else if (stage == 20) {
					GameObject.Find ("GameServiceManager").GetComponent<GameServiceManager> ().Complete (AchievmentEnum.e_18_closeprincess);
				}
				createClearTime ();
				if (gui.activeSelf) {
					createClearData ();
				}

				switch (stampState) {
				case 0:
					break;
				case 1:
					stamp.SetActive (true);
					stamp.GetComponent<Animator> ().SetBool ("Improve", false);
					break;
				case 2:
					stamp.SetActive (true);
					stamp.GetComponent<Animator> ().SetBool ("Improve", true);
					break;
				}

				gui.SetActive (false);
				GameObject.Find ("BGM").GetComponent<Player>().stop();
				GameObject.Find ("Clear").GetComponent<Player>().play();
				once = false;
			}
			if (timer > 01.0f && once2) {
				
				GameObject.Find ("ClearPrincess").GetComponent<Player>().play ();
				once2 = false;
			}
		} else if (life == 0) {
			if (end) {
				passtime += Time.deltaTime;
			}
			end = true;

			if (once2) {
				if (position [0] + position [1] == 24) {
					position [1]--;
					setPosition ();
				}

				GameObject.Find ("Timer").GetComponent<TimeCount>().ratezero();
				once2 = false;
			}

			if (passtime < 1.7f) {
				if (once3) {
					AudioClip clip = GameObject.Find("CutinBGM").GetComponent<AudioSource>().clip; 
					GameObject.Find ("CutinBGM").GetComponent<AudioSource> ().PlayOneShot (clip);
					cutin.SetActive (true);
					cutin.GetComponent<CutinControler> ().activate ();
					once3 = false;
				}
			} else if (once) {
				cutin.SetActive (false);
				gui.SetActive (false);
				fgui.SetActive (true);
				GameObject.Find ("GameServiceManager").GetComponent<GameServiceManager> ().Progress (AchievmentEnum.e_21_noisyprincess, 1, 100);
				GameObject.Find ("BGM").GetComponent<Player>().stop();
				GameObject.Find ("GameOver").GetComponent<Player>().play();
				once = false;

			}

		} else if (isTimeOver || GameObject.Find ("Timer").GetComponent<TimeCount> ().floatTime > 30) {
			resetFlag ();
			isTimeOver = true;
			if (end) {
				passtime += Time.deltaTime;
			}
			end = true;

			if (passtime < 1.7f) {
				if (once3) {
					AudioClip clip = GameObject.Find("TimeUpSound").GetComponent<AudioSource>().clip; 
					GameObject.Find ("TimeUpSound").GetComponent<AudioSource> ().PlayOneShot (clip);
					tcutin.SetActive (true);
					tcutin.GetComponent<CutinControler> ().activate ();
					once3 = false;
				}
			} else if (once) {
				tcutin.SetActive (false);
				gui.SetActive (false);
				fgui.SetActive (true);
				GameObject.Find ("GameServiceManager").GetComponent<GameServiceManager> ().Progress (AchievmentEnum.e_25_slowprincess, 1, 100);
				GameObject.Find ("BGM").GetComponent<Player>().stop();
				GameObject.Find ("GameOver").GetComponent<Player>().play();
				once = false;

			}
		} else if (!end && getPath () == 0) {
			end = true;
			clearStage = true;
			resultTime = GameObject.Find ("Timer").GetComponent<TimeCount> ().floatTime;
			GameObject.Find ("Timer").GetComponent<TimeCount> ().ratezero ();


		} else if (!isMove && isTrap [position [0]] [position [1]] == 2 && !isBahamut) {
			if (!isGobrin) {
				GameObject.Find ("PrincessVoice").GetComponent<Player>().play();
				GameObject.Find ("GobrinSound").GetComponent<Player>().play();
			}
			setGobrinflag ();
		} else if (isTrap [position [0]] [position [1]] == 3  && !isBahamut && !isMove) {
			GameObject.Find ("PrincessVoice").GetComponent<Player>().play();
			setBahamutflag ();
		} else if (isMove) {
			timer += Time.deltaTime;
			if (isJump) {
				float tmpx = 0.0f;
				float tmpz = 0.0f;
				float proportion = Mathf.Min(Mathf.Max(timer*5-1.0f,0),1);
				if (destination [0] + destination [1] == 24) {
					tmpx = destination [0] * proportion + position [0] * (1 - proportion);
					tmpz = 11.3f * proportion + position [1] * (1 - proportion);
				} else {
					tmpx = destination [0] * proportion + position [0] * (1 - proportion);
					tmpz = destination [1] * proportion + position [1] * (1 - proportion);

				}
				Vector3 tmpPos = transform.position;
				tmpPos.x = tmpx;
				tmpPos.z = tmpz;
				transform.position = tmpPos;
			}
			if (endMove ()) {
				resetFlag ();
				if (isTrap [destination [0]] [destination [1]] == 5) {
					isCanon = true;

				}

			}
		} else if (isFall || isGobrin || isBahamut) {
			timer += Time.deltaTime;
			if (endMove ()) {
				resetFlag ();
				isFall = false;
				once2 = true;
			}
		} else if (isCanon) {
			if (Input.touchCount > 0) {
				if (Input.GetTouch (0).phase == TouchPhase.Began) {
					GameObject.Find ("CanonSound").GetComponent<Player>().play();
					if (GameObject.Find ("GameServiceManager") != null) {
						GameObject.Find ("GameServiceManager").GetComponent<GameServiceManager> ().Progress (AchievmentEnum.e_9_launchprincess, 1, 100);
					}
					isCanon = false;
					isCanonAnimation = true;
					setCanonflag ();
				}
			}
		} else if (isCanonAnimation) {

			timer += Time.deltaTime;

			float prop = timer/canonTime;

			if (prop < 1.0f) {
				Vector3 tmpPos = new Vector3 ();
				tmpPos.x = destination [0] * prop + position [0] * (1 - prop);
				tmpPos.z = destination [1] * prop + position [1] * (1 - prop);
				tmpPos.y = 1-4.0f*Mathf.Pow (prop-0.5f, 2);
				transform.position = tmpPos;
				canon.transform.FindChild ("CanonSprite").GetComponent<Animator> ().SetBool ("Explode", true);
			} else {
				Vector3 tmpPos = new Vector3 ();
				tmpPos.x = destination [0];
				tmpPos.y = 0;
				tmpPos.z = destination [1];

				transform.position = tmpPos;
				canon.transform.FindChild ("CanonSprite").GetComponent<Animator> ().SetBool ("Explode", false);
			}

			if (endMove ()) {
				resetFlag ();
				isCanonAnimation = false;
			}
			
		} else if (isBog) {
			if (Input.touchCount > 0) {
				if (Input.GetTouch (0).phase == TouchPhase.Began && caught>0) {
					caught -= 1;
					GameObject.Find ("BogSound").GetComponent<Player>().play();
					changeCount ();
				}
			}
			if (caught <= 0) {
				isBog = false;
				escapeBog = true;
				count1.SetActive (false);
				count2.SetActive (false);
			}
		} else if (escapeBog) {
			timer += Time.deltaTime;
			if (endMove ()) {
				resetFlag ();
			}
		} else {
			if (Input.touchCount > 0) {
				if (Input.GetTouch (0).phase == TouchPhase.Began) {
					if (onGUI ()) {
					} else {
						t = 0;
						point = Input.GetTouch (0).position;
						isTouch = true;
					}
				} else if (isTouch) {
					t += Time.deltaTime;

					if (t > 0.07f || Input.GetTouch (0).phase == TouchPhase.Ended) {
						isTouch = false;
						int dist = moveDist (Input.GetTouch (0).position);
						animate (moveDecide (dist), dist);
					}
				}
			} else if (isTrap [position [0]] [position [1]] == 4  && !isBahamut && !isMove) {
				if (GameObject.Find ("GameServiceManager") != null) {
					GameObject.Find ("GameServiceManager").GetComponent<GameServiceManager> ().Progress (AchievmentEnum.e_8_mudprincess, 1, 100);
				}
				caught = 10;
				GameObject.Find ("BogSound").GetComponent<Player>().play();
				count1.SetActive (true);
				count2.SetActive (true);
				changeCount ();
				isBog = true;
				minusLife ();
			} else if (isTrap [position [0]] [position [1]] == 5) {
				isCanon = true;
			}


		}
	}

	void changeCount ()
	{
		count1.GetComponent<ShowNum> ().setnum ((caught - caught % 10) / 10);
		count2.GetComponent<ShowNum> ().setnum (caught % 10);
	}

	bool judgeClip (AnimationInfo[] info, string str)
	{
		return info [0].clip.name.Equals (str);
	}

	void createClearData ()
	{
		SQLiteDB db = new SQLiteDB ();
		string dbFile = Application.persistentDataPath + "/database.db";
		db.Open (dbFile);
		db.Key ("YOUR_DATABASE_KEY");

		float tmpTime = GameObject.Find ("Timer").GetComponent<TimeCount> ().floatTime;

		Debug.Log (tmpTime);

		if (GameObject.Find ("GameServiceManager") != null) {
			GameObject.Find ("GameServiceManager").GetComponent<GameServiceManager> ().SendScore (((LeaderBoardEnum)stage - 1), (long)(tmpTime * 100.0f));
		}

		string query = "select time from ranking where stageid = " + stage + " order by time limit 1";
		SQLiteQuery com = new SQLiteQuery (db, query);
		float bestTime = 0.0f;
		while (com.Step ()) {
			bestTime = (float)com.GetDouble ("time");
		}
		com.Release ();

		if (tmpTime < bestTime) {
			nRecord.SetActive (true);
		}

		query = "select * from archievement where stageid = " + stage;
		com = new SQLiteQuery (db, query);

		int[] tmp = new int[3] { 0, 0, 0 };
		while (com.Step ()) {
			tmp [0] = com.GetInteger ("arc1");
			tmp [1] = com.GetInteger ("arc2");
			tmp [2] = com.GetInteger ("arc3");
		}
		com.Release ();

		query = "insert into ranking (stageid, time) values(" + stage + ", " + tmpTime.ToString (System.Globalization.CultureInfo.InvariantCulture) + ")";

		com = new SQLiteQuery (db, query);
		com.Step ();
		com.Release ();

		string com2 = "select * from archievement where stageid = " + stage;
		com = new SQLiteQuery (db, com2);
		int arch1 = 1;
		int arch2 = 0;
		int arch3 = 0;
		int mission2 = 0;
		float mission3 = 0;
		while (com.Step ()) {
			if (stage == 12 || stage == 24) {
				cleared = com.GetInteger ("arc1");
			}
			arch2 = com.GetInteger ("arc2");
			arch3 = com.GetInteger ("arc3");
			mission2 = com.GetInteger ("mission2");
			mission3 = (float)com.GetDouble ("mission3");
			Debug.Log (com.GetDouble ("mission3"));
		}
		com.Release ();

		cgui.GetComponent<CreateClearData> ().create (mission2, mission3);
		if ((mission2 > 0 && getItem == mission2) || (mission2 == 0 && !isDamage)) {
			arch2 = 1;
		}
		if (tmpTime < mission3) {
			arch3 = 1;
		}

		int possible = 1 + arch2 + arch3 - tmp [0] - tmp [1] - tmp [2];
		//獲得出来る宝物検索
		query = "select * from archievement where stageid < 30";
		com = new SQLiteQuery (db, query);
		int count = 0;
		while (com.Step ()) {
			count += com.GetInteger ("arc1");
			count += com.GetInteger ("arc2");
			count += com.GetInteger ("arc3");
		}
		com.Release ();



		if (arch2 + arch3 + 1 == 3) {
			if ((tmp [0] + tmp [1] + tmp [2]) == 3) {
				stampState = 1;
			} else {
				stampState = 2;
			}
		} else {
			stampState = 0;
		}
			
		GameObject.Find ("Star1").SetActive (true);
		GameObject.Find ("Star2").SetActive (true);
		GameObject.Find ("Star3").SetActive (true);

		GameObject.Find ("Star1").GetComponent<TreasureStar> ().act = true;
		GameObject.Find ("Star2").GetComponent<TreasureStar> ().act = true;
		GameObject.Find ("Star3").GetComponent<TreasureStar> ().act = true;

		if (tmp [0] == 1) {
			GameObject.Find ("Star1").GetComponent<TreasureStar> ().state = 2;
		} else if (arch1 == 1) {
			GameObject.Find ("Star1").GetComponent<TreasureStar> ().state = 1;
		} else {
			GameObject.Find ("Star1").GetComponent<TreasureStar> ().state = 0;
		}


		if (tmp [1] == 1) {
			GameObject.Find ("Star2").GetComponent<TreasureStar> ().state = 2;
		} else if (arch2 == 1) {
			GameObject.Find ("Star2").GetComponent<TreasureStar> ().state = 1;
		} else {
			GameObject.Find ("Star2").GetComponent<TreasureStar> ().state = 0;
		}


		if (tmp [2] == 1) {
			GameObject.Find ("Star3").GetComponent<TreasureStar> ().state = 2;
		} else if (arch3 == 1) {
			GameObject.Find ("Star3").GetComponent<TreasureStar> ().state = 1;
		} else {
			GameObject.Find ("Star3").GetComponent<TreasureStar> ().state = 0;
		}

		GameObject.Find ("Star1").GetComponent<TreasureStar> ().getBase ();
		GameObject.Find ("Star2").GetComponent<TreasureStar> ().getBase ();
		GameObject.Find ("Star3").GetComponent<TreasureStar> ().getBase ();

		string com3 = "update archievement set arc1=1,arc2=" + arch2 + ",arc3=" + arch3 + " where stageid = " + stage;
		com = new SQLiteQuery (db, com3);
		com.Step ();
		com.Release ();

		query = "select border from collection where itemid < 30";
		com = new SQLiteQuery (db, query);
		int mcount = 0;
		while (com.Step ()) {
			int bor = com.GetInteger ("border");
			if (bor > count && bor <= count + possible) {
				getTreasure = true;
				GameObject.Find ("GameServiceManager").GetComponent<GameServiceManager> ().Progress (AchievmentEnum.e_22_collectprincess, 1, 4);
				GameObject.Find ("GameServiceManager").GetComponent<GameServiceManager> ().Progress (AchievmentEnum.e_23_thiefprincess, 1, 8);
				GameObject.Find ("GameServiceManager").GetComponent<GameServiceManager> ().Progress (AchievmentEnum.e_24_collectorprincess, 1, 12);
				GameObject.Find ("GameServiceManager").GetComponent<GameServiceManager> ().Progress (AchievmentEnum.e_0_Athiefprincess, 1, 16);
				border = bor;
				treasureMaterial = mcount;
				break;
			}
			mcount++;
		}
		com.Release ();


		//ハイパーお姫様獲得条件
		query = "select arc2, mission2 from archievement where stageid < 25";
		com = new SQLiteQuery (db, query);
		bool hflag = true;

		while (com.Step ()) {
			int mis = com.GetInteger ("mission2");
			int ar = com.GetInteger ("arc2");
			if (mis == 0) {
			} else if (ar == 0) {
				hflag = false;
			}
		}
		com.Release ();
		if (hflag) {
			GameObject.Find ("GameServiceManager").GetComponent<GameServiceManager> ().Complete (AchievmentEnum.e_10_maharajaprincess);
		}

		//シークレットお姫様獲得条件
		query = "select arc3 from archievement where stageid < 25";
		com = new SQLiteQuery (db, query);
		bool sflag = true;

		while (com.Step ()) {
			int ar = com.GetInteger ("arc3");
			if (ar != 1) {
				sflag = false;
			}
		}
		com.Release ();
		if (sflag) {
			GameObject.Find ("GameServiceManager").GetComponent<GameServiceManager> ().Complete (AchievmentEnum.e_12_ninjaprincess);
		}

		//デラックスお姫様
		query = "select arc2 from archievement where stageid > 12 and stageid <17";
		com = new SQLiteQuery (db, query);
		bool dflag = true;

		while (com.Step ()) {
			int ar = com.GetInteger ("arc2");
			if (ar != 1) {
				dflag = false;
			}
		}
		com.Release ();
		if (dflag) {
			GameObject.Find ("GameServiceManager").GetComponent<GameServiceManager> ().Complete (AchievmentEnum.e_20_richprincess);
		}
		db.Close ();
	}

	//ゴブリンのフラグ設定
	void setGobrinflag() {
		isGobrin = true;
		GameObject[] gobrins = GameObject.FindGameObjectsWithTag("Gobrin");
		foreach (GameObject go in gobrins) {
			if (go.GetComponent<GobrinControl> () != null) {
				int[] wp = go.GetComponent<GobrinControl> ().watchPoint ();
				if (wp [0] == position [0] && wp [1] == position [1]) {
					gobrin = go;
					go.GetComponent<Animator> ().SetBool ("Found", true);
				}
			}
		}

		if (GameObject.Find ("GameServiceManager") != null) {
			GameObject.Find ("GameServiceManager").GetComponent<GameServiceManager> ().Progress (AchievmentEnum.e_11_scareprincess, 1, 100);
		}

	}

	//バハムートのフラグ設定
	void setBahamutflag() {
		isBahamut = true;
		GameObject[] tmpbahamut = GameObject.FindGameObjectsWithTag("Bahamut");
		foreach (GameObject go in tmpbahamut) {
			if (go.GetComponent<BahamutControl> () != null) {
				int[] p = go.GetComponent<BahamutControl> ().position;
				if ((p [0] == position [0] && p [1] == position [1]) || 
				    (p[0] == destination[0] && p[1] == destination[1])) {
					bahamut = go;
					position [0] = p [0];
					position [1] = p [1];
					setPosition ();
				}
			}
		}
		if (GameObject.Find ("GameServiceManager") != null) {
			GameObject.Find ("GameServiceManager").GetComponent<GameServiceManager> ().Progress (AchievmentEnum.e_6_burntprincess, 1, 100);
		}

	}

	void setCanonflag() {
		GameObject[] canons = GameObject.FindGameObjectsWithTag("Canon");
		foreach (GameObject go in canons) {
			if (go.GetComponent<SetCanon> () != null) {
				int[] wp = go.GetComponent<SetCanon> ().position;
				if (wp [0] == position [0] && wp [1] == position [1]) {
					destination [0] = go.GetComponent<SetCanon> ().destination [0];
					destination [1] = go.GetComponent<SetCanon> ().destination [1];
					canon = go;
				}
			}
		}
	}

	//一時停止
	bool endPause(){
		timer += Time.deltaTime;

		if (timer >= pauseTime) {
			return true;
		}
		return false;
	}

	//移動終了の判定
	bool endMove(){
		if (isWalk) {
			if (timer < walkTime && walkcount == 0) {
				GameObject.Find ("Walk").GetComponent<Player>().play();
				walkcount++;
			}
			if(timer >= walkTime){
				walkcount = 0;
				return true;
			}
		}else if (isJump) {
			if (timer >= jumpTime) {
				GameObject.Find ("Land").GetComponent<Player>().play();
				return true;
			}
		}else if(isFall){
			if (once2 && timer >= fallTime/8) {
				if (GameObject.Find ("GameServiceManager") != null) {
					GameObject.Find ("GameServiceManager").GetComponent<GameServiceManager> ().Progress (AchievmentEnum.e_7_fallenprincess, 1, 100);
				}
				GameObject.Find ("Fall").GetComponent<Player>().play();
				once2 = false;
			}
			if (timer >= fallTime) {
				destination = getNext ();
				position [0] = destination [0];
				position [1] = destination [1];
				setPosition ();
				minusLife ();
				if (getPath () == 3) {
					if (position [1] == 0) {
						angle = 0;
					} else if (map [position [0]] [position [1] - 1] == 1) {
						angle = 1;
					} else {
						angle = 0;
					}
				}
				return true;
			}
		}else if(isGobrin){
			if (timer >= gobrinTime) {
				isGobrin = false;
				gobrin.GetComponent<Animator> ().SetBool ("Found", false);
				destination = getNext ();
				position [0] = destination [0];
				position [1] = destination [1];
				setPosition ();
				minusLife ();
				if (getPath () == 3) {
					if (position [1] == 0) {
						angle = 0;
					} else if (map [position [0]] [position [1] - 1] == 1) {
						angle = 1;
					} else {
						angle = 0;
					}
				}
				return true;
			}
		} else if (isBahamut) {
			if (timer >= bahamutTime) {
				isBahamut = false;
				destination [0] = bahamut.GetComponent<BahamutControl> ().trapDestination [0];
				destination [1] = bahamut.GetComponent<BahamutControl> ().trapDestination [1];
				position [0] = destination [0];
				position [1] = destination [1];
				setPosition ();
				minusLife ();
				if (getPath () == 3) {
					if (position [1] == 0) {
						angle = 0;
					} else if (map [position [0]] [position [1] - 1] == 1) {
						angle = 1;
					} else {
						angle = 0;
					}
				}
				return true;
			}
		} else if (isCanonAnimation) {
			if (timer >= canonTime) {
				isCanonAnimation = false;
				position [0] = destination [0];
				position [1] = destination [1];
				setPosition ();
				if (getPath () == 3) {
					if (position [1] == 0) {
						angle = 0;
					} else if (map [position [0]] [position [1] - 1] == 1) {
						angle = 1;
					} else {
						angle = 0;
					}
				}
				return true;
			}
		} else if (escapeBog) {
			if (timer >= bogTime) {
				escapeBog = false;
				destination = getNext ();
				position [0] = destination [0];
				position [1] = destination [1];
				setPosition ();
				if (getPath () == 3) {
					if (position [1] == 0) {
						angle = 0;
					} else if (map [position [0]] [position [1] - 1] == 1) {
						angle = 1;
					} else {
						angle = 0;
					}
				}
				return true;
			}
		}
		return false;
	}

	//移動をリセット
	void resetFlag(){
		isMove = false;
		isWalk = false;
		isJump = false;
		endJump = true;
		once2 = true;
		isCanonAnimation = false;

		if (GameObject.Find ("CanonSprite") != null) {
			GameObject.Find ("CanonSprite").GetComponent<Animator> ().SetBool ("Explode", false);
		}

		timer = 0.0f;
		position [0] = destination [0];
		position [1] = destination [1];
		setPosition ();
	}

	//GUI押されたかどうか
	bool onGUI ()
	{
		if (Input.touchCount > 0) {
			if (Input.GetTouch (0).phase == TouchPhase.Began) {
				Ray ray = Camera.main.ScreenPointToRay (Input.GetTouch (0).position);
				RaycastHit hit = new RaycastHit ();
				if (Physics.Raycast (ray, out hit, 1000)) {
					GameObject obj = hit.collider.gameObject;
					if (obj.name.Equals ("Button")) {
						return true;

					}
				}
			}
		}
		return false;
	}

	void drawPause()
	{
		isPause = true;
		GameObject.Find ("BGM").GetComponent<Player> ().pause ();
		Debug.Log ("pause");
		pgui.SetActive (true);
		pgui.GetComponent<PauseData> ().setData ();
	}

	//２点間の距離が閾値より大きいかどうか
	int moveDist(Vector2 after){
		if (
			Mathf.Pow (after.x - point.x, 2) + Mathf.Pow (after.y - point.y, 2) < thr) {
			return 1;
		} else {
			return 2;
		}
	}

	//進む道の判定
	int moveDecide(int dist){
		int pathKind = getPath ();
		switch (pathKind) {
		case 1:
			destination [0] = position [0] + 1 * dist;
			destination [1] = position [1];
			break;
		case 2:
			destination [0] = position [0];
			destination [1] = position [1] + 1 * dist;
			break;
		case 3:
			destination [0] = position [0] + angle * dist;
			destination [1] = position [1] + (1 - angle) * dist;
			break;
		}

		if (destination [0] >= map.Length || destination [1] >= map [0].Length || map [destination [0]] [destination [1]] == 0) {
			return -1;
		}
		if (trapJudge (destination)) {
			return 0;
		}
		return pathKind;
	}

	//罠があるかどうか
	bool trapJudge(int[] destination){
		if (isTrap [destination [0]] [destination [1]] > 0 && isTrap[destination[0]][destination[1]] < 5 && isTrap [destination [0]] [destination [1]] != 2) {
			return true;
		}
		return false;
	}

	//道の種類を決める
	int getPath(){
		int kind = 0;
		if (position [0] + 1 < map.Length) {
			kind += map [position [0] + 1] [position [1]];
		}
		if (position [1] + 1 < map [position [0]].Length) {
			kind += map [position [0]] [position [1] + 1] * 2;
		}
		return kind;
	}

	//アニメーション
	void animate(int kind, int dist){
		isMove = true;
		switch (kind){
		case 1: 
			angle = 0;
			break;
		case 2: 
			angle = 1;
			break;
		case 3: 
			angle = 1-angle;
			break;
		}

		switch(kind){
		case -1:
			isMove = false;
			break;
		case 0:
			GameObject.Find ("PrincessVoice").GetComponent<Player>().play();
			switch (isTrap [destination [0]] [destination [1]]) {
			case 1:
				move (dist);
				isFall = true;
				break;
			case 3:
				setBahamutflag ();
				break;
			case 4:
				move (dist);
				isBog = true;
				minusLife ();
				caught = 10;
				GameObject.Find ("BogSound").GetComponent<Player>().play();
				count1.SetActive (true);
				count2.SetActive (true);
				changeCount ();
				break;
			}
			break;
		default:
			move (dist);
			break;
		}
	}

	Hashtable createTable(int x, int z, iTween.EaseType type, float time){
		Hashtable table = new Hashtable ();
		table.Add ("x", x);
		table.Add ("z", z);
		table.Add ("easetype", type);
		table.Add ("time", time);
		return table;
	}

	Hashtable createTable(int x, float z, iTween.EaseType type, float time){
		Hashtable table = new Hashtable ();
		table.Add ("x", x);
		table.Add ("z", z);
		table.Add ("easetype", type);
		table.Add ("time", time);
		return table;
	}

	void jumpAnimation(){
	}

	//ゲームストップ
	void stopTimer(){
		Time.timeScale = 0;
	}

	//行き先の計算
	public int[] getNext(){
		int kind = getPath ();
		int[] next = new int[2];
		switch (kind) {
		case 1:
			next [0] = position [0] + 1;
			next [1] = position [1];
			break;
		case 2:
			next [0] = position [0];
			next [1] = position [1] + 1;
			break;
		case 3:
			next [0] = position [0] + angle;
			next [1] = position [1] + 1 - angle;
			break;
		}
		return next;
	}

	//位置の設定
	void setPosition(){
		Vector3 tmp = transform.position;
		tmp.x = position [0];
		tmp.z = position [1];
		transform.position = tmp;
	}

	//移動
	void move(int dist){
		if (dist == 1) {
			if (destination [0] + destination [1] == 24) {
				iTween.MoveTo (gameObject, createTable (destination [0], 11.3f, iTween.EaseType.linear, walkTime));
			} else {
				iTween.MoveTo (gameObject, createTable (destination [0], destination [1], iTween.EaseType.linear, walkTime));
			}
			isWalk = true;
		}else if (life >= 1) {
			isJump = true;
			endJump = false;
			if (GameObject.Find ("GameServiceManager") != null) {
				GameObject.Find ("GameServiceManager").GetComponent<GameServiceManager>().Progress (AchievmentEnum.e_19_jumpprincess, 1, 100);
			}
			GameObject.Find ("Jump").GetComponent<Player>().play();

		} else {
			isMove = false;
		}
	}

	void minusLife()
	{
		isDamage = true;
		life -= 1;
		zetaminus.SetActive (true);
		zetaminus.GetComponent<LifeMinus> ().move ();
		GameObject.Find ("Boss").GetComponent<Animator> ().SetBool ("isWake", true);
		GameObject.Find ("Sweat").GetComponent<Animator> ().SetBool ("isSweat", true);
	}


}
