/*
 * Plays a ready-then-go countdown by swapping materials. The matReady frames spread over the first
 * 1.5 s and the matGo frames over the next second, with the Start sound played once. After that
 * the parent is deactivated. Start also resets timeScale to 1 and tints Bar.
 */
using UnityEngine;

public class TutorialStart : MonoBehaviour {

	public Material[] matReady;
	public Material[] matGo;
	private float t;
	private bool once;
	public int i;

	// Use this for initialization
	void Start () {
		Time.timeScale = 1.0f;
		t = 0;
		once = true;

		GameObject.Find("Bar").renderer.material.color = new Color(0f, 0.8f, 1f);
	}
	
	// Update is called once per frame
	void Update () {
		t += Time.deltaTime;



		if(t < 1.5f){
			// Frame index is floor(t*n/1.5); with 4 materials at t=0.9 it is floor(2.4) = 2.
			i = (int)(t*matReady.Length/1.5f - (t*matReady.Length/1.5f)%1.0f) % matReady.Length;
			renderer.material = matReady[i];
		}
		else if(t < 2.5f){
			i = (int)((t-1.5)*matGo.Length - ((t-1.5)*matGo.Length)%1.0) % matGo.Length;
			renderer.material = matGo[i];
			if(once){
				GameObject.Find("Start").GetComponent<Player>().play();
				once = false;
			}
		}
		else{
			transform.parent.gameObject.SetActive(false);
		}
	}
}
