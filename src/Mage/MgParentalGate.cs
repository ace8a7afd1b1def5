using System;

/// <summary>
/// The parental gate: a question for a grown-up. Only the right answer confirms.
/// </summary>
public class MgParentalGate
{
	private Action<bool> _onConfirmed;
	private Action<bool> _onCancelled;

	public int First { get; private set; }
	public int Second { get; private set; }

	/// <summary>
	/// Opens the gate with a new question: what is First times Second.
	/// </summary>
	public void CreateUIView(Action<bool> onConfirmed, Action<bool> onCancelled)
	{
		_onConfirmed = onConfirmed;
		_onCancelled = onCancelled;
		First = UnityEngine.Random.Range(3, 10);
		Second = UnityEngine.Random.Range(3, 10);
	}

	/// <summary>
	/// Closes the gate with the given answer, calling exactly one of its callbacks.
	/// </summary>
	public void Answer(int answer)
	{
		var confirmed = _onConfirmed;
		var cancelled = _onCancelled;
		_onConfirmed = _onCancelled = null;
		if (confirmed == null)
		{
			return;
		}
		if (answer == First * Second)
		{
			confirmed(true);
		}
		else
		{
			cancelled(false);
		}
	}
}
