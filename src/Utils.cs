/*
 * NearestTo returns the transform of the component closest to target by straight-line distance,
 * the first one on ties, or null for an empty array.
 */
using UnityEngine;

public class Utils : MonoBehaviour {

	public static Transform NearestTo(Component[] components, Component target)
	{
		Transform t = null;
		float d = Mathf.Infinity;

		foreach (Component c in components) {
			float d2 = (c.transform.position - target.transform.position).magnitude;
			if (d2 < d) {
				d = d2;
				t = c.transform;
			}
		}

		return t;
	}
}
