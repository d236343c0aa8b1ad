using UnityEngine;

public class SpriteControl : MonoBehaviour {
	public float[] key;
	public Material[] materials;
	public int section;
	private float loop;
	private float t;
	// Use this for initialization
	void Start () {
		section = 0;
	}
	
	// Update is called once per frame
	void Update () {
		// Follows the parent BahamutControl clock. The first key above t wins, so keys must
		// ascend.
		t=transform.parent.gameObject.GetComponent<BahamutControl>().t;
		for(int i=0; i<key.Length; i++){
			if(t<key[i]){
				renderer.material=materials[i];
				section=i;
				break;
			}
		}
	}
}
