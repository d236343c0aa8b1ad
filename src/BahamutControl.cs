/*
 * Cycles a statue through timed sections, swapping its material per section and writing into
 * Princess's isTrap grid at its own cell. Section 3 writes 3 and plays the flame sound once,
 * section 4 writes 0 once, and sections 5 and 0 re-arm those one-shot flags. After a full loop has
 * passed while Princess is on, heading to, or jumping toward the cell, t is reset to 0 whenever it
 * passes key[0], which holds the statue in section 0 while she stays.
 */
using UnityEngine;

public class BahamutControl : MonoBehaviour {
	public float[] key;
	public Material[] materials;
	public int section;
	public int[] position;
	public float offset;
	public int[] trapDestination;

	private float loop;
	private float beginTime;
	public float t;
	private bool round;
	private bool write;
	private bool sound;
	
	void Start () {
		round = false;
		t = offset;
		// The last key entry is both the end of the final section and the cycle length.
		loop = key[key.Length-1];
		section = 0;
		write = true;
		sound = true;
	}
			
	void Update () {
		//モデルイレギュラー
		t += Time.deltaTime;
		if(isPrincessHere() || isPrincessJumping()){
			if(t > loop){
				round = true;
			}
			t %= loop;
			if(round && t > key[0]){
				t = 0;
			}
		}else{
			t %= loop;
		}	
		
		// The first section whose end time exceeds t wins; e.g. key {1,2,3,4,5,6} and t 3.2 give
		// section 3.
		for(int i = 0; i < key.Length; i++){
			if(t < key[i]){
				renderer.material = materials[i];
				section = i;
				break;
			}
		}
		//時間による罠処理
		if(section == 3){
			//移動禁止
			GameObject.Find("Princess").GetComponent<CharaControl>().isTrap[position[0]][position[1]] = 3;
			if(sound){
				GameObject.Find ("FlameSound").GetComponent<Player>().play();
				sound = false;
			}
		}else if(section == 4 && write){
			//移動可能
			GameObject.Find("Princess").GetComponent<CharaControl>().isTrap[position[0]][position[1]] = 0;
			write = false;
		}else if(section == 5){
			//一回のみ発火可能
			if(!write){
				write = true;
			}
		}else if(section == 0){
			sound = true;
		}
	}
		
	/* プリンセスが銅像の正面にいるかどうか */
	private bool isPrincessHere(){
		int[] princessPosition = GameObject.Find("Princess").GetComponent<CharaControl>().position;
		int[] princessDestination = GameObject.Find("Princess").GetComponent<CharaControl>().destination;
		if(princessPosition[0] == position[0] && princessPosition[1] == position[1]){
			return true;
		}
		
		if(princessDestination[0] == position[0] && princessDestination[1] == position[1]){
			return true;
		}
		
		return false;
	}
	
	/* プリンセスがJUMP中に発火判定を行うと多段発火してしまうので対策 */
	private bool isPrincessJumping(){
		//移動目標
		int[] princessDestination = GameObject.Find("Princess").GetComponent<CharaControl>().destination;
		//移動中かどうか
		bool princessState = GameObject.Find("Princess").GetComponent<CharaControl>().isJump;
		if(princessState && princessDestination[0] == position[0] && princessDestination[1] == position[1]){
			return true;
		}
		return false;
	}
}
