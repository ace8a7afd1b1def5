/*
 * Checks a set of PlayMaker actions by running each one on a fresh GameObject and asserting what
 * it leaves behind: spawned children, shared FsmVar values, transforms, broadcast messages and the
 * active state name. Tests that run the same action again share FsmInt and FsmVector3 objects
 * between runs, so each run starts from the values the last run wrote. The movement tests step
 * frames with fixed deltas, and the expected positions are the values reached after those steps.
 */
using System;
using System.Collections.Generic;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using UnityEngine;
using Xunit;

public class SpawnAndMoveActionTests : SceneTest
{
	[Fact]
	public void InstantShadowNamesPlacesAndScalesEachShadowAndWrapsTheRowOnce()
	{
		var prefab = new GameObject("Shadow");
		prefab.SetActive(false);
		var owner = new GameObject("Shadows");
		owner.transform.position = new Vector3(10, 0, 0);
		var start = new FsmVector3();
		var counter = new FsmInt { Value = 6 };
		var shifted = new FsmBool();
		// A new action is built for each run, but counter, start and shifted are the same objects
		// every time, so state carries from one run to the next.
		Func<InstantShadow> action = () => new InstantShadow { GOForInstantiate = new FsmGameObject { Value = prefab }, NeededNum = 6, Counter = counter, StartPosition = start, scale = new FsmVector3 { Value = new Vector3(2, 2, 1) }, Distance = 2f, isSdvig = shifted };

		Run(owner, action());
		var first = owner.transform.GetChild(0);
		Assert.Equal("0thShadow", first.name);
		Assert.True(first.gameObject.activeSelf);
		// The owner sits at (10,0,0) yet the shadow lands at the world origin, so the spawn point
		// is taken in world space.
		Assert.Equal(Vector3.zero, first.position);
		Near(new Vector3(2, 2, 1), first.localScale);
		// After the first shadow, the start point has moved by Distance along x, from (0,0,0) to
		// (2,0,0).
		Near(new Vector3(2, 0, 0), start.Value);

		// A counter of 3 is the case where the row wraps: x falls back to -2 and y drops by
		// Distance to -2.
		counter.Value = 3;
		Run(owner, action());
		Assert.Equal("3thShadow", owner.transform.GetChild(1).name);
		Near(new Vector3(-2, -2, 0), start.Value);
		Run(owner, action());
		// A second run after the wrap only moves x by 2, from -2 to 0, so the row wraps just once.
		Near(new Vector3(0, -2, 0), start.Value);
	}

	[Fact]
	public void SecondGameInstancesAreMadeWhileTheCounterLastsThenLastInstantiateIsSent()
	{
		var prefab = new GameObject("Fruit");
		prefab.SetActive(false);
		var owner = new GameObject("Basket");
		var counter = new FsmInt { Value = 2 };
		var start = new FsmVector3 { Value = new Vector3(1, 2, 3) };
		Func<FsmStateAction> action = () => new InstantiateGameObjForSecondGameAction { GOForInstantiate = new FsmGameObject { Value = prefab }, Counter = counter, StartPosition = start, LastInstantiate = new FsmEvent("Last") };

		// With a counter of 2, the first run spawns an instance, lowers the counter to 1, moves
		// the start point 20 along z and finishes normally.
		Assert.Equal("Done", Run(owner, action(), "Last").ActiveStateName);
		Assert.Equal(1, counter.Value);
		Near(new Vector3(1, 2, 23), start.Value);
		var fruit = owner.transform.GetChild(0);
		Near(new Vector3(1, 2, 3), fruit.position);
		Assert.True(fruit.gameObject.activeSelf);

		// The second run uses up the counter, and the third sends Last; childCount stays at 2, so
		// that run spawns nothing.
		Run(owner, action(), "Last");
		Assert.Equal("Last", Run(owner, action(), "Last").ActiveStateName);
		Assert.Equal(2, owner.transform.childCount);
	}

	[Fact]
	public void InvisibleMageBroadcastsOnlyToListeners()
	{
		// With no listener in the table, the action still finishes rather than failing.
		Assert.Equal("Done", Run(new GameObject("Mage"), new InvisibleMage { On = true }).ActiveStateName);

		var heard = new List<string>();
		// The listener records each (action, flag) pair it receives; On = false arrives as Show
		// with False.
		Messenger.eventTable[AppState.EventTypes.cpStampAction] = new Action<CPStampAction, bool>((action, on) => heard.Add(action + " " + on));
		Run(new GameObject("Mage"), new InvisibleMage { On = false });
		Assert.Equal(new[] { "Show False" }, heard);
	}

	[Fact]
	public void LoockerControlTurnsEveryActiveLookerToTheOwner()
	{
		var bucket = new GameObject("Vedro");
		var lookers = new[] { bucket.AddComponent<Looker>(), Child(bucket, "Eye").AddComponent<Looker>() };
		var sleeping = Child(bucket, "Sleeping");
		var asleep = sleeping.AddComponent<Looker>();
		// Deactivated after its Looker is added, so it shows that inactive lookers are skipped and
		// keep a null lookObject.
		sleeping.SetActive(false);
		var owner = new GameObject("Ball");

		Run(owner, new LoockerControl { Vedro = new FsmGameObject { Value = bucket } });

		Assert.All(lookers, looker => Assert.Same(owner.transform, looker.lookObject));
		Assert.Null(asleep.lookObject);
	}

	[Fact]
	public void BoughtProductsAreCountedOnlyAfterAPurchase()
	{
		// Starts at -1 so the assertion proves that the action writes 0 when nothing has been
		// bought.
		var bought = new FsmInt { Value = -1 };
		Run(new GameObject("Shop"), new MG_GetCountBoughtProducts { boughtProducts = bought });
		Assert.Equal(0, bought.Value);

		InAppProducts.Instance.RecordPurchase("full");
		InAppProducts.Instance.RecordPurchase("stickers");
		Run(new GameObject("Shop"), new MG_GetCountBoughtProducts { boughtProducts = bought });
		Assert.Equal(2, bought.Value);
	}

	[Fact]
	public void MoveBySpeedKeepsZeroAxesAndSnapsOnArrival()
	{
		var go = new GameObject("Mover");
		go.transform.position = new Vector3(0, 3, 1);
		// The target has zero y and z, and the assertions show those axes keep their start values
		// of 3 and 1.
		var fsm = Run(go, new MoveToPosBySpeed { Xpos = 10f, Ypos = 0f, Zpos = 0f, speed = 4f, FinishEv = new FsmEvent("Arrived") }, "Arrived");
		for (int i = 0; i < 3; i++) Engine.Frame(0.5f);
		Near(new Vector3(6.4f, 3, 1), go.transform.position);

		// After four half-second frames the object has not yet arrived; the fifth snaps it to x =
		// 10 and fires Arrived.
		Engine.Frame(0.5f);
		Assert.Equal("Action", fsm.ActiveStateName);
		Engine.Frame(0.5f);
		Near(new Vector3(10, 3, 1), go.transform.position);
		Assert.Equal("Arrived", fsm.ActiveStateName);
	}

	/// <summary>
	/// Shared setup: move from (2,0,5) toward (0,4,0) over 2 seconds, with Leave as a second state
	/// the FSM can exit to.
	/// </summary>
	static Fsm MoveByTime(GameObject go)
	{
		go.transform.position = new Vector3(2, 0, 5);
		return Run(go, new MoveToPositionByTime { Xpos = 0f, Ypos = 4f, Zpos = 0f, time = 2f, X = true, Y = false, Z = false, FinishEv = new FsmEvent("Arrived") }, "Arrived", "Leave");
	}

	[Fact]
	public void MoveByTimeIsLinearAndSnapsAtTheEnd()
	{
		var go = new GameObject("Mover");
		var fsm = MoveByTime(go);
		Engine.Frame(0.4f);
		// After 0.4 of the 2 seconds, x has gone from 2 to 1.5 and y from 0 to 1, while z stays at
		// 5.
		Near(new Vector3(1.5f, 1, 5), go.transform.position);

		Engine.Frame(1.6f);
		Near(new Vector3(0, 4, 5), go.transform.position);
		Assert.Equal("Arrived", fsm.ActiveStateName);
	}

	[Fact]
	public void MoveByTimeSnapsWhenTheStateIsLeftEarly()
	{
		var go = new GameObject("Mover");
		var fsm = MoveByTime(go);
		// Leaving before any frame runs still puts the object at the final position (0,4,5).
		PlayMakerFSM.BroadcastEvent("Leave");

		Assert.Equal("Leave", fsm.ActiveStateName);
		Near(new Vector3(0, 4, 5), go.transform.position);
	}

	[Fact]
	public void StartPosForPryatkiPicksAnEdgeAndFlagsIt()
	{
		var edges = new HashSet<string>();
		// The edge is chosen at random, so thirty tries give all three edges a chance to appear
		// before the count check at the end.
		for (int i = 0; i < 30; i++)
		{
			var action = new StartPosForPryatki { x = 10f, y = 5f, lx = 1f, ly = 2f, z = 7f, StoreVector = new FsmVector3(), Bottom = new FsmBool(), Right = new FsmBool() };
			Run(new GameObject("Hider"), action);
			var start = action.StoreVector.Value;
			Assert.Equal(7f, start.z);
			if (start.x == -6f)
			{
				Assert.False(action.Bottom.Value || action.Right.Value);
				edges.Add("left");
			}
			else if (start.x == 6f)
			{
				Assert.True(action.Right.Value && !action.Bottom.Value);
				edges.Add("right");
			}
			else
			{
				// Apart from the side edges at x = ±6, a start on the bottom edge has y = -4.5, x
				// within ±4, and Right set whenever x is positive.
				Assert.Equal(-4.5f, start.y);
				Assert.True(action.Bottom.Value);
				Assert.Equal(start.x > 0, action.Right.Value);
				Assert.InRange(start.x, -4f, 4f);
				edges.Add("bottom");
			}
		}
		Assert.Equal(3, edges.Count);
	}
}
