using System;
using UnityEngine;

namespace Mage.Effects
{
	public enum MageAppFadingMode
	{
		OutContinued,
		In
	}

	[Serializable]
	public class FadingParams
	{
	}

	/// <summary>
	/// The screen fader: its alpha goes to black (1) or back to clear (0) frame by frame; drawing
	/// it is the renderer's part.
	/// </summary>
	public class MgScreenFaderController : GlobalSingletonBehaviourStd<MgScreenFaderController>
	{
		public float alpha;

		private float _from;
		private float _to;
		private float _time;
		private float _elapsed;

		public static void Run(MageAppFadingMode mode, float time)
		{
			var fader = Instance;
			fader._from = fader.alpha;
			fader._to = mode == MageAppFadingMode.OutContinued ? 1f : 0f;
			fader._time = time;
			fader._elapsed = 0f;
		}

		private void Update()
		{
			_elapsed += Time.deltaTime;
			alpha = _time > 0f ? Mathf.Lerp(_from, _to, _elapsed / _time) : _to;
		}
	}
}
