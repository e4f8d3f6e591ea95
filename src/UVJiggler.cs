/*
 * Offsets the material texture once at start, randomly within ±amount per axis.
 */
using UnityEngine;

public class UVJiggler : MonoBehaviour {
	public Vector2 amount;
	public string offsetName;
	
	void Start () {
		GetComponent<Renderer>().material.SetTextureOffset(offsetName, new Vector2(Random.Range(-1f, 1f) * amount.x, Random.Range(-1f, 1f) * amount.y));
	}
}
