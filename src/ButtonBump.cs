/*
 * Gives tappable objects press feedback. A touch that begins on an object with an IsButton that is
 * not invalid shrinks it to 90% and plays the Tap sound. When the touch ends or slides off, the
 * saved size comes back. The touch flag, obj and scale carry the pressed object between frames.
 */
using UnityEngine;

public class ButtonBump : MonoBehaviour {

	public GameObject obj;
	public Vector3 scale;
	public bool touch;
	public AudioClip clip;

	// Update is called once per frame
	void Update () {
		// A press can start only while no other press is held, so one button is tracked at a time.
		if(Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began && !touch){
			Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
			RaycastHit hit = new RaycastHit ();
			
			
			if (Physics.Raycast (ray, out hit, 1000)) {
				obj = hit.collider.gameObject;
				if(obj.GetComponent<IsButton>() != null && obj.GetComponent<IsButton>().invalid == false){
					scale = obj.transform.localScale;
					// For example, a scale of (1, 1, 1) becomes (0.9, 0.9, 0.9).
					obj.transform.localScale = new Vector3(scale.x*0.9f, scale.y*0.9f, scale.z*0.9f);
					touch = true;
					GameObject.Find("Tap").gameObject.GetComponent<AudioSource>().PlayOneShot(clip);
				}
			}
		}
		else if(Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended && touch){
			obj.transform.localScale = scale;
			touch = false;
		}
		else if(Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Moved && touch){
			Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
			RaycastHit hit = new RaycastHit ();
			
			// Moving off the button cancels the press and puts it back to its saved size.
			if (!Physics.Raycast (ray, out hit, 1000) || obj != hit.collider.gameObject) {
				obj.transform.localScale = scale;
				touch = false;
			}
		}
	}
}
