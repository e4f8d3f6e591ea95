using UnityEngine;

/// <summary>
/// A sign beside a point that leads to another path: shown or hidden by SetActivated, and hovering it
/// while shown raises hoveredPath.
/// </summary>
public class PathMarker : MonoBehaviour {

	public RabbitPath path;

	public event System.Action hoveredPath;

	public void SetActivated(bool activated)
	{
		GetComponent<SpriteRenderer>().enabled = activated;
	}

	void OnMouseEnter()
	{
		if (GetComponent<SpriteRenderer>().enabled && hoveredPath != null)
			hoveredPath();
	}
}
