/*
 * Pages through tutorial pictures. Taps on next_small and back_small swap the material on the
 * object named Picture, and i tracks the page. Back is hidden on the first page, and next on the
 * last page loads Title behind the Loading prefab.
 */
using UnityEngine;

public class TutorialControl : MonoBehaviour {

	public Material[] mat;
	public int i;
	private GameObject next;
	private GameObject back;

	// Use this for initialization
	void Start () {

		// Both buttons are found before back is deactivated, since GameObject.Find skips inactive
		// objects.
		next = GameObject.Find("next_small");
		back = GameObject.Find("back_small");
		GameObject.Find("Picture").renderer.material = mat[0];
		back.SetActive(false);
		i = 0;

	}
	
	// Update is called once per frame
	void Update () {

		if(Input.touchCount > 0){
			if(Input.GetTouch(0).phase == TouchPhase.Ended){
				Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
				RaycastHit hit = new RaycastHit ();


				if (Physics.Raycast (ray, out hit, 1000)) {
					GameObject g = hit.collider.gameObject;
					if(g == next){
						Debug.Log("next");
						// Only mat[0] to mat[2] are ever assigned, so paging fits a three-material
						// array: next goes to page 1, then page 2, and a third tap loads Title.
						if(i == mat.Length-1){
							Instantiate((GameObject)Resources.Load("Loading"), new Vector3(false?1:0, false?1:0, false?1:0), Quaternion.identity);
							Application.LoadLevel("Title");
						}
						else if(i == 0){
							back.SetActive(true);
							GameObject.Find("Picture").renderer.material = mat[1];
						}
						else{
							GameObject.Find("Picture").renderer.material = mat[2];
						}

						i++;
					}
					else if(g == back){
						// Going back from page 1 reaches page 0, which hides the back button
						// again.
						if(i == 1){
							GameObject.Find("Picture").renderer.material = mat[0];
							back.SetActive(false);
						}
						else{
							GameObject.Find("Picture").renderer.material = mat[1];
						}
						i--;
					}
				}
			}
		}
	}
}
