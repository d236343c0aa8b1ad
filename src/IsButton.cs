/*
 * Holds two inspector flags, back and invalid, with no behaviour of its own.
 */
using UnityEngine;

public class IsButton : MonoBehaviour {

	public bool back = false;
	public bool invalid = false;
	private AudioSource source;
}
