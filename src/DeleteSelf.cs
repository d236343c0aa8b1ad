/*
 * Move hides this object rather than destroying it, so it can be shown again later.
 */
using UnityEngine;

public class DeleteSelf : MonoBehaviour 
{
	public void Move()
	{
		this.gameObject.SetActive(false);
	}
}
