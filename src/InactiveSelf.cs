/*
 * Move closes the panel holding this object by deactivating its parent. When deleteStar is set, it
 * first hides every Star-tagged object, and it decrements LayerCounter on Main Camera when
 * present.
 */
using UnityEngine;

public class InactiveSelf : MonoBehaviour
{
	public bool deleteStar = false;
	
	public void Move ()
	{
		if(deleteStar)
		{
			GameObject[] star = GameObject.FindGameObjectsWithTag("Star");
			foreach(GameObject st in star)
			{
				st.SetActive(false);	
			}
		}
		
		Debug.Log(this.gameObject.transform.parent.name);
		this.gameObject.transform.parent.gameObject.SetActive(false);
		
		if(GameObject.Find("Main Camera").GetComponent<LayerCounter>() != null)
		{
			GameObject.Find("Main Camera").GetComponent<LayerCounter>().layer--;
		}
	}
}
