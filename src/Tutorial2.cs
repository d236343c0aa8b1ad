/*
 * Runs a scripted tutorial as a step counter. Each frame with no ReadyGo object present, controler
 * hides the previous hint in obj, shows the current one, and moves on when a touch begins, playing
 * a sound. Step 5 places this object at x 6, z 4. Step 8 waits for a swipe, then slides the object
 * to x 8 while the SpritePrincess jump animation plays. Step 13 spawns the Loading prefab and
 * loads Stage2.
 */
using UnityEngine;
using System.Collections;

public class Tutorial2 : MonoBehaviour {

	public bool startGame;
	/// <summary>
	/// Hints are shown one per step; controler reads indices 0 to 11, so the array needs at least
	/// twelve entries.
	/// </summary>
	public GameObject[] obj;
	/// <summary>
	/// Current step from 0 to 13; it only ever goes up.
	/// </summary>
	private int indicator;
	private GameObject cgui;
	/// <summary>
	/// True while the step-8 slide runs, so a second swipe cannot restart it.
	/// </summary>
	private bool isAct;
	/// <summary>
	/// Seconds spent in the step-8 slide; it grows only while isAct is set.
	/// </summary>
	private float time;
	private GameObject tap;
	private GameObject swipe;

	// Use this for initialization
	void Start () {

		indicator = 0;
		for(int i=0;i<obj.Length;i++){
			obj[i].SetActive(false);
		}

		// Both objects are looked up before they are deactivated, because GameObject.Find returns
		// only active objects.
		tap = GameObject.Find("TapMe");
		swipe = GameObject.Find("SwipeMe");
		tap.SetActive(false);
		swipe.SetActive(false);

	}
	
	// Update is called once per frame
	void Update () {

		// The steps are frozen while an object named ReadyGo is active in the scene.
		if(GameObject.Find("ReadyGo") == null){
			controler();
		}

	}

	private void controler(){
		// Each step repeats its SetActive calls every frame and advances only on the frame a touch
		// begins, so holding a finger down moves just one step.
		switch(indicator){
		case 0:
			obj[0].SetActive(true);
			if(Input.touchCount > 0){
				if(Input.GetTouch(0).phase == TouchPhase.Began){
					indicator++;
					GameObject.Find("TutorialSound").GetComponent<Player>().play();
				}
			}
			break;
		case 1:
			obj[0].SetActive(false);
			obj[1].SetActive(true);
			if(Input.touchCount > 0){
				if(Input.GetTouch(0).phase == TouchPhase.Began){
					indicator++;
					GameObject.Find("TutorialSound").GetComponent<Player>().play();
				}
			}
			break;
		case 2:
			obj[1].SetActive(false);
			obj[2].SetActive(true);
			if(Input.touchCount > 0){
				if(Input.GetTouch(0).phase == TouchPhase.Began){
					indicator++;
					GameObject.Find("TutorialSound").GetComponent<Player>().play();
				}
			}

			break;
		case 3:
			obj[2].SetActive(false);
			obj[3].SetActive(true);
			if(Input.touchCount > 0){
				if(Input.GetTouch(0).phase == TouchPhase.Began){
					indicator++;
					GameObject.Find("TutorialSound").GetComponent<Player>().play();
				}
			}

			break;
		case 4:
			obj[3].SetActive(false);
			obj[4].SetActive(true);
			if(Input.touchCount > 0){
				if(Input.GetTouch(0).phase == TouchPhase.Began){
					indicator++;
					GameObject.Find("TutorialSound").GetComponent<Player>().play();
				}
			}

			break;
		case 5:
			obj[4].SetActive(false);
			obj[5].SetActive(true);
			// Keeps y and pins this object at x 6, z 4, the start point of the step-8 slide.
			Vector3 place = transform.position;
			place.x = 6;
			place.z = 4;
			transform.position = place;
			if(Input.touchCount > 0){
				if(Input.GetTouch(0).phase == TouchPhase.Began){
					indicator++;
					GameObject.Find("TutorialSound").GetComponent<Player>().play();
				}
			}
			
			break;
		case 6:
			obj[5].SetActive(false);
			obj[6].SetActive(true);
			if(Input.touchCount > 0){
				if(Input.GetTouch(0).phase == TouchPhase.Began){
					indicator++;
					GameObject.Find("TutorialSound").GetComponent<Player>().play();
				}
			}
			
			break;	
		case 7:
			obj[6].SetActive(false);
			obj[7].SetActive(true);
			if(Input.touchCount > 0){
				if(Input.GetTouch(0).phase == TouchPhase.Began){
					indicator++;
				}
			}
			
			break;
		case 8:
			obj[7].SetActive(false);
			// Step 8 shows the swipe hint; the first Moved touch starts the jump, and isAct stops
			// it from firing again.
			swipe.SetActive(true);
			
			if(Input.touchCount > 0){
				if(Input.GetTouch(0).phase == TouchPhase.Moved && !isAct){
					isAct = true;
					GameObject.Find("SpritePrincess").GetComponent<Animator>().SetBool("isJump", true);
					GameObject.Find("Jump").GetComponent<Player>().play();
				}
			}

			if(isAct){
				swipe.SetActive(false);
				time += Time.deltaTime;

				// Progress stays 0 for the first 0.2 s, then rises linearly to 1 at 0.4 s; at time
				// 0.3, 0.3*5-1 gives 0.5.
				float parsent = Mathf.Min(Mathf.Max(time * 5 - 1, 0), 1);

				// X moves linearly from 6 to 8 (7 at progress 0.5); z goes from 4 to 4, so it
				// stays at 4.
				float zXpos = 8f * parsent + 6f * (1 - parsent);
				float zZpos = 4f * parsent + 4f * (1 - parsent);
				
				Vector3 table5 = transform.position;
				table5.x = zXpos;
				table5.z = zZpos;
				transform.position = table5;
				// After 0.6 s the object has sat at x 8 for 0.2 s; the jump flag is cleared, the
				// landing sound plays and the next step begins.
				if(time > 0.6f){
					GameObject.Find("SpritePrincess").GetComponent<Animator>().SetBool("isJump", false);
					GameObject.Find("Land").GetComponent<Player>().play();
					isAct = false;
					indicator++;
					GameObject.Find("TutorialSound").GetComponent<Player>().play();
				}
			}

			break;
		case 9:
			// No hiding is needed here, because step 8 already hid obj[7].
			obj[8].SetActive(true);
			if(Input.touchCount > 0){
				if(Input.GetTouch(0).phase == TouchPhase.Began){
					indicator++;
					GameObject.Find("TutorialSound").GetComponent<Player>().play();
				}
			}

			break;
		case 10:
			obj[8].SetActive(false);
			obj[9].SetActive(true);
			if(Input.touchCount > 0){
				if(Input.GetTouch(0).phase == TouchPhase.Began){
					indicator++;
					GameObject.Find("TutorialSound").GetComponent<Player>().play();
				}
			}
			
			break;
		case 11:
			obj[9].SetActive(false);
			obj[10].SetActive(true);
			if(Input.touchCount > 0){
				if(Input.GetTouch(0).phase == TouchPhase.Began){
					indicator++;
					GameObject.Find("TutorialSound").GetComponent<Player>().play();
				}
			}

			break;
		case 12:
			obj[10].SetActive(false);
			obj[11].SetActive(true);
			if(Input.touchCount > 0){
				if(Input.GetTouch(0).phase == TouchPhase.Began){
					indicator++;
					GameObject.Find("TutorialSound").GetComponent<Player>().play();
				}
			}

			break;
		case 13:
			// Each false?1:0 yields 0, so the Loading prefab appears at the origin before the
			// Stage2 load.
			Instantiate((GameObject)Resources.Load("Loading"), new Vector3(false?1:0, false?1:0, false?1:0), Quaternion.identity);
			Application.LoadLevel("Stage2");
			break;
		}
	}

	/// <summary>
	/// Builds an iTween argument table with x and z targets, an ease type and a time in seconds.
	/// </summary>
	Hashtable createTable(int x, int z, iTween.EaseType type, float time){
		Hashtable table = new Hashtable();
		table.Add("x", x);
		table.Add("z", z);
		table.Add("easetype", type);
		table.Add("time", time);

		return table;
	}
}
