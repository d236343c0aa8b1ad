/*
 * Steps a character's Animator through a route of moves. Each frame it reads the clip playing on
 * layer 0 and shows the marker for LF, RF, RB or LB. When that clip equals the route's current
 * entry (0 LF, 1 RF, 2 RB, 3 LB), the Animator's Next integer is set to the following entry.
 */
using UnityEngine;

public class TutorialGobrin : MonoBehaviour {

	public int[] route;
	public int indicate;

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


	// Use this for initialization
	void Start () {
		indicate = 0;
		GetComponent<Animator>().SetInteger("Next", route[0]);
	}
	
	void initialize(){
		RF_R.SetActive(false);
		RB_R.SetActive(false);
		LF_R.SetActive(false);
		LB_R.SetActive(false);
	}

	/// <summary>
	/// Only the first clip in the list is compared.
	/// </summary>
	bool judgeClip(AnimationInfo[] info, string str){
		return info[0].clip.name.Equals(str);
	}

	void incIndicate(){
		// The route wraps around; with four entries, index 3 goes back to 0.
		indicate = (indicate+1)%route.Length;
		GetComponent<Animator>().SetInteger("Next", route[indicate]);
	}
	
	// Update is called once per frame
	void Update () {
		AnimationInfo[] clipInfo = GetComponent<Animator>().GetCurrentAnimationClipState(0);

		// Every marker is cleared first, so only the current clip's marker stays shown this frame.
		initialize();

		if(clipInfo.Length > 0){
			if(judgeClip(clipInfo, "LF")){
				LF_R.SetActive(true);
				if(route[indicate] == 0){
					incIndicate();
				}
			}

			else if(judgeClip(clipInfo, "RF")){
				RF_R.SetActive(true);
				if(route[indicate] == 1){
					incIndicate();
				}
			}

			else if(judgeClip(clipInfo, "RB")){
				RB_R.SetActive(true);
				if(route[indicate] == 2){
					incIndicate();
				}
			}

			else if(judgeClip(clipInfo, "LB")){
				LB_R.SetActive(true);
				if(route[indicate] == 3){
					incIndicate();
				}
			}

			else{
				initialize();
			}
		}

	}
}
