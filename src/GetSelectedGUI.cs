/*
 * On the frame the first touch ends, casts a ray from the main camera out to 1000 units. If the
 * hit object has a GUICallObject, its Move is called.
 */
using UnityEngine;

public class GetSelectedGUI : MonoBehaviour 
{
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
					GameObject obj = raycastHit.collider.gameObject;
					GUICallObject script = obj.GetComponent(typeof(GUICallObject)) as GUICallObject;
					if(script != null)
					{
						script.Move();	
					}				
				}
			}
		}	
	}
}
