/*
 * A story tile: after setActive it shows item every frame, and createGUI opens the story popup
 * held by CollectionSelected at the 0-based index.
 */
using UnityEngine;

public class StoryControl : MonoBehaviour {
	public bool act;
	public Material item;
	public int num;
	public int index;
	public bool isNew;
	
	// Use this for initialization
	void Start () {}
	
	public void setActive(){
		act = true;
	}
	
	public void createGUI(){
		if(act){
			GameObject display = GameObject.Find("Back").GetComponent<CollectionSelected>().story;
			display.SetActive(true);
			display.GetComponent<CollectionDisplay>().select=index;
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(act){
			renderer.material=item;
		}
	}
}
