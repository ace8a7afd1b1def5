using System;
using System.IO;
using HutongGames.PlayMaker;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty scene and leaves one behind.
/// </summary>
public abstract class SceneTest : IDisposable
{
	protected SceneTest() { Clear(); }

	public void Dispose() { Clear(); }

	static void Clear()
	{
		Engine.Reset();
		Messenger.eventTable.Clear();
		FsmVariables.GlobalVariables.Clear();
		ButtonWidget.ResetTouchInProcess();
		UnityEngine.Random.InitState(1);
	}

	/// <summary>
	/// Puts the action in the first state of a PlayMakerFSM on its owner and runs one frame. Its
	/// FINISHED leads to state "Done", and each named event to a state of that name.
	/// </summary>
	protected static Fsm Run(GameObject owner, FsmStateAction action, params string[] events)
	{
		var fsm = owner.AddComponent<PlayMakerFSM>().Fsm;
		var state = fsm.AddState("Action", action);
		state.Transitions[Fsm.FinishedEvent] = "Done";
		fsm.AddState("Done");
		foreach (var name in events)
		{
			state.Transitions[name] = name;
			fsm.AddState(name);
		}
		Engine.Frame(0.1f);
		return fsm;
	}

	protected static FsmOwnerDefault Target(GameObject go)
	{
		return new FsmOwnerDefault { OwnerOption = OwnerDefaultOption.SpecifyGameObject, GameObject = new FsmGameObject { Value = go } };
	}

	protected static GameObject Child(GameObject parent, string name, Vector3 position = default)
	{
		var child = new GameObject(name);
		child.transform.parent = parent.transform;
		child.transform.position = position;
		return child;
	}

	protected static MeshRenderer Renderer(GameObject go, Material material)
	{
		var renderer = go.AddComponent<MeshRenderer>();
		renderer.sharedMaterial = material;
		return renderer;
	}

	protected static void Near(Vector3 expected, Vector3 actual)
	{
		Assert.True(expected == actual, "expected " + expected + ", got " + actual);
	}

	protected static string CaptureLog(Action action)
	{
		var output = Console.Out;
		var log = new StringWriter();
		Console.SetOut(log);
		try
		{
			action();
		}
		finally
		{
			Console.SetOut(output);
		}
		return log.ToString();
	}
}
