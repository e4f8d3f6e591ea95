/*
 * Per-point data that RabbitController applies when the rabbit reaches the point.
 */
using UnityEngine;
using UnityEngine.Events;

public class RabbitPathPoint : MonoBehaviour {

	public Color color;
	[TextArea(3, 10)]
	public string text;
	public string rabbitAnimation;
	public UnityEvent unityEvent;
	public AudioClip bgm;
	public PathMarker[] pathMarkers;
}
