/*
 * Rotates the object by the change in three curves as t loops through 0..1 at speed per second. It
 * adds to the angles rather than setting them, so any other rotation is kept.
 */
using UnityEngine;

public class Wiggler : MonoBehaviour {
	
	[System.Serializable]
	public class Curve3 {
		public AnimationCurve xCurve;
		public AnimationCurve yCurve;
		public AnimationCurve zCurve;

		public Vector3 Sample(float t)
		{
			return new Vector3(xCurve.Evaluate(t), yCurve.Evaluate(t), zCurve.Evaluate(t));
		}
	}

	public Curve3 rotation;

	public float speed;

	private float t;

	public float rotationFactor = 1;
	public bool local;

	// Update is called once per frame
	void Update () {
		float ot = t;
		t += Time.deltaTime * speed;
		t %= 1;

		// A curve step from 0 to 0.1 adds 36 degrees at rotationFactor 1; on wrap, the step runs
		// back from the curve's end value to its start.
		if (local)
			transform.localEulerAngles += (rotation.Sample(t) - rotation.Sample(ot)) * 360 * rotationFactor;
		else
			transform.eulerAngles += (rotation.Sample(t) - rotation.Sample(ot)) * 360 * rotationFactor;
	}
}
