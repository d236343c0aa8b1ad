/*
 * A floor tile that cycles its materials by key time and marks its cell in the Princess's isTrap
 * as 1 while its section is not 0. The cycle only advances while the Princess is not on this cell,
 * not heading to it and not jumping onto it. Otherwise t is pinned: to 2 if she is falling, to 0
 * if not.
 */
using UnityEngine;

public class OpenFloorControl : MonoBehaviour {
	public float[] key;
	public Material[] materials;
	public int section;
	private float loop;
	private float beginTime;
	private float t;
	private int[] position;
	private bool write;
	// Use this for initialization
	void Start () {
		write=true;
		t=0.0f;
		// The last key sets the cycle length, and t wraps back to 0 after it; keys {1,2,3} make a
		// 3-second loop.
		loop=key[key.Length-1];
		section = 0;
		position=new int[]{(int)transform.position.x,(int)transform.position.z};
	}
	
	// Update is called once per frame
	void Update () {
		if(!isPrincessHere()&&!isPrincessJumping()){
			t=(t+Time.deltaTime)%loop;
		}else{
			if(GameObject.Find("Princess").GetComponent<CharaControl>().isFall){
				// Pinning holds the tile in one state while she is on or entering the cell. With
				// keys {1,2,3}, t=2 lands in section 2, which marks the cell.
				t=2.0f;
			}else{
				t=0.0f;
			}
		}
		for(int i=0; i<key.Length; i++){
			if(t<key[i]){
				renderer.material=materials[i];
				section=i;
				break;
			}
		}
		// write makes the reset to 0 happen once each time the tile returns to section 0, instead
		// of on every frame.
		if(section!=0){
			GameObject.Find("Princess").GetComponent<CharaControl>().isTrap[position[0]][position[1]]=1;
			write=true;
		}else if(write){
			GameObject.Find("Princess").GetComponent<CharaControl>().isTrap[position[0]][position[1]]=0;
			write=false;
		}
	}
	private bool isPrincessHere(){
		int[] here = GameObject.Find("Princess").GetComponent<CharaControl>().position;
		int[] next = GameObject.Find("Princess").GetComponent<CharaControl>().destination;
		if(here[0]==position[0]&&here[1]==position[1]){
			return true;
		}else if(next[0]==position[0]&&next[1]==position[1]){
			return true;
		}else{
			return false;
		}
	}
	private bool isPrincessJumping(){
		int[] next = GameObject.Find("Princess").GetComponent<CharaControl>().destination;
		bool jump = GameObject.Find("Princess").GetComponent<CharaControl>().isJump;
		if(jump&&next[0]==position[0]&&next[1]==position[1]){
			return true;
		}else{
			return false;
		}
	}
}
