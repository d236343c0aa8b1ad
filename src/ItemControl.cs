/*
 * A pickup on a grid cell that triggers when the Princess's position matches its truncated x and
 * z. kind 0 counts a medal, kind 1 takes three seconds off the timer, and kind 2 adds a life up to
 * 3. Kinds 1 and 2 also report achievement progress when a GameServiceManager exists. After
 * pickup, got stays true and the object destroys itself 1.1 seconds later.
 */
using UnityEngine;

public class ItemControl : MonoBehaviour {
	public int kind;//0:メダルかるぷ 1:タイムアタック 2:いねむりぷりんせす
	private bool got;
	private float time;
	private int[] position;

	// Use this for initialization
	void Start () {
		time = 0.0f;
		// The cast to int truncates, so the item must sit at coordinates whose whole parts equal
		// the Princess's grid position.
		position = new int[]{(int)transform.position.x,(int)transform.position.z};
	}
	// Update is called once per frame
	void Update () {
		int[] pos=GameObject.Find("Princess").GetComponent<CharaControl>().position;
		if(position[0]==pos[0]&&position[1]==pos[1]){
			// For kind 0 the Animator flag is set on every frame she stands here. The sound and
			// the getItem count happen only once, guarded by got.
			if(kind==0){
				GetComponent<Animator>().SetBool("isGet",true);
				if(!got){
					GameObject.Find("MedalSound").GetComponent<Player>().play();
					GameObject.Find("Princess").GetComponent<CharaControl>().getItem++;
				}
				got=true;
			}else if(kind==1){
				if(!got){
					GameObject.Find("Timer").GetComponent<TimeCount>().item();
					GetComponent<Animator>().SetBool("isGet",true);
					if(!got){
					GameObject.Find("Item").GetComponent<Player>().play();
						}
					if(GameObject.Find("GameServiceManager")!=null){
						GameObject.Find("GameServiceManager").GetComponent<GameServiceManager>().Progress(AchievmentEnum.e_26_timeprincess, 1.0, 100.0);
					}
					got=true;
				}
			}else if(kind==2){
				if(!got){
					// life is raised only while it is not 3, so starting from 3 or less it never
					// goes above 3.
					if(GameObject.Find("Princess").GetComponent<CharaControl>().life!=3){
						GameObject.Find("Princess").GetComponent<CharaControl>().life++;
					}
					GetComponent<Animator>().SetBool("isGet",true);
					if(!got){
					GameObject.Find("Item").GetComponent<Player>().play();
					}
					if(GameObject.Find("GameServiceManager")!=null){
						GameObject.Find("GameServiceManager").GetComponent<GameServiceManager>().Progress(AchievmentEnum.e_27_sleepingprincess, 1.0, 100.0);
					}
					got=true;
				}
			}
		}
		// The countdown starts after pickup so the get animation can play before Destroy. It uses
		// deltaTime, so it pauses while timeScale is 0.
		if(got){
			time+=Time.deltaTime;
			if(time>1.1){
				Destroy(gameObject);
			}
		}
	
	}
}
