/*
 * Scrolls the given material's texture offset continuously at speed units per second.
 */
using UnityEngine;

public class UVSlider : MonoBehaviour {
	public Material material;
	public Vector2 speed;
	public string textureOffsetName = "_MainTex";

	private Vector2 offset;

	void Update () {
		offset += speed * Time.deltaTime;
		material.SetTextureOffset(textureOffsetName, offset);
	}
}
