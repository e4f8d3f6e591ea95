/*
 * Sets a named bool on this object's Animator to true or false, with one method for each value.
 */
using UnityEngine;

public class UnityEventHelper : MonoBehaviour {
	public void AnimatorSetBoolTrue(string property) {
		GetComponent<Animator>().SetBool(property, true);
	}

	public void AnimatorSetBoolFalse(string property) {
		GetComponent<Animator>().SetBool(property, false);
	}
}
