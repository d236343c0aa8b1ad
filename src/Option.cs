/*
 * Hides the object named "Option" at start and shows it again when a finished touch lands on this
 * object's collider.
 */
using UnityEngine;

public class Option : MonoBehaviour {

    GameObject obj;
    // Use this for initialization
    void Start ()
    {
        obj = GameObject.Find("Option");
        // Find has to run while "Option" is still active, because GameObject.Find skips inactive
        // objects. The reference is kept in obj for Update.
        obj.SetActive(false);
    }

    // Update is called once per frame
    void Update ()
    {
        if(Input.touchCount > 0){
            if(Input.GetTouch(0).phase == TouchPhase.Ended){
                Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
                RaycastHit hit = new RaycastHit();
                
                // Only touch 0 is tested, only when it ends, and the ray reaches 1000 units.
                if(Physics.Raycast(ray,out  hit, 1000)){
                    GameObject hitObj = hit.collider.gameObject;

					if(hitObj == this.gameObject)
                    {
						obj.SetActive(true);
                    }
                }
            }
        }
    }
}
