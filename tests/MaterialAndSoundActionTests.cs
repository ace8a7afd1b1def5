/*
 * Tests PlayMaker actions through SceneTest.Run. Run puts the action in state "Action", sends
 * FINISHED to "Done" and each named event to a state of the same name. So ActiveStateName after a
 * frame shows whether the action finished, sent an event or kept running. Most tests then check
 * objects, materials, audio sources or the Fsm variables handed to the action. Helpers build the
 * shared fixtures: a shadow layout, an apple whose two renderers share one material, and a
 * registered clip with its action.
 */
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using UnityEngine;
using Xunit;

public class MaterialAndSoundActionTests : SceneTest
{
	/// <summary>
	/// Children are Cat at x 0, Dog at x 0.5 and a second Cat at x 5. The given parent (the owner)
	/// is moved to (x, y, 9); the shadows themselves are not moved.
	/// </summary>
	static GameObject Shadows(GameObject parent, float x, float y)
	{
		var shadows = new GameObject("Shadows");
		Child(shadows, "Cat", new Vector3(0, 0, 0));
		Child(shadows, "Dog", new Vector3(0.5f, 0, 0));
		Child(shadows, "Cat", new Vector3(5, 0, 0));
		parent.transform.position = new Vector3(x, y, 9);
		return shadows;
	}

	/// <summary>
	/// ParentGO is a fresh object named "Cat", the name the tests match against. Distance is 1, and
	/// the two events map to states "Found" and "Not".
	/// </summary>
	static Fsm PickShadow(GameObject owner, GameObject shadows, FsmGameObject store)
	{
		return Run(owner, new PickShadowEventScript { ParentShadow = new FsmGameObject { Value = shadows }, ParentGO = new FsmGameObject { Value = new GameObject("Cat") }, store = store, Distance = 1f, CorrectShadowFounded = new FsmEvent("Found"), Not = new FsmEvent("Not") }, "Found", "Not");
	}

	[Fact]
	public void PickShadowFindsTheNearbyShadowOfTheSameName()
	{
		var owner = new GameObject("Cat piece");
		// With the owner at (0.2, 0.1), the first Cat child is both same-named and within range,
		// so it is the one stored.
		var shadows = Shadows(owner, 0.2f, 0.1f);
		var store = new FsmGameObject();

		Assert.Equal("Found", PickShadow(owner, shadows, store).ActiveStateName);
		Assert.Same(shadows.transform.GetChild(0).gameObject, store.Value);
	}

	[Fact]
	public void PickShadowSendsNotWithoutAShadowNearby()
	{
		var owner = new GameObject("Cat piece");
		// At (0.5, 2) the nearest Cat is about 2.06 away in x and y, beyond Distance 1, so Not is
		// sent and store stays null.
		var shadows = Shadows(owner, 0.5f, 2f);
		var store = new FsmGameObject();

		Assert.Equal("Not", PickShadow(owner, shadows, store).ActiveStateName);
		Assert.Null(store.Value);
	}

	/// <summary>
	/// Both renderers get the same shared material, so tests can tell per-renderer copies from
	/// writes to the shared one.
	/// </summary>
	static GameObject Apple(Material shared, out MeshRenderer leaf)
	{
		var apple = new GameObject("Apple");
		Renderer(apple, shared);
		leaf = Renderer(Child(apple, "Leaf"), shared);
		return apple;
	}

	static PlayAudioClip Meow()
	{
		// 13230 samples at 44100 Hz make a 0.3 s clip, registered under "Sounds/Meow", where the
		// action looks it up by clipName.
		Resources.Add("Sounds/Meow", AudioClip.Create("Meow", 13230, 1, 44100, false));
		return new PlayAudioClip { clipName = "Meow", volume = 0.5f, speed = 1.5f };
	}

	[Fact]
	public void PlayAudioClipPlaysTheClipAndSendsItsStartEvent()
	{
		var action = Meow();
		action.startEvent = new FsmEvent("Started");
		Assert.Equal("Started", Run(new GameObject("Cat"), action, "Started").ActiveStateName);

		// The action plays through a new object named "Sound " plus the clip name, and its speed
		// appears as the source's pitch.
		var source = GameObject.Find("Sound Meow").GetComponent<AudioSource>();
		Assert.True(source.isPlaying);
		Assert.Equal(0.5f, source.volume);
		Assert.Equal(1.5f, source.pitch);
	}

	[Fact]
	public void PlayAudioClipSendsItsFinishEventAfterTheClip()
	{
		var action = Meow();
		action.finishEvent = new FsmEvent("Ended");
		var fsm = Run(new GameObject("Cat"), action, "Ended");
		// After Run's 0.1 s frame plus 0.15 s, 0.25 s in total, the action is still running.
		Engine.Frame(0.15f);
		Assert.Equal("Action", fsm.ActiveStateName);

		// By 0.35 s of frames the finish event has fired, so it comes after 0.25 s and no later
		// than 0.35 s.
		Engine.Frame(0.1f);
		Assert.Equal("Ended", fsm.ActiveStateName);
	}

	[Fact]
	public void PlayAudioClipWithoutTheClipFinishesAtOnceWithoutEvents()
	{
		var action = new PlayAudioClip { clipName = "Purr", startEvent = new FsmEvent("Started"), finishEvent = new FsmEvent("Ended") };
		// "Purr" is never registered, so the action goes straight to Done and sends neither event.
		Assert.Equal("Done", Run(new GameObject("Cat"), action, "Started", "Ended").ActiveStateName);
	}

	[Fact]
	public void CreateShadowObjectGivesEachRendererAFlatSilhouette()
	{
		var texture = new Texture();
		var alphaMap = new Texture();
		var original = new Material(Shader.Find("Sprite")) { name = "Apple", mainTexture = texture };
		original.SetTexture("_AlphaMap", alphaMap);
		// Adding these names to the flat shader's properties is what lets the action copy the
		// alpha map into both slots.
		Shader.Find("Shadow/Flat").properties.AddRange(new[] { "_AlphaMap", "_MainTex_Alpha" });
		var apple = Apple(original, out var leafRenderer);
		var leaf = leafRenderer.gameObject;
		var stem = Child(apple, "Stem");

		// sourceName false renames every object with a renderer to "SHADOW". The stem has no
		// renderer and keeps its name.
		Run(apple, new RZ_CreateShadowObject { color = new FsmColor { Value = new Color(0.1f, 0.1f, 0.1f) }, sourceName = false, Alpha = true, OptionallyShader = "Shadow/Flat" });

		foreach (var go in new[] { apple, leaf })
		{
			// Each renderer gets its own shadow material with the original's main texture. The
			// alpha map is copied into _AlphaMap and _MainTex_Alpha, and _TexInfluence is set to
			// 0.
			var shadow = go.GetComponent<Renderer>().material;
			Assert.Equal("SHADOW", go.name);
			Assert.StartsWith("SHADOW_ID", shadow.name);
			Assert.Same(Shader.Find("Shadow/Flat"), shadow.shader);
			Assert.Equal(new Color(0.1f, 0.1f, 0.1f), shadow.color);
			Assert.Same(texture, shadow.mainTexture);
			Assert.Same(alphaMap, shadow.GetTexture("_AlphaMap"));
			Assert.Same(alphaMap, shadow.GetTexture("_MainTex_Alpha"));
			Assert.Equal(0f, shadow.GetFloat("_TexInfluence"));
		}
		Assert.Equal("Stem", stem.name);
		// The shared source material gets no _MainTex_Alpha, so only the copies were written.
		Assert.Null(original.GetTexture("_MainTex_Alpha"));
	}

	[Fact]
	public void CreateShadowObjectOnTheOwnerAloneKeepsNamesAndRunsEveryFrame()
	{
		var original = new Material(Shader.Find("Sprite"));
		var apple = Apple(original, out var leaf);

		// An empty OptionallyShader falls back to Unlit/AlphaSelfIllumWithFade. isRecursive false
		// leaves the leaf on the original, and everyFrame keeps the state in "Action".
		var fsm = Run(apple, new RZ_CreateShadowObject { color = new FsmColor(), sourceName = true, Alpha = false, OptionallyShader = "", isRecursive = false, everyFrame = true });

		Assert.Equal("Action", fsm.ActiveStateName);
		Assert.Equal("Apple", apple.name);
		var shadow = apple.GetComponent<Renderer>().material;
		Assert.Same(Shader.Find("Unlit/AlphaSelfIllumWithFade"), shadow.shader);
		Assert.Same(original, leaf.sharedMaterial);
		// Each later frame destroys the previous shadow material and gives the renderer a new one,
		// while the original material stays alive.
		Engine.Frame(0.1f);
		Assert.False(shadow);
		Assert.True(apple.GetComponent<Renderer>().material);
		Assert.True(original);
	}

	[Fact]
	public void SetActiveGOSwitchesTheTargetAndIgnoresAMissingOne()
	{
		var target = new GameObject("Door");
		Run(new GameObject("Host"), new SetActiveGO { gameObject = Target(target), IsActive = false });
		Assert.False(target.activeSelf);
		// A null target does nothing and the action still reaches Done.
		Assert.Equal("Done", Run(new GameObject("Host"), new SetActiveGO { gameObject = Target(null), IsActive = true }).ActiveStateName);
	}

	/// <summary>
	/// Values are chosen out of range: R 1.5, B −1 and outline G 2. The tests check that they are
	/// clamped.
	/// </summary>
	static Fsm Outline(GameObject go, bool recursive)
	{
		return Run(new GameObject("Host"), new SetOutlineShaderParameters
		{
			objs = new[] { new FsmGameObject { Value = go } }, A = 1f, R = 1.5f, G = 0.5f, B = -1f, OutlineSize = 3f, TextureInfluence = 0.2f,
			OutlineR = 0f, OutlineG = 2f, OutlineB = 0f, OutlineA = 1f, everyFrame = true, recursive = recursive
		});
	}

	[Fact]
	public void OutlineParametersAreClampedOntoEachRendererEveryFrame()
	{
		var shared = new Material(Shader.Find("Custom/OutlineShader"));
		var apple = Apple(shared, out var leaf);
		Outline(apple, true);
		Engine.Frame(0.1f);

		foreach (var material in new[] { apple.GetComponent<Renderer>().material, leaf.material })
		{
			// Colour channels are clamped to 0..1: (1.5, 0.5, −1, 1) becomes (1, 0.5, 0, 1), and
			// the outline (0, 2, 0, 1) becomes (0, 1, 0, 1).
			Assert.Equal(new Color(1, 0.5f, 0, 1), material.color);
			Assert.Equal(3f, material.GetFloat("_OutlineSize"));
			Assert.Equal(0.2f, material.GetFloat("_TexInfluence"));
			Assert.Equal(new Vector4(0, 1, 0, 1), material.GetVector("_OutlineColor"));
		}
		// The shared material never receives _OutlineSize, so the values go to per-renderer
		// instances.
		Assert.False(shared.HasProperty("_OutlineSize"));
	}

	[Fact]
	public void OutlineWithoutRecursionLeavesChildrenAloneOnEveryFrame()
	{
		var shared = new Material(Shader.Find("Custom/OutlineShader"));
		var apple = Apple(shared, out var leaf);
		Outline(apple, false);
		Engine.Frame(0.1f);
		// Two frames check that the repeated every-frame runs also skip the child.
		Engine.Frame(0.1f);

		Assert.Equal(3f, apple.GetComponent<Renderer>().material.GetFloat("_OutlineSize"));
		Assert.Same(shared, leaf.sharedMaterial);
	}

	[Fact]
	public void SetShaderActionFindsTheShaderByName()
	{
		var go = new GameObject("Apple");
		Renderer(go, new Material(Shader.Find("Sprite")));
		Run(go, new SetShaderAction { shaderName = "Custom/OutlineShader" });
		Assert.Same(Shader.Find("Custom/OutlineShader"), go.GetComponent<Renderer>().material.shader);
	}

	[Fact]
	public void SetShadowPlaneMovesTheCasterBetweenPlanes()
	{
		var oldPlane = new GameObject("Floor").AddComponent<Shadow2DPlane>();
		var newPlane = new GameObject("Wall").AddComponent<Shadow2DPlane>();
		var cat = new GameObject("Cat");
		var caster = cat.AddComponent<Shadow2DCaster>();
		caster.ShadowPlane = oldPlane;
		oldPlane.AddCaster(caster);

		// The caster leaves the old plane's list, joins the new one and points to it.
		Run(cat, new SetShadowPlane { shadowPlane = new FsmGameObject { Value = newPlane.gameObject } });

		Assert.Empty(oldPlane.casters);
		Assert.Equal(new[] { caster }, newPlane.casters);
		Assert.Same(newPlane, caster.ShadowPlane);

		// A target without a Shadow2DPlane still finishes, and the caster stays on its current
		// plane.
		Assert.Equal("Done", Run(cat, new SetShadowPlane { shadowPlane = new FsmGameObject { Value = new GameObject("Rug") } }).ActiveStateName);
		Assert.Same(newPlane, caster.ShadowPlane);
	}

	[Fact]
	public void SetVector2JoinsBothValues()
	{
		var vector = new FsmVector2();
		Run(new GameObject("Host"), new SetVector2 { Vector = vector, x = 3f, y = -2f });
		Assert.Equal(new Vector2(3, -2), vector.Value);
	}

	[Fact]
	public void ShadowControllerMovesTheTableShadowOntoTheNextOne()
	{
		var shadows = new GameObject("Shadows");
		Child(shadows, "2thShadow", new Vector3(8, 0, 0));
		var first = Child(shadows, "1thShadow", new Vector3(3, 4, 0));
		var table = new GameObject("Table");
		var counter = new FsmInt();
		var target = new FsmGameObject();

		// The counter goes from 0 to 1 and the child named "1thShadow" is chosen. The table then
		// takes its position, (3, 4, 0).
		Run(shadows, new ShadowController { Counter = counter, TargetShadow = target, StolShadow = new FsmGameObject { Value = table } });

		Assert.Equal(1, counter.Value);
		Assert.Same(first, target.Value);
		Near(new Vector3(3, 4, 0), table.transform.position);
	}

	[Fact]
	public void ShopSoundIsTheShopClipOrAnEmptyOne()
	{
		var coin = AudioClip.Create("Coin", 4410, 1, 44100, false);
		Resources.Add("Shop/Coin", coin);
		var action = new ShopGetRandSound();
		// clipName is read without being assigned, so the action creates its own FsmString. The
		// clip is looked up under "Shop/".
		action.clipName.Value = "Coin";
		Run(new GameObject("Shop"), action);
		Assert.Same(coin, action.storeClip.Value);

		action = new ShopGetRandSound();
		action.clipName.Value = "Bell";
		Run(new GameObject("Shop"), action);
		// For a missing clip the action stores an empty clip of length 0, not null.
		Assert.Equal(0f, ((AudioClip)action.storeClip.Value).length);
	}

	[Fact]
	public void IsEnableFollowsTheTargetEveryFrame()
	{
		var door = new GameObject("Door");
		var enabled = new FsmBool();
		Run(new GameObject("Host"), new isEnubleGameObject { gameObject = Target(door), everyFrame = true, isEnable = enabled });
		Assert.True(enabled.Value);

		door.SetActive(false);
		// With everyFrame, the bool follows the target after it is deactivated.
		Engine.Frame(0.1f);
		Assert.False(enabled.Value);
	}
}
