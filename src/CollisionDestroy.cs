/*
 * Destroys this object on its first collision, logging the other object's name.
 */
using UnityEngine;

public class CollisionDestroy : MonoBehaviour {
	public void OnCollisionEnter(Collision collision) {
		Debug.Log ("o^-^o =3");
		Debug.Log (collision.gameObject.name);
		Destroy(gameObject);
	}
}
