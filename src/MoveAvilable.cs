/*
 * Shows list[0] while any of the Princess's isMove, isGobrin, isFall, isBahamut or end flags is
 * set, and list[1] otherwise, checking them each frame.
 */
using UnityEngine;

public class MoveAvilable : MonoBehaviour {
	public Material[] list;

	// Update is called once per frame
	void Update () {
		if(judgeMove()){
			renderer.material=list[0];
		}else{
			renderer.material=list[1];
		}
	}
	private bool judgeMove(){
		if(GameObject.Find("Princess").GetComponent<CharaControl>().isMove||GameObject.Find("Princess").GetComponent<CharaControl>().isGobrin||GameObject.Find("Princess").GetComponent<CharaControl>().isFall||GameObject.Find("Princess").GetComponent<CharaControl>().isBahamut||GameObject.Find("Princess").GetComponent<CharaControl>().end){
			return true;
		}else{
			return false;
		}
	}
}
