/*
 * Moves a character along a grid route by touch. A drag longer than dist jumps two cells and a
 * shorter one walks one, each tweened with iTween while input waits walkTime or jumpTime. The
 * route runs beforeRoute, then routeA or routeB, then afterRoute, and each entry is a direction, 0
 * for forward and 1 for sideways.
 */
using UnityEngine;

public class CharaAction : MonoBehaviour {
	/// <summary>
	/// Compared with the squared pixel distance, so 2500 means a 50-pixel drag.
	/// </summary>
	public float dist = 2500.0f;    //歩行・跳躍判定
	public float walkTime = 0.5f;
	public float jumpTime = 2f;	
	
	private bool isTouch = false;
	private Vector2 mouse;   	    //プレイヤーのタッチ座標
	private Vector3 player;			//ブタの位置情報

	public bool isWalk = false;
	public bool isJump = false;
	public bool isMove = false;
	
	private float timer = 0.0f;
	
	public int[] beforeRoute;  		//経路
	public int[] routeA;
	public int[] routeB;
	public int[] afterRoute;
	
	private int place = 0;
	private int routeState = 0; 	//0:before,1:A,2:B,3:after,4:end

	void Start () {
		isTouch = false;
		isWalk = false;
		isJump = false;
		place = 0;
		routeState = 0;
		timer = 0.0f;
		Debug.Log("Screen : " + Screen.width + "," + Screen.height);
	}
		
	void Update () {
 		if(isMove){
			timer += Time.deltaTime;
			// A refused jump still sets isMove, so input waits the full jumpTime.
			if((isWalk && timer > walkTime) || (isJump && (timer > jumpTime))){
				isWalk = false;
				isJump = false;
				isMove = false;
				timer = 0.0f;
			}
		}else{
			timer = 0.0f;
			//歩行・跳躍判定
			if(Input.touchCount > 0 && Input.GetTouch (0).phase == TouchPhase.Began){
				isTouch = true;
				mouse = Input.GetTouch(0).position;
			}
			if(isTouch && Input.touchCount > 0){
				//移動先決定
				if(Input.GetTouch(0).phase == TouchPhase.Ended && routeState < 4){
					isTouch = false;
					
					Vector2 pos = Input.GetTouch(0).position;
					
					// E.g. a drag from (100,100) to (140,130) gives 1600+900 = 2500, which is not
					// greater, so it walks.
					if(Mathf.Pow(pos.x - mouse.x,2.0f) + Mathf.Pow(pos.y - mouse.y, 2.0f) > dist){
						route(2);
						isJump = true;
					}else{
						route(1);
						isWalk = true;
					}
					isMove = true;
				}
			}			
		}
	}
	void route(int dist){//dist:歩行・跳躍の移動マス距離
		int direction = 0;//0:前,1:横
		bool isPossible = true;
		
		switch (routeState){
			case 0:
				direction = beforeRoute[place];
				//現在のplaceと次のplaceで進行方向が変わっているか
				if(dist == 2 && place != beforeRoute.Length-1 && beforeRoute[place] != beforeRoute[place + 1]){
					isPossible = false;
				}
				break;
			case 1:
				direction = routeA[place];
				if(dist == 2 && place != routeA.Length-1 && routeA[place] != routeA[place + 1]){
					isPossible = false;
				}
				break;
			case 2:
				direction = routeB[place];
				if(dist == 2 && place != routeB.Length-1 && routeB[place] != routeB[place + 1]){
					isPossible = false;
				}
				break;
			case 3:
				direction = afterRoute[place];
				if(dist == 2 && place != afterRoute.Length-1 && afterRoute[place] != afterRoute[place + 1]){
					isPossible = false;
				}
				break;
		}
		
		//歩行
		if(dist == 1){
			isPossible = true;
			// Direction 0 moves x by 0 and z by -1, direction 1 moves x by 1 and z by 0; a jump
			// doubles both.
			iTween.MoveBy(gameObject, iTween.Hash("x", direction, "z", direction - 1, "time", walkTime, "easetype", iTween.EaseType.spring));
		}//跳躍
		else if(isPossible){
			iTween.MoveBy(gameObject, iTween.Hash("x", direction * 2, "z", (direction * 2) - 2, "time", jumpTime, "easetype", iTween.EaseType.spring));
		}
		
		//跳躍・歩行可能であれば進む 方向転換
		if(isPossible){
			place += dist;			
			Vector3 angle = transform.eulerAngles;
			if(direction == 0){		//正面
				angle.y = 180.0f;
			}else{					//左側
				angle.y = 0.0f;
			}
			transform.eulerAngles = angle;
			
			//routeState遷移
			switch (routeState){
			case 0:
				if(place >= beforeRoute.Length){
					// Leaving beforeRoute by a walk adds 1 (routeA) and by a jump adds 2 (routeB);
					// any overshoot carries into the next segment's place.
					routeState += dist; 
					place -= beforeRoute.Length;
				}
				break;
			case 1:
				if(place >= routeA.Length){
					routeState = 3;						//APがルートAを通り終わったら問答無用でafterへ
					place -= routeA.Length;
				}
				break;
			case 2:
				if(place >= routeB.Length){
					routeState = 3;
					place -= routeB.Length;
				}
				break;
			case 3:
				if(place >= afterRoute.Length){
					// routeState 4 ends input, since the touch handler requires routeState < 4.
					routeState ++;
				}
				break;
			}
		}		
	}
}
