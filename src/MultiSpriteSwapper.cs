using UnityEngine;

/// <summary>
/// A SpriteSwapper that plays one of several named sets of sprites, each at its own speed.
/// </summary>
public class MultiSpriteSwapper : SpriteSwapper {

	[System.Serializable]
	public class SpriteSet {
		public string name;
		public Sprite[] sprites;
		public float speed = 1;
	}

	public SpriteSet[] sets;

	private SpriteSet current;

	public void SetSet(string name)
	{
		current = System.Array.Find(sets, delegate(SpriteSet set) { return set.name == name; });
	}

	protected override Sprite[] GetSprites()
	{
		return current != null ? current.sprites : sprites;
	}

	protected override float GetSpeed()
	{
		return current != null ? current.speed : speed;
	}
}
