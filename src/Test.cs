using UnityEngine;

/// <summary>
/// Start and OnGUI are empty, so attaching this component has no effect.
/// </summary>
public class Test : MonoBehaviour 
{
	
	// Use this for initialization
	void Start () 
	{
	}
	
	void OnGUI () 
	{
	}
}
