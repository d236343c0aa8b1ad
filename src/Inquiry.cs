/*
 * Finds the object named Inquiry and hides it at start. It is shown again when a finished first
 * touch, cast as a ray, hits this object.
 */
using UnityEngine;

public class Inquiry : MonoBehaviour 
{
	private GameObject obj;

	void Start ()
	{
		obj = GameObject.Find("Inquiry");
		obj.SetActive(false);
	}

	void Update ()
	{
		if(Input.touchCount > 0)
		{	
			if(Input.GetTouch(0).phase == TouchPhase.Ended)
			{
				Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
				RaycastHit raycastHit = new RaycastHit();
				if(Physics.Raycast(ray, out raycastHit, 1000)) 
				{
					// This local shadows the field; this.obj below still refers to the hidden
					// Inquiry object.
					GameObject obj = raycastHit.collider.gameObject;
					if(obj == this.gameObject)
					{
						this.obj.SetActive(true);
					}
				}
			}
		}
	}
}
