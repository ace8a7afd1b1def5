/*
 * Tests MIBEBEXShareWX touches on the empty scene that SceneTest sets up. SceneTest also clears
 * Messenger listeners and the parental-gate touch state between tests. Button builds a container
 * and an inactive button, sets its fields, activates it and records Messenger view events into
 * heard. Touch sends OnMouseDown and returns the console output, where the share call shows up.
 * Tests then check the view mode, the recorded events, the fader and any view instantiated under
 * the container.
 */
using System;
using System.Collections.Generic;
using Mage.Effects;
using UnityEngine;
using Xunit;

public class ShareButtonTests : SceneTest
{
	/// <summary>
	/// Records Messenger view events in the order they were raised.
	/// </summary>
	readonly List<string> heard = new List<string>();
	GameObject container;

	MIBEBEXShareWX Button(bool fading, bool gate)
	{
		container = new GameObject("UIContainer");
		var go = new GameObject("Share");
		// The button starts inactive so that its mode, fading and gate are set before it starts.
		go.SetActive(false);
		var button = go.AddComponent<MIBEBEXShareWX>();
		button.modeUIView = MageAppUIViewMode.InAppView;
		button.fading = fading;
		button.widgetSettings.parentalGate = gate;
		go.SetActive(true);
		Messenger.AddListener<MageAppUIViewMode>(AppState.EventTypes.beforeCreateUIView, mode => heard.Add("before " + mode));
		Messenger.AddListener<MageAppUIViewMode>(AppState.EventTypes.cancelCreateUIView, mode => heard.Add("cancel " + mode));
		// The handler is written directly into eventTable as a two-argument Action, which replaces
		// any delegate already stored under showUIView.
		Messenger.eventTable[AppState.EventTypes.showUIView] = new Action<MageAppUIViewMode, bool>((mode, created) => heard.Add("show " + mode + " " + created));
		return button;
	}

	static string Touch(MIBEBEXShareWX button)
	{
		return CaptureLog(() => button.gameObject.SendMessage("OnMouseDown"));
	}

	[Fact]
	public void TouchWithoutFadingCallsTheAndroidShare()
	{
		// Without fading, the share call is logged at once, with only the before event raised and
		// no view created.
		var log = Touch(Button(false, false));

		Assert.Equal(MageAppUIViewMode.InAppView, AppState.Instance.UIViewMode);
		Assert.Equal(new[] { "before InAppView" }, heard);
		Assert.Contains("currentActivity.shareWX()", log);
		Assert.Equal(0, container.transform.childCount);
	}

	[Fact]
	public void TouchWithFadingShowsTheViewAndBlocksTouchesUntilTheFadeEnds()
	{
		var prefab = new GameObject("About");
		Resources.Add("UI/AboutMelrovik", prefab);
		var button = Button(true, false);
		Assert.Equal("", Touch(button));
		// Two 0.25 s frames bring the fader alpha to 1, and the view is not created yet.
		Engine.Frame(0.25f);
		Engine.Frame(0.25f);
		Assert.Equal(1f, MgScreenFaderController.Instance.alpha);
		Assert.Equal(0, container.transform.childCount);

		Engine.Frame(0.25f);
		var view = container.transform.GetChild(0);
		Assert.Equal("About(Clone)", view.name);
		// On the third frame the prefab's clone appears under the container at this local
		// position, and showUIView reports created true.
		Near(new Vector3(-41, 70, -7), view.localPosition);
		Assert.Equal(new[] { "before InAppView", "show InAppView True" }, heard);

		Touch(button);
		// After the second touch, frames 4 to 8 fade alpha back to 0, but the button only accepts
		// touches again one frame later.
		for (int frame = 4; frame <= 8; frame++) Engine.Frame(0.25f);
		Assert.Equal(0f, MgScreenFaderController.Instance.alpha);
		Assert.False(button.widgetSettings.canExecute);
		Engine.Frame(0.25f);
		Assert.True(button.widgetSettings.canExecute);
		// The second touch raised no new before event.
		Assert.Equal(2, heard.Count);
	}

	[Fact]
	public void LiteAppPrefersTheLiteView()
	{
		Resources.Add("UI/AboutMelrovik", new GameObject("About"));
		Resources.Add("UI/AboutMelrovikLite", new GameObject("AboutLite"));
		AppSettings.Instance.appInfo.ActiveAppType = MageAppType.Lite;
		try
		{
			Touch(Button(true, false));
			for (int frame = 0; frame < 3; frame++) Engine.Frame(0.25f);
		}
		finally
		{
			// The app type is restored in finally, so later tests see Full even if the touch
			// throws.
			AppSettings.Instance.appInfo.ActiveAppType = MageAppType.Full;
		}
		Assert.Equal("AboutLite(Clone)", container.transform.GetChild(0).name);
	}

	[Fact]
	public void ParentalGateDecidesTheShare()
	{
		var button = Button(false, true);
		var gate = AppState.Instance.parentalGateSvc;
		Assert.Equal("", Touch(button));
		Assert.Equal(MageAppUIViewMode.InAppView, AppState.Instance.UIViewMode);
		// A wrong answer (product + 1) cancels: nothing is shared, the mode returns to Normal and
		// the cancel event is raised.
		Assert.Equal("", CaptureLog(() => gate.Answer(gate.First * gate.Second + 1)));
		Assert.Equal(MageAppUIViewMode.Normal, AppState.Instance.UIViewMode);
		Assert.Equal(new[] { "before InAppView", "cancel InAppView" }, heard);

		Touch(button);
		// The right answer triggers the share. Answering again logs nothing, so one gate prompt
		// gives at most one share.
		Assert.Contains("shareWX", CaptureLog(() => gate.Answer(gate.First * gate.Second)));
		Assert.Equal(MageAppUIViewMode.InAppView, AppState.Instance.UIViewMode);
		Assert.Equal("", CaptureLog(() => gate.Answer(gate.First * gate.Second)));
	}

	[Fact]
	public void CloseUIViewClearsOnlyItsOwnMode()
	{
		Touch(Button(false, false));
		AppState.Instance.UIViewMode |= MageAppUIViewMode.CrossPromotionView;

		// The closeUIView broadcast with both flags combined clears neither. A broadcast with
		// InAppView alone clears only that flag and leaves CrossPromotionView.
		Messenger.Broadcast(AppState.EventTypes.closeUIView, MageAppUIViewMode.InAppView | MageAppUIViewMode.CrossPromotionView);
		Assert.Equal(MageAppUIViewMode.InAppView | MageAppUIViewMode.CrossPromotionView, AppState.Instance.UIViewMode);
		Messenger.Broadcast(AppState.EventTypes.closeUIView, MageAppUIViewMode.InAppView);
		Assert.Equal(MageAppUIViewMode.CrossPromotionView, AppState.Instance.UIViewMode);
	}
}
