using UnityEngine;

public class Spinner : MonoBehaviour {

	public float speed;

	public Vector3 axis = Vector3.up;

	// Update is called once per frame
	void Update () {
		// Speed is in degrees per second about the local axis.
		transform.rotation *= Quaternion.AngleAxis(speed * Time.deltaTime, axis);
	}
}
