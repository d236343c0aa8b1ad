/*
 * Hides this object, or its parent when killParent is set, once a finished first touch cast as a
 * ray hits this object's collider within 1000 units.
 */
using UnityEngine;

public class KillSelf : MonoBehaviour 
{
	public bool killParent = false;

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
					if(obj == this.gameObject)
					{
						if(killParent)
						{
							// Deactivating the parent also hides this object and everything else
							// under that parent.
							this.transform.parent.gameObject.SetActive(false);
						}
						else
						{
							this.gameObject.SetActive(false);
						}
											
					}
				}
			}
		}
	}
}
