/*
 * Sets the named Animator float to a random value in 0..1 once at start.
 */
using UnityEngine;

public class RandomAnimatorFloat : MonoBehaviour {

	public string propertyName;

	public void Start()
	{
		GetComponent<Animator>().SetFloat(propertyName, Random.value);
	}
}
