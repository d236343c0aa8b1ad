/*
 * Swaps this object's material to the mat entry at set's index.
 */
using UnityEngine;

public class ChangeTreasure : MonoBehaviour {
	public Material[] mat;
	
	public void set(int i){
		renderer.material = mat[i];
	}
}
