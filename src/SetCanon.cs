using UnityEngine;

public class SetCanon : MonoBehaviour {
	public int[] position;
	public int[] destination;
	// Update is called once per frame
	void Update(){
		// Rewrites 5 every frame, so it overrides other writes to this cell.
		GameObject.Find("Princess").GetComponent<CharaControl>().isTrap[(int)transform.position.x][(int)transform.position.z]=5;
	}

}
