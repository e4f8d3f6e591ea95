/*
 * Shows dialog text and sets its reading speed. Mouse movement scaled by sensitivity, or a held
 * button, raises f, and f above 0.5 switches the text mesh to speed reading. f drops by one per
 * second and is clamped to 0..1. After DoneShowingText, LingerFinish waits for a fresh click or
 * space press, then hides the box and invokes onDone.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Events;

public class TextBox : MonoBehaviour {

	public SuperTextMesh textMesh;

	public Animator animator;

	public UnityEvent onDone;

	public float textLinger;

	public float sensitivity;

	bool showing;

	float f;

	Vector3 lastMousePosition;

	void SetShowing(bool showing)
	{
		this.showing = showing;
		animator.SetBool("Showing", showing);
		if (showing) {
			f = 0;
		} else {
			GetComponent<AudioSource>().Play();
		}
	}

	public bool PressedButton()
	{
		return Input.GetMouseButton(0) || Input.GetMouseButton(1) || Input.GetKey("space");
	}

	public bool ButtonDown()
	{
		return Input.GetMouseButtonDown(0) || Input.GetMouseButtonDown(1) || Input.GetKeyDown("space");
	}

	public void Update()
	{
		if (showing) {
			Vector3 delta = Input.mousePosition - lastMousePosition;
			f += delta.magnitude * sensitivity;

			if (PressedButton()) {
				f = 1;
			}
		}

		if (f > 0.5f)
			textMesh.SpeedRead();
		else
			textMesh.RegularRead();

		f -= Time.deltaTime;
		f = Mathf.Clamp(f, 0, 1);

		lastMousePosition = Input.mousePosition;
	}

	public void ShowText(string text)
	{
		SetShowing(true);
		textMesh.Text = text;
	}

	public IEnumerator LingerFinish() {
		while (!ButtonDown()) {
			yield return null;
		}
		SetShowing(false);
		onDone.Invoke();
	}

	public void DoneShowingText()
	{
		if (showing) {
			StartCoroutine (LingerFinish ());
		}
	}
}
