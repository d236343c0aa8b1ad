/*
 * Raycasts from the main camera through the point where the first touch ends and checks whether
 * the ray hit this object.
 */
using UnityEngine;

public class ChangeSection : MonoBehaviour 
{
	public bool next;

	// Update is called once per frame
	void Update () 
	{
		if(Input.touchCount>0)
		{
			if (Input.GetTouch (0).phase == TouchPhase.Ended)
			{
				Ray ray=Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
				RaycastHit hit=new RaycastHit();
				
				if(Physics.Raycast(ray,out hit,1000))
				{
					GameObject hitObj=hit.collider.gameObject;
					
					if(hitObj==this.gameObject)
					{
					}
				}
			}
		}
	}
}
