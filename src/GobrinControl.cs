/*
 * Drives an enemy whose Animator plays clips named LF, RF, RB and LB. route lists the directions
 * (0 LF, 1 RF, 2 RB, 3 LB) fed to the Animator's "Next" integer, and indicate steps through it in
 * a cycle. While a direction clip plays, the matching R object is shown and its cell in the
 * Princess's isTrap is set to 2. When the clip changes, or any other clip plays, all four objects
 * are hidden and their cells reset to 0. watchPoint reports the cell of the current clip.
 */
using UnityEngine;

public class GobrinControl : MonoBehaviour {
	public int[] route;
	public int indicate;
	private string state = string.Empty;

	
	// Use this for initialization

	void Start () {
		indicate=0;
		GetComponent<Animator>().SetInteger("Next", route[0]);
	}

	/// <summary>
	/// Hides all four markers and resets their isTrap cells to 0, so only the cell of the current
	/// clip stays marked.
	/// </summary>
	void initialize(){
		RF_R.SetActive(false);
		RB_R.SetActive(false);
		LF_R.SetActive(false);
		LB_R.SetActive(false);
		GameObject.Find("Princess").GetComponent<CharaControl>().isTrap[RF_X][RF_Z]=0;
		GameObject.Find("Princess").GetComponent<CharaControl>().isTrap[RB_X][RB_Z]=0;
		GameObject.Find("Princess").GetComponent<CharaControl>().isTrap[LF_X][LF_Z]=0;
		GameObject.Find("Princess").GetComponent<CharaControl>().isTrap[LB_X][LB_Z]=0;
	}

	bool judgeClip(AnimationInfo[] info, string str){
		return info[0].clip.name.Equals(str);
	}
	/// <summary>
	/// Wraps at route.Length, so with three entries indicate goes 0, 1, 2, 0. It then writes the
	/// new entry to the Animator's Next parameter.
	/// </summary>
	void incIndicate(){
		indicate = (indicate+1)%route.Length;
		GetComponent<Animator>().SetInteger("Next", route[indicate]);
	}
	void setTrap(int x,int z){
		GameObject.Find("Princess").GetComponent<CharaControl>().isTrap[x][z]=2;
	}
	// Update is called once per frame
	void Update () {
		AnimationInfo[] info = GetComponent<Animator>().GetCurrentAnimationClipState(0);
		if(info.Length>0){
			if(info[0].clip.name.Equals("LF")||info[0].clip.name.Equals("RF")||info[0].clip.name.Equals("RB")||info[0].clip.name.Equals("LB")){
				// state remembers the last direction clip, so initialize runs once per change
				// instead of every frame. This clears the previous cell before the new one is set.
				if(!info[0].clip.name.Equals(state)){
					state = info[0].clip.name;
					initialize();
				}
			}
			if(judgeClip(info,"LF")){
				LF_R.SetActive(true);
				setTrap(LF_X, LF_Z);
				// indicate advances only when the current route entry matches this clip, so it
				// moves once per clip even though this code runs every frame.
				if(route[indicate]==0){
					incIndicate();
				}
			}else if(judgeClip(info,"RF")){
				RF_R.SetActive(true);
				setTrap(RF_X, RF_Z);
				if(route[indicate]==1){
					incIndicate();
				}
			}else if(judgeClip(info,"RB")){
				RB_R.SetActive(true);
				setTrap(RB_X, RB_Z);
				if(route[indicate]==2){
					incIndicate();
				}
			}else if(judgeClip(info,"LB")){
				LB_R.SetActive(true);
				setTrap(LB_X, LB_Z);
				if(route[indicate]==3){
					incIndicate();
				}
			}else{
				initialize();
			}

		}
	}

	/// <summary>
	/// Returns the x and z of the cell for the current clip, or {0,0} when no direction clip is
	/// playing.
	/// </summary>
	public int[] watchPoint(){
		AnimationInfo[] info = GetComponent<Animator>().GetCurrentAnimationClipState(0);
		if(judgeClip(info,"LF")){
			return new int[]{LF_X, LF_Z};
		}else if(judgeClip(info,"RF")){
			return new int[]{RF_X, RF_Z};
		}else if(judgeClip(info,"RB")){
			return new int[]{RB_X, RB_Z};
		}else if(judgeClip(info,"LB")){
			return new int[]{LB_X, LB_Z};
		}
		return new int[]{0,0};
	}

	public int RF_X;
	public int RF_Z;
	public int RB_X;
	public int RB_Z;
	public int LF_X;
	public int LF_Z;
	public int LB_X;
	public int LB_Z;
	public GameObject RF_R;
	public GameObject RB_R;
	public GameObject LF_R;
	public GameObject LB_R;
}
