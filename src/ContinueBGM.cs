/*
 * Keeps one music object alive across scene loads; a second copy, or any copy that finds the
 * object named by otherBgmName, destroys itself instead.
 */
using UnityEngine;

public class ContinueBGM : MonoBehaviour
{
	public string bgmName;
	public string otherBgmName;

	private static ContinueBGM instance = null;
	public static ContinueBGM Instance
	{
		get
		{
			return instance;	
		}
	}

	void Awake()
	{
		if (null != instance && instance != this || GameObject.Find (otherBgmName) != null)
		{
			Destroy (this.gameObject);
			return;	
		}
		else
		{
			instance = this;
			DontDestroyOnLoad(this.gameObject);	
		}
	}

	void Update()
	{
		// This runs every frame, so this music object gives way as soon as the other one appears
		// after a load.
		if(GameObject.Find(otherBgmName) != null && GameObject.Find(otherBgmName) != this.gameObject)
		{
			Destroy(this.gameObject);	
		}
	}
}
