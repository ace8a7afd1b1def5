using System;
using UnityEngine;

/// <summary>
/// A touchable widget: a touch on its collider runs DoTouch unless widgets are locked, another
/// widget's touch is in process, or DoBreakTouch says no.
/// </summary>
public class ButtonWidget : MonoBehaviour
{
	[Serializable]
	public class WidgetSettings
	{
		public bool isTouchEffect = true;
		public bool canExecute = true;
		public bool parentalGate;
	}

	public WidgetSettings widgetSettings;

	private static ButtonWidget _touchInProcess;

	public static void ResetTouchInProcess()
	{
		_touchInProcess = null;
	}

	private void Awake()
	{
		DoAwake();
	}

	private void OnMouseDown()
	{
		if (AppState.Instance.lockWidgets || (_touchInProcess && _touchInProcess != this) || DoBreakTouch())
		{
			return;
		}
		_touchInProcess = this;
		DoTouch();
	}

	private void OnMouseUp()
	{
		if (_touchInProcess == this)
		{
			_touchInProcess = null;
		}
	}

	protected virtual void DoAwake()
	{
	}

	protected virtual bool DoBreakTouch()
	{
		return false;
	}

	protected virtual void DoTouch()
	{
	}
}
