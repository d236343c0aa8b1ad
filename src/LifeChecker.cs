/*
 * Sets this object's vanish animation while the Princess's life is below border and clears it
 * otherwise. once lets the Zvanish sound play a single time per drop and resets when life
 * recovers.
 */
using UnityEngine;

public class LifeChecker : MonoBehaviour {
	public int border;
	private bool once=true;
	
	// Update is called once per frame
	void Update () {
		int state=GameObject.Find("Princess").GetComponent<CharaControl>().life;
		if(state<border){
			GetComponent<Animator>().SetBool("vanish",true);
			if(once){
				GameObject.Find("Zvanish").GetComponent<Player>().play();
				once=false;
			}
		}else{
			once=true;
			GetComponent<Animator>().SetBool("vanish",false);
		}

	}
}
