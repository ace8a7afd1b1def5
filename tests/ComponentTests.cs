/*
 * Tests small scene components one at a time, each on the empty scene that SceneTest sets up and
 * clears. Each test drives its component with Engine.Frame, SendMessage("OnMouseDown"),
 * Engine.Pause or activation. It then reads the result back from AppState.Instance, transforms,
 * which children are active, or console output captured by CaptureLog. The language tests share
 * two helpers: Sign builds the switcher's host and runs its startup, and Shown reads back which of
 * its children ended up visible.
 */
using HutongGames.PlayMaker;
using UnityEngine;
using Xunit;

public class ComponentTests : SceneTest
{
	[Fact]
	public void ContainsComparesEachItemWithEquals()
	{
		var names = new[] { "en", "ru" };
		// "ru" matches an item exactly and "cn" matches none, so the calls return true and false.
		Assert.True(RZExtensions.Contains(names, "ru"));
		Assert.False(RZExtensions.Contains(names, "cn"));
	}

	[Fact]
	public void ResetTouchCountsClearsTouchLockAndViewModeThenRemovesItself()
	{
		var first = new GameObject("First").AddComponent<MIBEBEXShareWX>();
		first.modeUIView = MageAppUIViewMode.InAppView;
		var second = new GameObject("Second").AddComponent<MIBEBEXShareWX>();
		second.modeUIView = MageAppUIViewMode.CrossPromotionView;
		CaptureLog(() => first.gameObject.SendMessage("OnMouseDown"));
		CaptureLog(() => second.gameObject.SendMessage("OnMouseDown"));
		// The second touch does not replace the open view, so the mode is still the first button's
		// InAppView.
		Assert.Equal(MageAppUIViewMode.InAppView, AppState.Instance.UIViewMode);
		// With lockWidgets on and the mode back to Normal, a touch must leave the mode unchanged.
		AppState.Instance.lockWidgets = true;
		AppState.Instance.UIViewMode = MageAppUIViewMode.Normal;
		CaptureLog(() => first.gameObject.SendMessage("OnMouseDown"));
		Assert.Equal(MageAppUIViewMode.Normal, AppState.Instance.UIViewMode);

		// The assertions below run with no frame in between, so adding the component alone clears
		// the lock.
		var reset = new GameObject("Scene").AddComponent<ResetTouchCounts>();

		Assert.False(AppState.Instance.lockWidgets);
		Assert.Equal(MageAppUIViewMode.Normal, AppState.Instance.UIViewMode);
		// Once the lock is cleared, the other button's touch opens its own CrossPromotionView.
		CaptureLog(() => second.gameObject.SendMessage("OnMouseDown"));
		Assert.Equal(MageAppUIViewMode.CrossPromotionView, AppState.Instance.UIViewMode);
		Engine.Frame(0.1f);
		// Unity's overloaded == reports a destroyed component as null, so this shows the component
		// removed itself during the frame.
		Assert.True(reset == null);
	}

	[Fact]
	public void ApplicationPauseAndResumeAreBroadcastToEveryFsm()
	{
		var fsms = new[] { new GameObject("A").AddComponent<PlayMakerFSM>().Fsm, new GameObject("B").AddComponent<PlayMakerFSM>().Fsm };
		foreach (var fsm in fsms)
		{
			var idle = fsm.AddState("Idle");
			idle.Transitions["GoesAway"] = "Away";
			idle.Transitions["ComesBack"] = "Back";
			fsm.AddState("Away").Transitions["ComesBack"] = "Back";
			fsm.AddState("Back");
		}
		// The open event starts empty, so resuming at first must not move any FSM.
		var sender = new GameObject("App").AddComponent<RZ_ApplicationStateSender>();
		sender.closeEventName = "GoesAway";
		sender.openEventName = "";
		// This first frame starts both FSMs in their first state, Idle, before any pause arrives.
		Engine.Frame(0.1f);

		Engine.Pause(false);
		Assert.All(fsms, fsm => Assert.Equal("Idle", fsm.ActiveStateName));
		// GoesAway reaches both FSMs, not only one near the sender.
		Engine.Pause(true);
		Assert.All(fsms, fsm => Assert.Equal("Away", fsm.ActiveStateName));
		// The name is set after the sender exists and still takes effect, so it is read when the
		// resume happens.
		sender.openEventName = "ComesBack";
		Engine.Pause(false);
		Assert.All(fsms, fsm => Assert.Equal("Back", fsm.ActiveStateName));
	}

	[Fact]
	public void AccelerometerTurnsIconsWhileUnderFiftyDegrees()
	{
		var icons = new GameObject("Icons");
		icons.AddComponent<RZ_AccelerometerIconsMover>();
		Input.acceleration = new Vector3(0.5f, 0, 0);

		// One 0.02 s frame with x acceleration 0.5 turns z from 0 to 0.5.
		Engine.Frame(0.02f);
		Assert.Equal(0.5f, icons.transform.eulerAngles.z, 4);

		icons.transform.eulerAngles = new Vector3(0, 0, 49.9f);
		// The first frame goes from 49.9 to 50.4, and the second is held because the angle is now
		// above 50.
		Engine.Frame(0.02f);
		Engine.Frame(0.02f);
		Assert.Equal(50.4f, icons.transform.eulerAngles.z, 4);

		Input.acceleration = new Vector3(-0.5f, 0, 0);
		// Negative acceleration still turns the icons above 50: 50.4 − 0.5 = 49.9.
		Engine.Frame(0.02f);
		Assert.Equal(49.9f, icons.transform.eulerAngles.z, 4);

		icons.transform.eulerAngles = Vector3.zero;
		Engine.Frame(0.02f);
		// From 0, two frames of −0.5 reach −1, which eulerAngles reports as 359, so the decreasing
		// side is not held.
		Engine.Frame(0.02f);
		Assert.Equal(359f, icons.transform.eulerAngles.z, 4);
	}

	[Fact]
	public void FpsFixerDestroysEveryColliderBelowIt()
	{
		var root = new GameObject("Root");
		// The root stays inactive until the log is captured, so the component's startup output
		// lands inside CaptureLog.
		root.SetActive(false);
		root.AddComponent<Collider>();
		var child = Child(root, "Child");
		child.AddComponent<Collider>();
		Child(child, "Leaf").AddComponent<Collider>();
		root.AddComponent<fpsFixer>();
		var outside = new GameObject("Outside").AddComponent<Collider>();

		var log = CaptureLog(() =>
		{
			root.SetActive(true);
			Engine.Frame(0.1f);
		});

		Assert.Empty(root.GetComponentsInChildren<Collider>());
		Assert.Contains("unused assets unloaded", log);
		// Unity's bool conversion is true while an object is alive, so the collider outside the
		// hierarchy survives.
		Assert.True(outside);
	}

	/// <summary>
	/// Builds a "Sign" with one child per language name. It is deactivated before the switcher is
	/// added, so the fields are set before the component starts on SetActive(true); one frame then
	/// lets it run.
	/// </summary>
	static GameObject Sign(bool fromPlayMaker, bool dontDestroy, params string[] languages)
	{
		var sign = new GameObject("Sign");
		foreach (var language in languages) Child(sign, language);
		sign.SetActive(false);
		var switcher = sign.AddComponent<RM_SwitchLangOnObject>();
		switcher.isTakeFromAppLangVariable = fromPlayMaker;
		switcher.dontDestroy = dontDestroy;
		sign.SetActive(true);
		Engine.Frame(0.1f);
		return sign;
	}

	/// <summary>
	/// Returns each child's activeSelf in child order.
	/// </summary>
	static bool[] Shown(GameObject sign)
	{
		var shown = new bool[sign.transform.childCount];
		for (int i = 0; i < shown.Length; i++) shown[i] = sign.transform.GetChild(i).gameObject.activeSelf;
		return shown;
	}

	[Fact]
	public void LanguageSwitchShowsOnlyTheChildOfTheAppLanguage()
	{
		AppState.Instance.CurrentLangStr = "ru";
		// "Ru" is chosen for "ru", so names match regardless of case. With dontDestroy false the
		// switcher then removes itself.
		var sign = Sign(false, false, "EN", "Ru", "cn");

		Assert.Equal(new[] { false, true, false }, Shown(sign));
		Assert.Null(sign.GetComponent<RM_SwitchLangOnObject>());
	}

	[Fact]
	public void LanguageSwitchReadsThePlayMakerGlobalAndRefreshesOnEnable()
	{
		// The language comes from this PlayMaker global when isTakeFromAppLangVariable is set, not
		// from AppState.
		var language = FsmVariables.GlobalVariables.Add("FunnyFoods/AppLangForTextOnly", new FsmString { Value = "cn" });
		var sign = Sign(true, true, "en", "ru", "cn");
		Assert.Equal(new[] { false, false, true }, Shown(sign));

		language.Value = "EN";
		// Turning the object off and on again makes the kept switcher reread the global, and "EN"
		// now selects "en".
		sign.SetActive(false);
		sign.SetActive(true);
		Assert.Equal(new[] { true, false, false }, Shown(sign));
		Assert.NotNull(sign.GetComponent<RM_SwitchLangOnObject>());
	}

	[Fact]
	public void LanguageSwitchWithoutAMatchingChildChangesNothing()
	{
		AppState.Instance.CurrentLangStr = "de";
		var sign = new GameObject("Sign");
		Child(sign, "en");
		Child(sign, "ru").SetActive(false);
		sign.AddComponent<RM_SwitchLangOnObject>();
		Engine.Frame(0.1f);

		// "de" matches no child, so "en" stays active and "ru" stays hidden, as they were set.
		Assert.Equal(new[] { true, false }, Shown(sign));
	}

	[Fact]
	public void ComponentsWithoutBehaviourLoadAndRun()
	{
		var go = new GameObject("Host");
		go.AddComponent<SetupAudioSession>();
		go.AddComponent<ScreenShot>();
		go.AddComponent<UAnal_PlayButton>();
		go.AddComponent<ShareButton>();
		Engine.Frame(0.1f);
		go.SendMessage("OnMouseDown");
		// Four behaviours remain after a frame and a touch, so none of them threw or removed
		// itself.
		Assert.Equal(4, go.GetComponentsInChildren<MonoBehaviour>().Length);
	}
}
