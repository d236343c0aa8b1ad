using UnityEngine;

public class SetBog : MonoBehaviour {
	// Update is called once per frame
	void Update () {
		// Rewrites 4 every frame, so it overrides other writes to this cell.
		GameObject.Find("Princess").GetComponent<CharaControl>().isTrap[(int)transform.position.x][(int)transform.position.z]=4;
	}
}
