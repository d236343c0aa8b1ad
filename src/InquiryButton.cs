/*
 * When a finished first touch, cast as a ray out to 1000 units, hits this object's collider, asks
 * the OtoiawaseManager object to run OpenOtoiawase. Nothing happens if that object is absent.
 */
using UnityEngine;

public class InquiryButton : MonoBehaviour 
{
	// Update is called once per frame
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
						if(GameObject.Find("OtoiawaseManager") != null)
						{
							GameObject.Find("OtoiawaseManager").GetComponent<OtoiawaseManager>().OpenOtoiawase();
						}
					}
				}
			}
		}
	}
}
