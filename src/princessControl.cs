/*
 * Copies the Princess's CharaControl state onto this object's Animator each frame. Each flag goes
 * to a matching boolean, with isWalk feeding isRun and endJump feeding EndJump. isGoal is true
 * only when she has ended with life left and not by time-out. While she is not moving, the model
 * is turned toward the next cell.
 */
using UnityEngine;

public class princessControl : MonoBehaviour {
	// Update is called once per frame
	void Update () {
		bool isArun = GameObject.Find("Princess").GetComponent<CharaControl>().isWalk;
		GetComponent<Animator>().SetBool("isRun",isArun);
		bool isAjump = GameObject.Find("Princess").GetComponent<CharaControl>().isJump;
		GetComponent<Animator>().SetBool("isJump",isAjump);
		bool isAfall = GameObject.Find("Princess").GetComponent<CharaControl>().isFall;
		GetComponent<Animator>().SetBool("isFall",isAfall);
		bool isAgobrin = GameObject.Find("Princess").GetComponent<CharaControl>().isGobrin;
		GetComponent<Animator>().SetBool("isGobrin",isAgobrin);
		bool isAbahamut = GameObject.Find("Princess").GetComponent<CharaControl>().isBahamut;
		GetComponent<Animator>().SetBool("isBahamut",isAbahamut);

		bool isAbog=GameObject.Find("Princess").GetComponent<CharaControl>().isBog;
		GetComponent<Animator>().SetBool("isBog",isAbog);
		bool isAcanon=GameObject.Find("Princess").GetComponent<CharaControl>().isCanon;
		GetComponent<Animator>().SetBool("isCanon",isAcanon);
		bool isAendjump=GameObject.Find("Princess").GetComponent<CharaControl>().endJump;
		GetComponent<Animator>().SetBool("EndJump",isAendjump);
		GetComponent<Animator>().SetBool("isGoal",GameObject.Find("Princess").GetComponent<CharaControl>().end&&GameObject.Find("Princess").GetComponent<CharaControl>().life>0&&!GameObject.Find("Princess").GetComponent<CharaControl>().isTimeOver);
		int[] here=GameObject.Find("Princess").GetComponent<CharaControl>().position;
		int[] next=GameObject.Find("Princess").GetComponent<CharaControl>().getNext();
		bool b=GameObject.Find("Princess").GetComponent<CharaControl>().isMove;
		Vector3 euler=transform.eulerAngles;
		// When she is stopped, the facing depends only on whether the next cell differs in x: 45
		// degrees if it does, 225 otherwise. While she moves, the rotation is left unchanged.
		if(!b){
			if(here[0]!=next[0]){
				euler.y=45.0f;
			}else{
				euler.y=225.0f;
			}
			transform.eulerAngles=euler;
		}
	}
}
