/*
 * Stores one public integer, layer, which can be edited in the inspector.
 */
using UnityEngine;

public class LayerCounter : MonoBehaviour {
	public int layer;
}
