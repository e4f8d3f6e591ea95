/*
 * In an endless loop, every period seconds, toggles the sprite renderer on or off with probability
 * flipChance.
 */
using UnityEngine;
using System.Collections;

public class SpriteBlinky : MonoBehaviour {
	public float period;
	public float flipChance;

	public void Start() {
		StartCoroutine(Blinky());
	}
	
	public IEnumerator Blinky() {
		while (true) {
			if (Random.value < flipChance) {
				SpriteRenderer renderer = GetComponent<SpriteRenderer>();
				renderer.enabled = !renderer.enabled;
			}

			yield return new WaitForSeconds(period);
		}
	}
}
