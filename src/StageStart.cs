/*
 * Plays the ready frames across the first 1.5 seconds, then the go frames across the next second
 * while playing the Start sound once. At 2.5 seconds it sets startGame on the Princess and hides
 * the parent.
 */
using UnityEngine;

public class StageStart : MonoBehaviour {
	public Material[] matReady;
	public Material[] matGo;
	private float t;
	private bool once;
	public int i;
	// Use this for initialization
	void Start () {
		t=0.0f;
		once=true;
	}
	
	// Update is called once per frame
	void Update () {
		t+=Time.deltaTime;

		if(t<1.5){
			// The frame is the floor of t·length/1.5: with 6 ready frames, t=0.8 gives 3.2, so
			// frame 3 shows. The modulo keeps the index in range.
			i = (int)(t*matReady.Length/1.5f-(t*matReady.Length/1.5f)%1)%matReady.Length;
			renderer.material=matReady[i];
		}else if(t<2.5){
			i = (int)((t-1.5)*matGo.Length-((t-1.5)*matGo.Length)%1)%matGo.Length;
			renderer.material = matGo[i];
			if(once){
				GameObject.Find("Start").GetComponent<Player>().play();
				once=false;
			}

		}else{
			GameObject.Find("Princess").GetComponent<CharaControl>().startGame=true;
			transform.parent.gameObject.SetActive(false);
		}
	}
}
