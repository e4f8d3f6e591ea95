// Stand-in for the Super Text Mesh asset: prints its text, reads it out a letter at a time (faster
// while speed reading), then raises onCompleteEvent once.
using UnityEngine;
using UnityEngine.Events;

public class SuperTextMesh : MonoBehaviour {
	public UnityEvent onCompleteEvent;
	string text = "";
	float read;
	bool fast, done = true;

	public string Text {
		get { return text; }
		set { text = value; read = 0; done = false; Debug.Log("[" + name + "] " + value); }
	}

	public void SpeedRead() { fast = true; }

	public void RegularRead() { fast = false; }

	void Update() {
		read += Time.deltaTime * (fast ? 100 : 25);
		if (!done && read >= text.Length) {
			done = true;
			onCompleteEvent.Invoke();
		}
	}
}
