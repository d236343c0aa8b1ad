using UnityEngine;

public class TutorialOpenFloor : MonoBehaviour {

	/// <summary>
	/// key holds ascending end times, and the last one is the loop length. For keys {1,2,3}, t=2.5
	/// shows materials[2].
	/// </summary>
	public float[] key;
	public Material[] materials;
	public int section;
	private float loop;
	private float t;

	// Use this for initialization
	void Start () {
		t = 0f;
		loop = key[key.Length-1];
		section = 0;
	}
	
	// Update is called once per frame
	void Update () {

		t = (t + Time.deltaTime) % loop;

		for(int i=0;i<key.Length;i++){
			if(t < key[i]){
				renderer.material = materials[i];
				section = i;
				break;
			}
		}

	}
}
