/*
 * Moves the rabbit along chained RabbitPath points as the mouse moves, and runs each point's
 * dialog, markers, event, animation and music on arrival. Update turns mouse travel into progress
 * v between point i and the next. Each time v passes 1, UndoEvents clears the old point and
 * DoEvents fires the new one. Dialog text sets paused until OnCloseDialog runs. Reaching a path's
 * last point goes through AdvancePath to SetPath, which also counts the distinct paths entered.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Analytics;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Events;

public class RabbitController : MonoBehaviour {

	public float sensitivity;

	public AudioClip[] leafCrunches;

	Vector3 previousMousePosition;

	Vector3 previousDelta;

	public bool paused = false;

	public TextBox textBox;

	public MultiSpriteSwapper rabbitSprite;

	public int carrots;

	public AudioSource bgm;

	public RabbitPath path;

	public RabbitPath[] debugPaths;

	public SuperTextMesh pathCounter;

	/// <summary>
	/// Progress from point i toward the next, brought back into 0..1 on each step and used as the
	/// blend factor for position, rotation and background colour.
	/// </summary>
	private float v;

	private int i;

	private List<RabbitPath> pathsVisited = new List<RabbitPath>();

	// Use this for initialization
	void Start () {
		previousMousePosition = Input.mousePosition;

		DoEvents ();

		PathMarker[] markers = FindObjectsOfType<PathMarker> ();
		foreach (PathMarker marker in markers) {
			marker.hoveredPath += delegate {
				SetPath(marker.path);
			};
			Debug.Log("Attaching to " + marker);
		}

		UpdatePathCounter();
	}

	/// <summary>
	/// The old point's markers are deactivated first, while this.path and i still name it; then
	/// progress resets and the new point's events run.
	/// </summary>
	public void SetPath(RabbitPath path, int index)
	{
		if (!pathsVisited.Contains (path)) {
			pathsVisited.Add(path);
			UpdatePathCounter();
		}

		UndoEvents (this.path.points[i]);

		Debug.Log("Setting path to " + path.name + " at index " + index);
		this.path = path;
		i = index;
		v = 0;
		DoEvents ();

		Analytics.CustomEvent("setPath", new Dictionary<string,object> {
			{ "path", path.name }
		});
	}

	public void UpdatePathCounter()
	{
		int count = pathsVisited.Count;
		int total = 29;
		pathCounter.Text = "Paths Discovered: " + count + " / " + total;
	}

	public void SetPath(RabbitPath path)
	{
		SetPath (path, 0);
	}

	public void UndoEvents(RabbitPathPoint point)
	{
		foreach (PathMarker marker in point.pathMarkers) {
			marker.SetActivated (false);
		}
	}

	public void DoEvents()
	{
		RabbitPathPoint point = path.points [i];
		if (point != null) {
			if (point.text.Trim() != string.Empty)
				ShowDialog (point.text);
			else if (i >= path.points.Length-1)
				AdvancePath();
			else
				ActivateCurrentMarkers();

			point.unityEvent.Invoke ();

			if (point.rabbitAnimation != string.Empty)
				rabbitSprite.SetSet(point.rabbitAnimation);

			if (point.bgm != null && point.bgm != bgm.clip)
			{
				bgm.clip = point.bgm;
				bgm.Play();
			}
		}
	}

	/// <summary>
	/// Scales mouse progress: 1 plus the absolute axis inputs, plus 1 on the frame space goes down,
	/// all doubled on the frame left shift goes down; Horizontal 0.5 with space gives 2.5.
	/// </summary>
	public float GetSpeedMod()
	{
		float mod = 1;
		mod += Mathf.Abs (Input.GetAxis ("Horizontal"));
		mod += Mathf.Abs (Input.GetAxis ("Vertical"));
		if (Input.GetKeyDown ("space"))
			mod += 1;
		if (Input.GetKeyDown ("left shift"))
			mod *= 2;
		return mod;
	}

	public void ActivateCurrentMarkers()
	{
		foreach (PathMarker marker in path.points[i].pathMarkers) {
			marker.SetActivated (true);
		}
	}

	public void OnCloseDialog ()
	{
		paused = false;
		ActivateCurrentMarkers();

		//This is a fallback for if we miss the events at the end
		Debug.Log("Closing Dialog: i = " + i + ", points.Length = " + path.points.Length);
		if (i >= path.points.Length-1)
			AdvancePath();
	}

	public void AdvancePath()
	{
		RabbitPath nextPath = path.nextPath;
		int startIndex = 0;
		// Unless the path says to start at its beginning, the next path is joined at its point
		// nearest the rabbit's current position.
		if (!path.nextAtStart) {
			startIndex = System.Array.IndexOf(nextPath.points, Utils.NearestTo(nextPath.points, this.transform).GetComponent<RabbitPathPoint>());
		}
		SetPath(path.nextPath, startIndex);
	}

	public void ShowDialog(string text)
	{
		paused = true;
		textBox.ShowText (text);
	}

	public IEnumerator Die()
	{
		yield return new WaitForSeconds(3f);
		SceneManager.LoadScene("scene");
	}

	void Update () {
		// Movey rabbit code

		Vector3 delta = Input.mousePosition - previousMousePosition;

		if (!paused)
			v += Mathf.Abs(delta.magnitude) * sensitivity * GetSpeedMod();

		// At most one point per frame: v of 1.3 moves to point i+1 with v 0.3, and any remainder
		// above 1 is clamped to 1.
		if (v > 1) {
			i += 1;
			v = Mathf.Clamp(v-1, 0, 1);

			UndoEvents(path.points[i-1]);
			DoEvents();
		}
		RabbitPathPoint[] points = path.points;
		// Wraps so the last point blends toward the first.
		int next = (i+1) % points.Length;

		transform.position = points[i].transform.position + (points[next].transform.position - points[i].transform.position) * v;
		transform.rotation = Quaternion.Lerp(points[i].transform.rotation, points[next].transform.rotation, v);
		
		previousMousePosition = Input.mousePosition;

		// Leafy wheat sounds!
		if (delta.y != 0 && previousDelta.y < 0 != delta.y < 0) {
			GetComponent<AudioSource>().PlayOneShot(leafCrunches[Random.Range(0, leafCrunches.Length)]);
		}
		if (delta.y != 0)
			previousDelta = delta;

		Camera.main.backgroundColor = Color.Lerp(points[i].color, points[next].color, v);
	}
}
