/*
 * A treasure tile: after setActive it shows item every frame, and createGUI opens the treasure
 * popup held by CollectionSelected.
 */
using UnityEngine;

public class CollectionControl : MonoBehaviour {
	public bool act;
	public Material item;
	public int num;
	public GameObject newmark;
	public bool isNew;
	
	// Use this for initialization
	public void Start(){}

	public void setActive(){
		act = true;
	}
	
	public void createGUI(){
		if(act){
			GameObject display = GameObject.Find("Back").GetComponent<CollectionSelected>().display;
			display.SetActive(true);
			// num is 1-based, so num 3 selects popup slot 2.
			display.GetComponent<CollectionDisplay>().select=(num-1);
		}
	}

	// Update is called once per frame
	void Update () {
		if(act){
			renderer.material=item;
		}
	}
}
