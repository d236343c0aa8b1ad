/*
 * Sets the Animator's isActive flag while the parent's CharaControl reports isBog or isCanon, and
 * clears it otherwise.
 */
using UnityEngine;

public class TapMe : MonoBehaviour {
	
	// Update is called once per frame
	void Update () {
		if(transform.parent.GetComponent<CharaControl>().isBog||transform.parent.GetComponent<CharaControl>().isCanon){
			GetComponent<Animator>().SetBool("isActive",true);
		}else{
			GetComponent<Animator>().SetBool("isActive",false);
		}

		
	}
}
