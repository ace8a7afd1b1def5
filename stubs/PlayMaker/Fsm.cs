// Stand-in for PlayMaker: the state machine that enters, updates and switches the states that
// hold the actions.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace HutongGames.PlayMaker
{
	public abstract class FsmStateAction
	{
		internal bool entered;

		public Fsm Fsm { get; internal set; }
		public GameObject Owner { get; internal set; }
		public bool Finished { get; set; }

		public void Finish() { Finished = true; }

		/// <summary>
		/// This stub never calls Reset. In PlayMaker, the editor calls it to set defaults when an
		/// action is added.
		/// </summary>
		public virtual void Reset() { }
		public virtual void OnEnter() { }
		/// <summary>
		/// Only OnEnter, OnUpdate and OnExit are driven here. PlayMaker's OnFixedUpdate and
		/// OnLateUpdate have no counterpart in this stub.
		/// </summary>
		public virtual void OnUpdate() { }
		public virtual void OnExit() { }

		internal FsmStateAction Copy() { return (FsmStateAction)MemberwiseClone(); }
	}

	public class FsmState
	{
		public FsmState(string name) { Name = name; }

		public string Name { get; }
		public List<FsmStateAction> Actions { get; } = new List<FsmStateAction>();

		/// <summary>
		/// Event name to the name of the state it switches to.
		/// </summary>
		public Dictionary<string, string> Transitions { get; } = new Dictionary<string, string>();
	}

	public class Fsm
	{
		public const string FinishedEvent = "FINISHED";

		FsmState _pending;
		int _depth, _version;

		public GameObject Owner { get; internal set; }
		public List<FsmState> States { get; } = new List<FsmState>();
		public FsmVariables Variables { get; } = new FsmVariables();
		public FsmState ActiveState { get; private set; }
		public string ActiveStateName { get { return ActiveState == null ? null : ActiveState.Name; } }

		/// <summary>
		/// The stand-in's own: adds a state, as the editor does; the first one is the start state.
		/// </summary>
		public FsmState AddState(string name, params FsmStateAction[] actions)
		{
			var state = new FsmState(name);
			state.Actions.AddRange(actions);
			States.Add(state);
			return state;
		}

		public void Start()
		{
			if (States.Count > 0) Enter(States[0]);
		}

		public void Update()
		{
			var state = ActiveState;
			if (state == null) return;
			int version = _version;
			foreach (var action in state.Actions)
			{
				if (action.Finished) continue;
				Call(action.OnUpdate);
				if (version != _version) return;
			}
			CheckFinished(state);
		}

		public GameObject GetOwnerDefaultTarget(FsmOwnerDefault ownerDefault)
		{
			return ownerDefault == null || ownerDefault.OwnerOption == OwnerDefaultOption.UseOwner ? Owner : ownerDefault.GameObject.Value;
		}

		public void Event(FsmEvent fsmEvent)
		{
			if (fsmEvent != null) Event(fsmEvent.Name);
		}

		/// <summary>
		/// Switches to the state that the active state's transition names. Sent during an action's
		/// call, the first event wins and the switch happens when that call returns.
		/// </summary>
		public void Event(string eventName)
		{
			// Only the active state's own transitions are checked. PlayMaker's global transitions,
			// which fire from any state, do not exist in this stub.
			if (ActiveState == null || !ActiveState.Transitions.TryGetValue(eventName, out var target)) return;
			var state = States.First(s => s.Name == target);
			if (_depth == 0) SwitchTo(state);
			else if (_pending == null) _pending = state;
		}

		void Call(Action call)
		{
			_depth++;
			try
			{
				call();
			}
			finally
			{
				_depth--;
			}
			if (_depth > 0 || _pending == null) return;
			var state = _pending;
			_pending = null;
			SwitchTo(state);
		}

		void SwitchTo(FsmState state)
		{
			foreach (var action in ActiveState.Actions)
				if (action.entered) action.OnExit();
			Enter(state);
		}

		void Enter(FsmState state)
		{
			ActiveState = state;
			int version = ++_version;
			foreach (var action in state.Actions)
			{
				action.Fsm = this;
				action.Owner = Owner;
				action.Finished = action.entered = false;
			}
			foreach (var action in state.Actions)
			{
				action.entered = true;
				Call(action.OnEnter);
				if (version != _version) return;
			}
			CheckFinished(state);
		}

		void CheckFinished(FsmState state)
		{
			if (state.Actions.All(a => a.Finished)) Event(FinishedEvent);
		}

		/// <summary>
		/// A copy with its own states, actions and variables; an action's field bound to a
		/// variable is bound to the copy's variable.
		/// </summary>
		internal Fsm Copy()
		{
			var map = new Dictionary<NamedVariable, NamedVariable>(ReferenceEqualityComparer.Instance);
			var copy = new Fsm();
			foreach (var variable in Variables.variables) copy.Variables.variables.Add(CopyVariable(variable, map));
			foreach (var state in States)
			{
				var stateCopy = copy.AddState(state.Name, state.Actions.Select(a => CopyAction(a, map)).ToArray());
				foreach (var transition in state.Transitions) stateCopy.Transitions.Add(transition.Key, transition.Value);
			}
			return copy;
		}

		static FsmStateAction CopyAction(FsmStateAction action, Dictionary<NamedVariable, NamedVariable> map)
		{
			var copy = action.Copy();
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			for (var type = action.GetType(); type != typeof(FsmStateAction); type = type.BaseType)
			{
				foreach (var field in type.GetFields(flags))
				{
					var value = field.GetValue(copy);
					if (value is NamedVariable variable) field.SetValue(copy, CopyVariable(variable, map));
					else if (value is NamedVariable[] variables)
					{
						var array = Array.CreateInstance(field.FieldType.GetElementType(), variables.Length);
						for (int i = 0; i < variables.Length; i++) array.SetValue(CopyVariable(variables[i], map), i);
						field.SetValue(copy, array);
					}
					else if (value is FsmOwnerDefault owner)
						field.SetValue(copy, new FsmOwnerDefault { OwnerOption = owner.OwnerOption, GameObject = (FsmGameObject)CopyVariable(owner.GameObject, map) });
				}
			}
			return copy;
		}

		static NamedVariable CopyVariable(NamedVariable variable, Dictionary<NamedVariable, NamedVariable> map)
		{
			if (variable == null) return null;
			if (!map.TryGetValue(variable, out var copy)) map[variable] = copy = variable.Copy();
			return copy;
		}
	}
}
