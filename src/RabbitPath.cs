/*
 * Holds one path's points, built in Start from its children in hierarchy order, and the path that
 * follows it. Start throws if nextPath is missing or if two consecutive points share both position
 * and rotation.
 */
using UnityEngine;
using System.Collections.Generic;

public class RabbitPath : MonoBehaviour {

	public RabbitPath nextPath;

	public bool nextAtStart;

	[HideInInspector]
	public RabbitPathPoint[] points;

	// Use this for initialization
	void Start () {
		List<RabbitPathPoint> tempList = new List<RabbitPathPoint>();
		for (int i = 0; i < transform.childCount; i++) {
			tempList.Add(transform.GetChild(i).GetComponent<RabbitPathPoint>());
		}

		points = tempList.ToArray();

		if (nextPath == null)
			throw new System.Exception("Big time problemo mon frere, I don't have a next path!!");

		for (int i = 1; i < points.Length; i++) {
			if (points[i-1].transform.position == points[i].transform.position && points[i-1].transform.rotation == points[i].transform.rotation) {
				throw new System.Exception(gameObject.name + " has coincident points: " + points[i].name);
			}
		}
	}

	/// <summary>
	/// Reads the child directly rather than the points array.
	/// </summary>
	public RabbitPathPoint GetPoint(int i)
	{
		return transform.GetChild(i).GetComponent<RabbitPathPoint>();
	}
}
