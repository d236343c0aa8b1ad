/*
 * Unpauses by restoring timeScale to 1 and hides the parent object that holds this one.
 */
using UnityEngine;

public class ResumeMove : MonoBehaviour {
	public void Move(){
		Time.timeScale=1.0f;
		transform.parent.gameObject.SetActive(false);
	}
}
