using UnityEngine;

public class Shakey : MonoBehaviour {

	public bool isShaking;

	public float weight;

	// Update is called once per frame
	void Update () {
		if (isShaking) {
			// Offsets add up each frame, so the object drifts rather than returning to its start.
			transform.position += Random.onUnitSphere * weight;
		}
	}
}
