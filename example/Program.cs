// Plays the part of the Unity scene, which builds and wires the objects, and of the player.
using UnityEngine;
using UnityEngine.SceneManagement;

public class Program {

	public static RabbitController rabbit;

	public static RabbitPath meadow, woods, burrow;

	public static SpriteRenderer sign;

	static int frame;

	/// <summary>
	/// Makes a GameObject at (x, y, 0) holding one new T and returns that component; the engine
	/// stub fills the component's unset public fields.
	/// </summary>
	static T Add<T>(string name, float x, float y) where T : Component, new()
	{
		GameObject o = new GameObject(name);
		o.transform.position = new Vector3(x, y, 0);
		return o.AddComponent<T>();
	}

	// Missing art and sound are blank placeholders.
	static AudioClip Clip(string name)
	{
		return new AudioClip { name = name, length = 2 };
	}

	/// <summary>
	/// Point i becomes a child at (xs[i], y), in the order given; red steps by 0.2 per point, so
	/// the third point's colour is (0.4, 0.6, 0.3).
	/// </summary>
	static RabbitPath Path(string name, float y, params float[] xs)
	{
		RabbitPath path = Add<RabbitPath>(name, 0, y);
		for (int i = 0; i < xs.Length; i++) {
			RabbitPathPoint point = Add<RabbitPathPoint>(name + " " + i, xs[i], y);
			point.color = new Color(0.2f * i, 0.6f, 0.3f);
			point.transform.SetParent(path.transform);
		}
		return path;
	}

	public static void Build(Scene scene)
	{
		Debug.Log("-- scene '" + scene.name + "' loaded");
		Add<Camera>("Main Camera", 0, 0).transform.position.z = -10;
		meadow = Path("Meadow", 0, -2, 0, 2);
		woods = Path("Woods", 3, 4, 2, -2);
		burrow = Path("Burrow", -3, 0, 2);
		// Meadow and woods lead into each other, and the burrow leads into that loop.
		meadow.nextPath = woods;
		woods.nextPath = meadow;
		burrow.nextPath = woods;
		meadow.GetPoint(0).text = "Hello, little rabbit. Move the mouse to run.";
		meadow.GetPoint(0).rabbitAnimation = "sit";
		meadow.GetPoint(0).bgm = Clip("meadow theme");
		meadow.GetPoint(1).rabbitAnimation = "run";

		sign = Add<SpriteRenderer>("Sign to the Burrow", 0, -1);
		// Hidden at first; the sphere collider is what the hover raycast hits, and the marker on
		// the meadow's middle point leads to the burrow.
		sign.enabled = false;
		sign.gameObject.AddComponent<SphereCollider>();
		meadow.GetPoint(1).pathMarkers = new PathMarker[] { sign.gameObject.AddComponent<PathMarker>() };
		meadow.GetPoint(1).pathMarkers[0].path = burrow;

		rabbit = Add<RabbitController>("Rabbit", -2, 0);
		rabbit.gameObject.AddComponent<AudioSource>();
		rabbit.gameObject.AddComponent<SpriteRenderer>();
		rabbit.rabbitSprite = rabbit.gameObject.AddComponent<MultiSpriteSwapper>();
		// These names must match the rabbitAnimation strings given to the points, as SetSet finds
		// a set by its name.
		rabbit.rabbitSprite.sets = new MultiSpriteSwapper.SpriteSet[] {
			new MultiSpriteSwapper.SpriteSet { name = "sit", sprites = new Sprite[] { new Sprite() } },
			new MultiSpriteSwapper.SpriteSet { name = "run", sprites = new Sprite[] { new Sprite(), new Sprite() }, speed = 8 }
		};
		rabbit.leafCrunches = new AudioClip[] { Clip("crunch 1"), Clip("crunch 2") };
		rabbit.sensitivity = 0.002f;
		rabbit.path = meadow;
		rabbit.bgm = Add<AudioSource>("Music", 0, 0);
		rabbit.pathCounter = Add<SuperTextMesh>("Path Counter", 0, 0);

		TextBox box = Add<TextBox>("Dialog", 0, 0);
		box.animator = box.gameObject.AddComponent<Animator>();
		box.gameObject.AddComponent<AudioSource>().clip = Clip("page turn");
		box.textMesh = box.gameObject.AddComponent<SuperTextMesh>();
		box.textMesh.onCompleteEvent.AddListener(box.DoneShowingText);
		box.sensitivity = 0.05f;
		box.onDone.AddListener(rabbit.OnCloseDialog);
		rabbit.textBox = box;
		Add<ResetButton>("Reset", 0, 0).button = "r";
	}

	// Frames at 30 a second; a sweep moves the mouse up and down at the screen's left.
	static void Play(int frames, bool sweep)
	{
		for (int n = 0; n < frames; n++, frame++) {
			// A triangle wave with a 20-frame period: frame 0 gives y = 380, and frame 10 gives
			// 100.
			if (sweep)
				Input.mousePosition = new Vector3(100, 100 + 28 * Mathf.Abs(frame % 20 - 10), 0);
			Engine.Frame(1 / 30f);
			if (frame % 15 == 0)
				Debug.Log("rabbit at " + rabbit.transform.position + " on " + rabbit.path.name);
		}
	}

	static void Press(string key)
	{
		// Held for one frame only, so a key-down check sees it once.
		Engine.held.Add(key);
		Play(1, false);
		Engine.held.Remove(key);
	}

	static void Main()
	{
		Engine.scenes = new string[] { "scene" };
		// Hooked before loading, since the load, and Build with it, only runs at the first frame.
		SceneManager.sceneLoaded += Build;
		SceneManager.LoadScene(0);
		Play(20, true);
		Press("mouse 0");
		for (int n = 0; n < 10 && !sign.enabled; n++)
			Play(10, true);
		// The sign shows: the mouse goes onto it and stays.
		Input.mousePosition = new Vector3(320, 198, 0);
		// At (320, 198) the ray from the camera dips by (396 / 480 − 1) × tan 30° ≈ −0.10 per unit
		// forward, so it reaches y ≈ −1.0 at z = 0, inside the sign's 0.5 collider.
		Play(10, false);
		Play(40, true);
		Press("r");
		Play(1, false);
	}
}
