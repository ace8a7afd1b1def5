// The start: plays the engine's part. It builds a small scene from the game's own classes and
// runs it frame by frame through the engine stand-in, printing what changes.
using System;
using HutongGames.PlayMaker;
using HutongGames.PlayMaker.Actions;
using UnityEngine;

static class Program
{
	static void Main()
	{
		// Fixes the seed so that any random values drawn during the run are the same on every run.
		UnityEngine.Random.InitState(7);

		// The MainCamera tag is how Unity's Camera.main finds a camera.
		var camera = new GameObject("Main Camera") { tag = "MainCamera" };
		var lens = camera.AddComponent<Camera>();
		lens.orthographicSize = 5f;
		lens.aspect = 1.6f;

		var bubble = new GameObject("Bubble");
		var fsm = bubble.AddComponent<PlayMakerFSM>().Fsm;
		var vars = fsm.Variables;
		// Each variable object is handed to more than one action, so a value that Setup's actions
		// write into XSize, YSize or Start is what the other actions later read.
		var xSize = vars.Add("XSize", new FsmFloat());
		var ySize = vars.Add("YSize", new FsmFloat());
		var start = vars.Add("Start", new FsmVector3());
		// The first state added is the start state. When all of Setup's actions finish, FINISHED
		// is raised and the FSM moves on to Move.
		fsm.AddState("Setup",
			new GetMainCameraParam { XSize = xSize, YSize = ySize, aspect = new FsmFloat(), Pos = new FsmVector3() },
			new StartPosForPryatki { x = xSize, y = ySize, lx = 1f, ly = 1f, z = 0f, StoreVector = start, Bottom = false, Right = false })
			.Transitions[Fsm.FinishedEvent] = "Move";
		// Move leaves only when its action sends ARRIVED. It has no FINISHED transition.
		fsm.AddState("Move",
			new MoveToPositionByTime { Xpos = 2f, Ypos = 1f, Zpos = 0f, time = 0.5f, X = true, Y = true, Z = true, FinishEv = new FsmEvent("ARRIVED") })
			.Transitions["ARRIVED"] = "Fly";
		// Fly has no finish transition. Only PAUSE leaves it, and RESUME in Paused brings it back.
		var fly = fsm.AddState("Fly",
			new Bubbles_FlyingBubble { xspd = 0f, yspd = 1f, xa = 0.5f, ya = 0f, xt = 0.2f, yt = 1f });
		fly.Transitions["PAUSE"] = "Paused";
		fsm.AddState("Paused").Transitions["RESUME"] = "Fly";

		// These event names match Fly's and Paused's transitions, so the pause at frame 9 and the
		// resume at frame 10 can move the FSM between those two states.
		var sender = new GameObject("App").AddComponent<RZ_ApplicationStateSender>();
		sender.closeEventName = "PAUSE";
		sender.openEventName = "RESUME";

		var sign = new GameObject("Sign");
		foreach (var lang in new[] { "en", "ru", "cn" })
			new GameObject(lang).transform.parent = sign.transform;
		sign.SetActive(false);
		sign.AddComponent<RM_SwitchLangOnObject>().dontDestroy = true;
		// This first read falls back to AppSettings' default language, since nothing has set one
		// yet.
		Console.WriteLine("Language " + AppState.Instance.CurrentLangStr);
		// Activation happens only after the switcher is added, so its activation messages come
		// here and the child printed next reflects the current language.
		sign.SetActive(true);
		Console.WriteLine("Sign shows " + Shown(sign));

		// Twelve frames of 0.1 s each. PlayMakerFSM's Start enters Setup on frame 1, which is why
		// the start point is printed after that frame.
		for (int frame = 1; frame <= 12; frame++)
		{
			Engine.Frame(0.1f);
			if (frame == 1) Console.WriteLine("Start edge point " + start.Value);
			Console.WriteLine("frame " + frame + ": " + fsm.ActiveStateName + " at " + bubble.transform.position);
			// The pause covers exactly one frame, frame 10, which still runs. The print right
			// after each call shows the state it led to.
			if (frame == 9)
			{
				Engine.Pause(true);
				Console.WriteLine("paused: " + fsm.ActiveStateName);
			}
			if (frame == 10)
			{
				Engine.Pause(false);
				Console.WriteLine("resumed: " + fsm.ActiveStateName);
			}
		}

		// Turning the sign off and on again re-sends its activation, so the switcher can act on
		// the new language.
		AppState.Instance.CurrentLangStr = "ru";
		sign.SetActive(false);
		sign.SetActive(true);
		Console.WriteLine("Language " + AppState.Instance.CurrentLangStr + ", sign shows " + Shown(sign));
	}

	/// <summary>
	/// Returns the name of the first direct child whose own active flag is set, or "nothing" if
	/// there is none.
	/// </summary>
	static string Shown(GameObject sign)
	{
		for (int i = 0; i < sign.transform.childCount; i++)
			if (sign.transform.GetChild(i).gameObject.activeSelf) return sign.transform.GetChild(i).name;
		return "nothing";
	}
}
