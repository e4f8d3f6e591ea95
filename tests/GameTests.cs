using System.IO;
using HutongGames.PlayMaker.Actions;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests {

	/// <summary>
	/// Debug.Log writes to the console in the stub, so sound, dialog and analytics lines land here.
	/// </summary>
	StringWriter output = new StringWriter();

	// Each test starts from an empty world, through the engine stand-in's own scene unloading.
	public GameTests()
	{
		System.Console.SetOut(output);
		Engine.held.Clear();
		Engine.axes.Clear();
		Engine.scenes = new string[] { "scene", "other" };
		// Drops a handler left by an earlier test, so the load below only empties the world.
		SceneManager.sceneLoaded = null;
		SceneManager.LoadScene(0);
		Move(0, 0);
	}

	T Add<T>(string name) where T : Component, new()
	{
		return new GameObject(name).AddComponent<T>();
	}

	// The example's scene, with the first point's text given and a sensitivity of 0.01.
	RabbitController Scene(string firstText)
	{
		Program.Build(SceneManager.GetActiveScene());
		Program.meadow.GetPoint(0).text = firstText;
		Program.rabbit.sensitivity = 0.01f;
		return Program.rabbit;
	}

	/// <summary>
	/// Time.time is never reset, so each 0.1 s frame adds to a clock shared by all tests.
	/// </summary>
	void Move(float x, float y)
	{
		Input.mousePosition = new Vector3(x, y, 0);
		Engine.Frame(0.1f);
	}

	[Fact]
	public void RabbitRunsAlongItsPathWithTheMouse()
	{
		RabbitController rabbit = Scene("");
		Program.meadow.GetPoint(1).transform.rotation = Quaternion.Euler(0, 90, 0);
		// Build ran outside a frame, so Start runs here; the 50-pixel rise is then expected to
		// take the rabbit from x = −2 halfway to the next point at x = 0, and halfway round to
		// that point's 90°.
		Move(0, 0);
		Move(0, 50);
		Assert.True(rabbit.transform.position == new Vector3(-1, 0, 0));
		Assert.True(rabbit.transform.rotation == Quaternion.Euler(0, 45, 0));
		Assert.Equal(0.1f, Camera.main.backgroundColor.r, 3);

		// 5 pixels count (1 + 1 + 1) x 2; down after up crunches.
		Engine.axes["Horizontal"] = -1;
		Engine.held.Add("space");
		Engine.held.Add("left shift");
		Move(0, 45);
		Assert.Equal(-0.4f, rabbit.transform.position.x, 3);
		Assert.Contains("[sound] Rabbit plays crunch", output.ToString());
		rabbit.paused = true;
		Move(0, 0);
		Assert.Equal(-0.4f, rabbit.transform.position.x, 3);
	}

	[Fact]
	public void APointsTextShowsUntilReadOutAndAFreshPressClosesIt()
	{
		RabbitController rabbit = Scene("Hello there");
		Program.meadow.GetPoint(0).unityEvent.AddListener(delegate { Debug.Log("event"); });
		Engine.Frame(0.2f);
		Assert.True(rabbit.paused);
		Assert.Contains("[Dialog] Hello there\nevent\n[sound] Music plays meadow theme", output.ToString());

		// Read out in time only by speed reading; the hold doesn't close it.
		Engine.held.Add("mouse 1");
		// By the SuperTextMesh stub, the 11 letters need 0.44 s at 25 a second but only 0.11 s at
		// 100, and these frames add up to 0.31 s.
		Engine.Frame(0.01f);
		Engine.Frame(0.1f);
		Assert.True(rabbit.textBox.animator.GetBool("Showing"));
		// 'mouse 1' was already down in the frame before, so only 'space' is a fresh key-down in
		// the next frame.
		Engine.held.Add("space");
		Engine.Frame(0.01f);
		Assert.False(rabbit.textBox.animator.GetBool("Showing"));
		Assert.False(rabbit.paused);
		Assert.Contains("[sound] Dialog plays page turn", output.ToString());

		// Closing a last point's dialog goes on to the next path, here at its start.
		Program.meadow.GetPoint(2).text = "Bye";
		Program.meadow.nextAtStart = true;
		rabbit.SetPath(Program.meadow, 2);
		Engine.Frame(0.1f);
		Engine.held.Clear();
		Engine.held.Add("mouse 0");
		Engine.Frame(0.01f);
		Engine.Frame(0.01f);
		Assert.True(rabbit.transform.position == Program.woods.GetPoint(0).transform.position);
	}

	[Fact]
	public void MarkersShowAtTheirPointAndHoveringOneSwitchesToItsPath()
	{
		RabbitController rabbit = Scene("");
		Move(0, 0);
		Move(0, 150);
		Assert.True(Program.sign.enabled);

		// On to the next path's nearest point; markers left are hidden and do nothing.
		Move(0, 260);
		Assert.False(Program.sign.enabled);
		Assert.Equal(3, rabbit.transform.position.y);
		rabbit.paused = true;
		Move(320, 198);
		// Leaving the sign matters: the stub sends OnMouseEnter only when the hovered object
		// changes, so the later hover counts again.
		Move(0, 0);
		Assert.True(rabbit.transform.position == Program.woods.GetPoint(1).transform.position);
		Program.sign.GetComponent<PathMarker>().SetActivated(true);
		Move(320, 198);
		Assert.Same(Program.burrow, rabbit.path);
		Assert.Contains("[analytics] setPath [path, Burrow]", output.ToString());
		rabbit.SetPath(Program.burrow);
		Assert.Equal("Paths Discovered: 2 / 29", rabbit.pathCounter.Text);
	}

	[Fact]
	public void PathReadsItsPointsAndRejectsBadSetups()
	{
		Scene("");
		Program.burrow.GetPoint(1).transform.position = Program.burrow.GetPoint(0).transform.position;
		// Assert.Throws wants exactly System.Exception; the stub invokes messages with
		// DoNotWrapExceptions, so the throw is not wrapped in a TargetInvocationException.
		Assert.Throws<System.Exception>(delegate { Move(0, 0); });
		Assert.Same(Program.meadow.points[2], Program.meadow.GetPoint(2));
		Add<RabbitPath>("no next path");
		Assert.Throws<System.Exception>(delegate { Move(0, 0); });
	}

	[Fact]
	public void ResetReloadsTheSceneAndDyingLoadsSceneAfterThreeSeconds()
	{
		SceneManager.sceneLoaded = Program.Build;
		SceneManager.LoadScene(1);
		Move(0, 0);
		RabbitController first = Program.rabbit;
		Engine.held.Add("r");
		// Two frames: the press is seen in the first, and a load asked for during a frame only
		// runs at the start of the next.
		Move(0, 0);
		Move(0, 0);
		Assert.NotSame(first, Program.rabbit);
		Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);

		Program.rabbit.StartCoroutine(Program.rabbit.Die());
		// 2.95 s and then 0 s stay short of three, so the scene stays; the next Move's 0.1 s
		// passes three, and the Frame(0) after it carries out the load then asked for.
		Engine.Frame(2.95f);
		Engine.Frame(0);
		Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
		Move(0, 0);
		Engine.Frame(0);
		Assert.Equal("scene", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void SpritesSwapAndBlinkAtTheirPace()
	{
		// At the second point the rabbit runs: a set of more frames than its sprites, at a speed of its own.
		MultiSpriteSwapper rabbit = Scene("").rabbitSprite;
		SpriteRenderer shown = rabbit.GetComponent<SpriteRenderer>();
		SpriteBlinky blinky = rabbit.gameObject.AddComponent<SpriteBlinky>();
		blinky.period = 1;
		blinky.flipChance = 1;
		Move(0, 0);
		Assert.False(shown.enabled);
		Move(0, 150);
		for (int i = 1; i <= 3; i++) {
			Engine.Frame(0.13f);
			Assert.Same(rabbit.sets[1].sprites[i % 2], shown.sprite);
		}
		Engine.Frame(0.7f);
		Assert.True(shown.enabled);
	}

	[Fact]
	public void SceneryAndTexturesMove()
	{
		Spinner spinner = Add<Spinner>("windmill");
		spinner.speed = 90;
		Wiggler wiggler = spinner.gameObject.AddComponent<Wiggler>();
		wiggler.rotation.xCurve = wiggler.rotation.zCurve = new AnimationCurve();
		wiggler.rotation.yCurve = new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));
		wiggler.speed = 0.5f;
		Shakey shakey = Add<Shakey>("bush");
		shakey.weight = 0.1f;
		UVSlider slider = shakey.gameObject.AddComponent<UVSlider>();
		// The slider gets a material of its own, so its offset is read apart from the renderer's,
		// which the assertions tie to the jiggler's amount.
		slider.material = new Material();
		slider.speed = new Vector2(1, 0.5f);
		UVJiggler jiggler = shakey.gameObject.AddComponent<UVJiggler>();
		jiggler.amount = new Vector2(0.5f, 0.25f);
		jiggler.offsetName = "_MainTex";
		Renderer renderer = shakey.gameObject.AddComponent<SpriteRenderer>();
		Engine.Frame(1);
		Assert.True(spinner.transform.rotation == Quaternion.Euler(0, 90 + 180, 0));
		Assert.True(shakey.transform.position == new Vector3());
		shakey.isShaking = true;
		Engine.Frame(1);
		Assert.Equal(0.1f, shakey.transform.position.magnitude, 4);
		// Two 1-second frames at speed (1, 0.5) give (2, 1).
		Assert.Equal(new Vector2(2, 1), slider.material.GetTextureOffset("_MainTex"));
		Vector2 offset = renderer.material.GetTextureOffset("_MainTex");
		Assert.InRange(offset.x, -0.5f, 0.5f);
		Assert.InRange(offset.y, -0.25f, 0.25f);
	}

	[Fact]
	public void RaycastPlacerPutsItsTargetOnTheMaskedSurface()
	{
		Add<Camera>("camera").transform.position = new Vector3(0, 0, -10);
		SphereCollider ground = Add<SphereCollider>("ground");
		ground.radius = 1;
		ground.gameObject.layer = 3;
		RaycastPlacer placer = ground.gameObject.AddComponent<RaycastPlacer>();
		placer.target = new GameObject("cursor").transform;
		placer.layerMask.value = 1 << 3;
		placer.offset = 0.5f;
		// From (0, 0, −10) the centre ray points along +z; against the unit sphere at the origin,
		// b = −10 and disc = 100 − 100 + 1 = 1, so the hit is 9 away at (0, 0, −1), and the target
		// sits 0.5 further out along the normal.
		Move(320, 240);
		Assert.True(placer.target.position == new Vector3(0, 0, -1.5f));
		// With layer 3 masked out no hit is found, and the target is expected to keep its old
		// place.
		placer.layerMask.value = 1 << 2;
		ground.transform.position = new Vector3(0, 0, 5);
		Move(320, 240);
		Assert.True(placer.target.position == new Vector3(0, 0, -1.5f));
	}

	[Fact]
	public void SoundAnimatorAndPlayMakerHelpers()
	{
		RandomSound sound = Add<RandomSound>("birds");
		sound.gameObject.AddComponent<AudioSource>();
		sound.clips = new AudioClip[] { new AudioClip { name = "tweet", length = 1 } };
		// The second call comes within the one-second clip by the stub's clock and leaves no line
		// in the log checked below; with overlap set, the call through the event shows as a
		// one-shot.
		sound.PlayRandom();
		sound.PlayRandom();
		sound.overlap = true;
		UnityEventAction action = new UnityEventAction { unityEvent = new UnityEvent() };
		action.unityEvent.AddListener(sound.PlayRandom);
		action.OnEnter();
		Assert.True(action.Finished);
		Assert.Equal("[sound] birds plays tweet\n[sound] birds plays tweet once\n", output.ToString());

		RandomAnimatorFloat randomFloat = sound.gameObject.AddComponent<RandomAnimatorFloat>();
		Animator animator = sound.gameObject.AddComponent<Animator>();
		randomFloat.propertyName = "offset";
		// Behaviours get messages only from the next frame, so the Animator added after
		// randomFloat is there by then.
		Move(0, 0);
		Assert.InRange(animator.GetFloat("offset"), 0f, 1f);
		UnityEventHelper helper = sound.gameObject.AddComponent<UnityEventHelper>();
		helper.AnimatorSetBoolTrue("open");
		Assert.True(animator.GetBool("open"));
		helper.AnimatorSetBoolFalse("open");
		Assert.False(animator.GetBool("open"));
	}
}
