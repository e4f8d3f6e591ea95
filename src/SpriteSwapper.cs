using UnityEngine;

public class SpriteSwapper : MonoBehaviour {

	public Sprite[] sprites;

	public bool randomStart;

	private int index;

	public float speed = 1;
	/// <summary>
	/// Countdown to the next frame; starting at 1 means one full interval at speed, e.g. 1 second
	/// when speed is 1.
	/// </summary>
	private float f = 1;

	public void Start()
	{
		// Random start desynchronises copies in both phase and frame.
		if (randomStart) {
			f = Random.value;
			index = Random.Range(0, sprites.Length);
		}
	}

	protected virtual Sprite[] GetSprites()
	{
		return sprites;
	}

	protected virtual float GetSpeed()
	{
		return speed;
	}

	// Update is called once per frame
	public void Update () {
		f -= Time.deltaTime * GetSpeed();
		if (f < 0) {
			index++;
			index %= GetSprites().Length;
			// Index wraps by the array shown, so every frame of a longer set shows too.
			GetComponent<SpriteRenderer>().sprite = GetSprites()[index];
			f = 1;
		}
	}
}
