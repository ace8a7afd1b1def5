using System;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using UnityEngine;
using Xunit;

public class ActionTests : SceneTest
{
	/// <summary>
	/// CorrectNum 10 matches only "10_num", which is expected to get an "R" prefix and move under
	/// Right. "4_num" is run with the same settings and is expected to get "N" and move under
	/// Wrong.
	/// </summary>
	[Fact]
	public void AddBoolToRightObjSortsNumbersUnderTheRightParent()
	{
		var right = new GameObject("Right");
		var wrong = new GameObject("Wrong");
		var ten = new GameObject("10_num");
		var four = new GameObject("4_num");
		foreach (var number in new[] { ten, four })
			Run(number, new AddBoolToRightObj { CorrectNum = 10, CorrectGObjParent = new FsmGameObject { Value = right }, InCorrectGObjParent = new FsmGameObject { Value = wrong } });

		Assert.Equal("R10_num", ten.name);
		Assert.Same(right.transform, ten.transform.parent);
		Assert.Equal("N4_num", four.name);
		Assert.Same(wrong.transform, four.transform.parent);
	}

	/// <summary>
	/// Each of these actions is expected to end on entry, leaving the Fsm returned by Run in its
	/// Done state. Compare the every-frame animation test, where the state stays on Action.
	/// </summary>
	[Fact]
	public void ActionsWithoutBehaviourFinish()
	{
		var go = new GameObject("Host");
		FsmStateAction[] actions =
		{
			new AddSpot(), new InitShadowForPryatki(), new UAnalCustomEvent { eventName = "play" },
			new UAnalUniversalCustomEvent { eventName = "play", parametrValue = "1" }, new UnloadUnusedAssets()
		};
		foreach (var action in actions) Assert.Equal("Done", Run(go, action).ActiveStateName);
	}

	/// <summary>
	/// Animation.Play here only raises a flag, so isPlaying reads true right after Run. After Stop,
	/// one 0.1 s frame must refresh the FsmBool to false, and EveryFrame keeps the state on Action.
	/// </summary>
	[Fact]
	public void AnimationIsPlaingFollowsTheAnimationEveryFrame()
	{
		var go = new GameObject("Animated");
		var animation = go.AddComponent<Animation>();
		animation.Play();
		var isPlaying = new FsmBool();
		var fsm = Run(go, new AnimationIsPlaing { isPlaying = isPlaying, EveryFrame = true });
		Assert.True(isPlaying.Value);

		animation.Stop();
		Engine.Frame(0.1f);
		Assert.False(isPlaying.Value);
		Assert.Equal("Action", fsm.ActiveStateName);
	}

	/// <summary>
	/// The asserts take 0.3 s of motion in all: x = 1 + 1 × 0.3 + sin(0.3 / 0.5) × 0.5 ≈ 1.5823,
	/// and y = 2 + 2 × 0.3 + cos(0.3 / 0.25) × 0.25 ≈ 2.6906. z stays at 3. The wobble is expected
	/// to be one sine or cosine of the elapsed time rather than a sum of per-frame steps.
	/// </summary>
	[Fact]
	public void FlyingBubbleDriftsWithAWobbleThatDoesNotAccumulate()
	{
		var bubble = new GameObject("Bubble");
		bubble.transform.position = new Vector3(1, 2, 3);
		Run(bubble, new Bubbles_FlyingBubble { xspd = 1f, yspd = 2f, xa = 0.5f, ya = 0.25f, xt = 0.5f, yt = 0.25f });
		Engine.Frame(0.1f);
		Engine.Frame(0.1f);

		var position = bubble.transform.position;
		Assert.Equal(1 + 0.3f + Mathf.Sin(0.3f / 0.5f) * 0.5f, position.x, 4);
		Assert.Equal(2 + 0.6f + Mathf.Cos(0.3f / 0.25f) * 0.25f, position.y, 4);
		Assert.Equal(3f, position.z);
	}

	/// <summary>
	/// Distances are measured from the origin, where Owner and Parent both sit. With all axes, Far
	/// is 5 away and Deep about 50.01, so Far wins. With Z = false, Deep drops to 1 and beats Far's
	/// 5.
	/// </summary>
	[Fact]
	public void NearestChildIsFoundOnTheChosenAxes()
	{
		var parent = new GameObject("Parent");
		var far = Child(parent, "Far", new Vector3(5, 0, 0));
		var deep = Child(parent, "Deep", new Vector3(1, 0, 50));
		var store = new FsmGameObject();
		var owner = new GameObject("Owner");

		Run(owner, new CaltavelGetNearestChild { ParentGO = new FsmGameObject { Value = parent }, StoreGO = store });
		Assert.Same(far, store.Value);

		Run(owner, new CaltavelGetNearestChild { Z = false, ParentGO = new FsmGameObject { Value = parent }, StoreGO = store });
		Assert.Same(deep, store.Value);
	}

	/// <summary>
	/// Alpha 1.4 is expected to be clamped to 1 and written back into the FsmFloat. Each renderer's
	/// colour keeps its rgb while its alpha becomes 1. The shared material still reads 0.5, which
	/// shows the action changed per-renderer copies; Renderer.material makes such a copy on first
	/// read.
	/// </summary>
	[Fact]
	public void SetAlphaVarClampsAlphaIntoEachMaterial()
	{
		var shared = new Material(Shader.Find("Sprite")) { color = new Color(0.2f, 0.4f, 0.6f, 0.5f) };
		var first = new GameObject("First");
		var second = new GameObject("Second");
		Renderer(first, shared);
		Renderer(second, shared);
		var alpha = new FsmFloat { Value = 1.4f };

		Run(new GameObject("Host"), new Caltavel_SetAlphaVar { objs = new[] { new FsmGameObject { Value = first }, new FsmGameObject { Value = second } }, alpha = alpha, everyFrame = false });

		Assert.Equal(1f, alpha.Value);
		Assert.Equal(new Color(0.2f, 0.4f, 0.6f, 1f), first.GetComponent<Renderer>().material.color);
		Assert.Equal(1f, second.GetComponent<Renderer>().material.color.a);
		Assert.Equal(0.5f, shared.color.a);
	}

	/// <summary>
	/// Only a range is asserted for the wait, 1.2 to 1.8 s. The child whose name carries 5 is
	/// stored, and the first-round flag is cleared.
	/// </summary>
	[Fact]
	public void ChangerToCorrectNumWaitsByNumberAndStoresTheChildOnTheFirstRound()
	{
		var numbers = new GameObject("Numbers");
		Child(numbers, "4_NUM");
		var five = Child(numbers, "5_NUM");
		var wait = new FsmFloat();
		var store = new FsmGameObject();
		var firstRound = new FsmBool { Value = true };

		Run(numbers, new ChangerToCorrectNum { storeResult = store, CorrectNumber = 5, TimeForWait = wait, IsThisFirstRound = firstRound });

		Assert.InRange(wait.Value, 1.2f, 1.8f);
		Assert.Same(five, store.Value);
		Assert.False(firstRound.Value);
	}

	/// <summary>
	/// With distance 2, only X and Y are compared. The origin is 1.5 from B, whose z of 40 is
	/// ignored, so it is rejected. (0, 3.5, 0) is exactly 2 from B and counts as free. (9, 0, 0) is
	/// 1 from A and is rejected. The check closure reuses one FsmBool, so each call overwrites the
	/// last result.
	/// </summary>
	[Fact]
	public void PikabooPositionIsRejectedNearAnyChildInXY()
	{
		var first = new GameObject("First");
		var second = new GameObject("Second");
		Child(first, "A", new Vector3(10, 0, 0));
		Child(second, "B", new Vector3(0, 1.5f, 40));
		var free = new FsmBool();
		var owner = new GameObject("Owner");
		Func<Vector3, bool> check = position =>
		{
			Run(owner, new CheckPosForPikabooGO { posToTest = new FsmVector3 { Value = position }, Parent1 = new FsmGameObject { Value = first }, Parent2 = new FsmGameObject { Value = second }, distance = 2f, storeValue = free });
			return free.Value;
		};

		Assert.False(check(Vector3.zero));
		Assert.True(check(new Vector3(0, 3.5f, 0)));
		Assert.False(check(new Vector3(9, 0, 0)));
	}

	/// <summary>
	/// Resources.Add makes the GameObject an asset under "Prefabs/Tree". The action, given "Tree",
	/// is expected to store that very object rather than a clone. A name with no asset stores null.
	/// </summary>
	[Fact]
	public void CreateObjectFromPrefabStoresTheResourcePrefab()
	{
		var prefab = new GameObject("Tree");
		Resources.Add("Prefabs/Tree", prefab);
		var store = new FsmGameObject();

		Run(new GameObject("Host"), new CreateObjectFromPrefab { prefabName = "Tree", storeGameObject = store });
		Assert.Same(prefab, store.Value);
		Run(new GameObject("Host"), new CreateObjectFromPrefab { prefabName = "Bush", storeGameObject = store });
		Assert.Null(store.Value);
	}

	/// <summary>
	/// Both actions run in one state within one frame. GetChildNumNum still finds child index 2
	/// because Object.Destroy only queues the object until the frame ends. Afterwards the parent
	/// has no children, and each child compares equal to null through Object's
	/// destroyed-reads-as-null equality.
	/// </summary>
	[Fact]
	public void DestroyAllChildrenRemovesThemWhenTheFrameEnds()
	{
		var parent = new GameObject("Parent");
		var children = new[] { Child(parent, "A"), Child(parent, "B"), Child(parent, "C") };
		var fsm = parent.AddComponent<PlayMakerFSM>().Fsm;
		var stillThere = new FsmGameObject();
		fsm.AddState("Clear", new DestroyAllChildrenGO(), new GetChildNumNum { childIndexes = new FsmInt[] { 2 }, store = stillThere });

		Engine.Frame(0.1f);

		Assert.Same(children[2], stillThere.Value);
		Assert.Equal(0, parent.transform.childCount);
		Assert.All(children, child => Assert.True(child == null));
	}

	[Fact]
	public void GetAnimClipNameCopiesTheName()
	{
		var store = new FsmString();
		Run(new GameObject("Host"), new GetAnimClipName { animName = "Jump", Store = store });
		Assert.Equal("Jump", store.Value);
	}

	/// <summary>
	/// Indexes wrap by child count. 4 among Root's three children is 4 mod 3 = 1, giving B. 3 among
	/// B's two children is 3 mod 2 = 1, giving B1.
	/// </summary>
	[Fact]
	public void ChildByNestedIndexesWrapsEachIndex()
	{
		var root = new GameObject("Root");
		Child(root, "A");
		var b = Child(root, "B");
		Child(root, "C");
		Child(b, "B0");
		var b1 = Child(b, "B1");
		var store = new FsmGameObject();

		Run(root, new GetChildNumNum { childIndexes = new FsmInt[] { 4, 3 }, store = store });
		Assert.Same(b1, store.Value);
	}

	/// <summary>
	/// The camera is found as Camera.main through its MainCamera tag. YSize is the orthographicSize
	/// 5, XSize is 5 × aspect 1.6 = 8, and Pos is the camera's position.
	/// </summary>
	[Fact]
	public void MainCameraParamsGiveTheOrthographicExtents()
	{
		var camera = new GameObject("Camera") { tag = "MainCamera" };
		camera.transform.position = new Vector3(1, 2, -10);
		var lens = camera.AddComponent<Camera>();
		lens.orthographicSize = 5;
		lens.aspect = 1.6f;
		var action = new GetMainCameraParam { XSize = new FsmFloat(), YSize = new FsmFloat(), aspect = new FsmFloat(), Pos = new FsmVector3() };

		Run(new GameObject("Host"), action);
		Assert.Equal(8f, action.XSize.Value, 4);
		Assert.Equal(5f, action.YSize.Value);
		Assert.Equal(1.6f, action.aspect.Value);
		Near(new Vector3(1, 2, -10), action.Pos.Value);
	}

	[Fact]
	public void MouseButtonIsReadOnEnterAndEveryUpdate()
	{
		var pressed = new FsmBool();
		var action = new GetMouseButtonWithOnEnter { button = MouseButton.RightMouse, storeResult = pressed };
		var fsm = new GameObject("Host").AddComponent<PlayMakerFSM>().Fsm;
		fsm.AddState("Read", action);
		Input.SetMouseButton(1, true);
		Engine.Frame(0.1f);
		Assert.True(pressed.Value);

		Input.SetMouseButton(1, false);
		Engine.Frame(0.1f);
		Assert.False(pressed.Value);
	}
}
