// Stand-in for PlayMaker: the component that runs an FSM on its GameObject, and FSM templates.
using System.Linq;
using UnityEngine;

namespace HutongGames.PlayMaker
{
	public class FsmTemplate : ScriptableObject
	{
		public Fsm fsm = new Fsm();
	}
}

public class PlayMakerFSM : MonoBehaviour
{
	HutongGames.PlayMaker.Fsm _fsm = new HutongGames.PlayMaker.Fsm();

	public HutongGames.PlayMaker.Fsm Fsm { get { return _fsm; } }

	public HutongGames.PlayMaker.FsmVariables FsmVariables { get { return _fsm.Variables; } }

	public HutongGames.PlayMaker.FsmTemplate FsmTemplate { get; private set; }

	/// <summary>
	/// This FSM gets its own copy of the template's states and variables.
	/// </summary>
	public void SetFsmTemplate(HutongGames.PlayMaker.FsmTemplate template)
	{
		FsmTemplate = template;
		_fsm = template.fsm.Copy();
	}

	void Start()
	{
		_fsm.Owner = gameObject;
		_fsm.Start();
	}

	void Update()
	{
		_fsm.Update();
	}

	public static void BroadcastEvent(string eventName)
	{
		var fsms = Engine.objects.Where(go => go.activeInHierarchy)
			.SelectMany(go => go.components.OfType<PlayMakerFSM>()).Where(f => f.enabled).ToList();
		foreach (var fsm in fsms) fsm._fsm.Event(eventName);
	}

	internal override Component CloneTo(GameObject owner)
	{
		var copy = (PlayMakerFSM)base.CloneTo(owner);
		copy._fsm = _fsm.Copy();
		return copy;
	}
}
