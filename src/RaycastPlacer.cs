/*
 * Each frame casts a ray from the main camera through the mouse and moves target to the hit point,
 * pushed offset along the surface normal; a miss leaves target where it was.
 */
using UnityEngine;

public class RaycastPlacer : MonoBehaviour {

	public Transform target;

	public Vector3 extents;

	public LayerMask layerMask;

	public float offset;
	
	// Update is called once per frame
	void Update () {
		RaycastHit hit;
		Vector3 dir = Camera.main.ScreenPointToRay(Input.mousePosition).direction;
		if (Physics.Raycast(Camera.main.transform.position, dir, out hit, Mathf.Infinity, layerMask.value)) {
			target.position = hit.point + hit.normal * offset;
		}
	}
}
