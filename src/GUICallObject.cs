/*
 * Hides the object named by callObject at start, then shows it again when Move is called and
 * starts its star effect if it has CreateStar.
 */
using UnityEngine;

public class GUICallObject : MonoBehaviour
{
	private GameObject obj;
	public string callObject = string.Empty;
	// Use this for initialization
	public void Start () 
	{
		obj = GameObject.Find(callObject);
		if(obj != null)
		{
			obj.SetActive(false);	
		}
	}
	
	public void Move ()
	{
		// This relies on Start having found the object; obj is otherwise null here.
		obj.SetActive(true);
		CreateStar star = obj.GetComponent(typeof(CreateStar)) as CreateStar;
		if(star != null)
		{
			star.Star();
		}
	}
}
