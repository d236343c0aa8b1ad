/*
 * Sets this renderer's material to list[i], so i must be a valid index into list.
 */
using UnityEngine;

public class ChangeStar : MonoBehaviour {
	public Material[] list;

	public void setStar(int i){
		renderer.material = list[i];
	}
}
