/*
 * Runs the tutorial as a step machine on indicator, advanced from Update only while no ReadyGo
 * object exists. Most steps show one obj panel and move on at the next touch start. Step 2 waits
 * for a tap and moves the character forward, step 4 waits for a swipe and plays a jump, and step
 * 12 loads Stage1. isAct and time drive the two timed moves.
 */
using UnityEngine;
using System.Collections;

public class Tutorial1 : MonoBehaviour {
	public bool startGame;
	private int indicator;
	private bool isAct;
	private float time;

	GameObject tap, swipe;
	/// <summary>
	/// Indexes 0 to 9 are used, so this needs at least ten entries.
	/// </summary>
	public GameObject[] obj;

	void Start () {
		time = 0f;
		isAct = false;
		indicator = 0;
		foreach(GameObject o in obj){
			o.SetActive(false);
		}
		// Found before being hidden, since GameObject.Find skips inactive objects.
		tap = GameObject.Find("TapMe");
		swipe = GameObject.Find("SwipeMe");
		tap.SetActive(false);
		swipe.SetActive(false);
	}

	void Update () {
		if(GameObject.Find("ReadyGo")==null){
			controler();
		}
	}

	void controler(){
		switch(indicator){
		case 0:
			obj[0].SetActive(true);
			if (Input.touchCount > 0) {
				// Began lasts one frame per touch, so each touch advances only one step.
				if(Input.GetTouch(0).phase == TouchPhase.Began){
					indicator++;
					GameObject.Find ("TutorialSound").GetComponent<Player>().play();
				}
			}
			break;
		case 1:
			obj[0].SetActive(false);
			obj[1].SetActive(true);
			if (Input.touchCount > 0) {
				if(Input.GetTouch(0).phase == TouchPhase.Began){
					indicator++;
				}
			}
			break;
		case 2:
			obj[1].SetActive(false);
			
			tap.SetActive(true);
			tap.GetComponent<Animator>().SetBool("isActive",true);
			
			if (Input.touchCount > 0) {
				// isAct blocks further taps until the move below finishes.
				if(Input.GetTouch(0).phase == TouchPhase.Began && isAct==false){
					isAct = true;
					// iTween moves this object linearly to x 1, z 0 over 0.2, the same span that
					// time waits for below.
					iTween.MoveTo(gameObject,createTable(1,0,iTween.EaseType.linear,0.2f));
					GameObject.Find("SpritePrincess").GetComponent<Animator>().SetBool("isRun",true);
					GameObject.Find("Walk").GetComponent<Player>().play();
				}
			}
			
			if(isAct==true){
				time += Time.deltaTime;
				tap.SetActive(false);
				// After more than 0.2 of accumulated deltaTime, the run animation stops and the
				// step advances; time is reset for the jump step.
				if(time>0.2f){
					GameObject.Find("SpritePrincess").GetComponent<Animator>().SetBool("isRun",false);
					isAct = false;
					indicator++;
					GameObject.Find ("TutorialSound").GetComponent<Player>().play();
					time = 0f;
				}
			}

			break;
		case 3:
			obj[2].SetActive(true);
			if (Input.touchCount > 0) {
				if(Input.GetTouch(0).phase == TouchPhase.Began){
					indicator++;
				}
			}
			break;
		case 4:
			obj[2].SetActive(false);
			swipe.SetActive(true);
			if (Input.touchCount > 0) {
				if(Input.GetTouch(0).phase == TouchPhase.Moved && isAct==false){
					isAct = true;
					GameObject.Find("SpritePrincess").GetComponent<Animator>().SetBool("isJump",true);
					GameObject.Find("Jump").GetComponent<Player>().play();
				}
			}
			if(isAct==true){
				swipe.SetActive(false);
				time += Time.deltaTime;
				// slow stays 0 until time reaches 0.2, then rises to 1 at 0.4, sliding x from 1 to
				// 3; at time 0.3 slow is 0.5 and x is 2. z stays 0.
				float slow = Mathf.Min(Mathf.Max(time*5-1,0),1);
				float xaxi = 3 * slow + 1 * (1-slow);
				float zaxi = 0 * slow + 0 * (1-slow);
				
				Vector3 vec = this.transform.position;
				vec.x = xaxi;
				vec.z = zaxi;
				this.transform.position = vec;
				
				
				// Landing comes at 0.6, after the slide has ended at 0.4.
				if(time>0.6f){
					GameObject.Find("SpritePrincess").GetComponent<Animator>().SetBool("isJump",false);
					GameObject.Find("Land").GetComponent<Player>().play();
					isAct = false;
					indicator++;
					GameObject.Find ("TutorialSound").GetComponent<Player>().play();
				}
			}
		
			break;
		case 5:
			obj[3].SetActive(true);
			Vector3 vec2 = this.transform.position;
			// x is pinned at 4 on every frame while this step is shown.
			vec2.x = 4f;
			this.transform.position = vec2;
			if (Input.touchCount > 0) {
				if(Input.GetTouch(0).phase == TouchPhase.Began){
					indicator++;
					GameObject.Find ("TutorialSound").GetComponent<Player>().play();
				}
			}
			break;
		case 6:
			obj[3].SetActive(false);
			obj[4].SetActive(true);
			if (Input.touchCount > 0) {
				if(Input.GetTouch(0).phase == TouchPhase.Began){
					indicator++;
					GameObject.Find ("TutorialSound").GetComponent<Player>().play();
				}
			}
			break;
		case 7:
			obj[4].SetActive(false);
			obj[5].SetActive(true);
			if (Input.touchCount > 0) {
				if(Input.GetTouch(0).phase == TouchPhase.Began){
					indicator++;
					GameObject.Find ("TutorialSound").GetComponent<Player>().play();
				}
			}
			break;
		case 8:
			obj[5].SetActive(false);
			obj[6].SetActive(true);
			if (Input.touchCount > 0) {
				if(Input.GetTouch(0).phase == TouchPhase.Began){
					indicator++;
					GameObject.Find ("TutorialSound").GetComponent<Player>().play();
				}
			}
			break;
		case 9:
			obj[6].SetActive(false);
			obj[7].SetActive(true);
			if (Input.touchCount > 0) {
				if(Input.GetTouch(0).phase == TouchPhase.Began){
					indicator++;
					GameObject.Find ("TutorialSound").GetComponent<Player>().play();
				}
			}
			break;
		case 10:
			obj[7].SetActive(false);
			obj[8].SetActive(true);
			if (Input.touchCount > 0) {
				if(Input.GetTouch(0).phase == TouchPhase.Began){
					indicator++;
					GameObject.Find ("TutorialSound").GetComponent<Player>().play();
				}
			}
			break;
		case 11:
			obj[8].SetActive(false);
			obj[9].SetActive(true);
			if (Input.touchCount > 0) {
				if(Input.GetTouch(0).phase == TouchPhase.Began){
					indicator++;
					GameObject.Find ("TutorialSound").GetComponent<Player>().play();
				}
			}
			break;
		case 12:
			Instantiate((GameObject)Resources.Load("Loading"), new Vector3(0f,0f,0f), Quaternion.identity);
			Application.LoadLevel("Stage1");
			break;
		}
	}

	/// <summary>
	/// Builds the iTween argument table with the keys x, z, easetype and time.
	/// </summary>
	private Hashtable createTable(int x, int z, iTween.EaseType type, float time){
		Hashtable table = new Hashtable();
		table.Add("x", x);
		table.Add("z", z);
		table.Add("easetype", type);
		table.Add("time", time);
		return table;
	}
}
