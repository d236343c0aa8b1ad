using UnityEngine;

public class MyAnimation : MonoBehaviour {
	public float[] key;
	public Material[] materials;
	public int section;
	private float loop;
	private float beginTime;

	// Use this for initialization
	void Start () {
		// The last key is the cycle length; keys must ascend, and a later entry in materials pairs
		// with each key.
		loop = key [key.Length - 1];
		section = 0;
	}
	
	// Update is called once per frame
	void Update () {
		// Time is folded into one cycle, so the first key above it picks the current material.
		float randNum = Time.time % loop;
		for(int i = 0; i < key.Length; i++) {
			if(randNum < key[i]) {
				renderer.material = materials[i];
				section = i;
				break;
			}
		}
	}
}
