// Stand-in for PlayMaker: the FSM variables. An action's field bound to an FSM variable holds that
// variable's object, so writing its Value changes the FSM's variable.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace HutongGames.PlayMaker
{
	public abstract class NamedVariable
	{
		public string Name;
		public bool UseVariable;

		internal NamedVariable Copy() { return (NamedVariable)MemberwiseClone(); }
	}

	public abstract class NamedVariable<T> : NamedVariable
	{
		public T Value { get; set; }

		public override string ToString() { return Value == null ? "None" : Value.ToString(); }
	}

	public class FsmBool : NamedVariable<bool>
	{
		public static implicit operator FsmBool(bool value) { return new FsmBool { Value = value }; }
	}

	public class FsmInt : NamedVariable<int>
	{
		public static implicit operator FsmInt(int value) { return new FsmInt { Value = value }; }
	}

	public class FsmFloat : NamedVariable<float>
	{
		public static implicit operator FsmFloat(float value) { return new FsmFloat { Value = value }; }
	}

	public class FsmString : NamedVariable<string>
	{
		public FsmString() { Value = ""; }

		public static implicit operator FsmString(string value) { return new FsmString { Value = value }; }
	}

	public class FsmVector2 : NamedVariable<Vector2> { }
	public class FsmVector3 : NamedVariable<Vector3> { }
	public class FsmColor : NamedVariable<Color> { }
	public class FsmGameObject : NamedVariable<GameObject> { }
	public class FsmObject : NamedVariable<Object> { }
	public class FsmTexture : NamedVariable<Texture> { }

	public class FsmVariables
	{
		internal readonly List<NamedVariable> variables = new List<NamedVariable>();

		/// <summary>
		/// The game's global variables.
		/// </summary>
		public static FsmVariables GlobalVariables { get; } = new FsmVariables();

		/// <summary>
		/// The stand-in's own: declares a variable, as the editor does.
		/// </summary>
		public T Add<T>(string name, T variable) where T : NamedVariable
		{
			variable.Name = name;
			variable.UseVariable = true;
			variables.Add(variable);
			return variable;
		}

		public void Clear() { variables.Clear(); }

		public FsmGameObject GetFsmGameObject(string name) { return Get<FsmGameObject>(name); }

		public FsmString GetFsmString(string name) { return Get<FsmString>(name); }

		T Get<T>(string name) where T : NamedVariable
		{
			return variables.OfType<T>().FirstOrDefault(v => v.Name == name);
		}
	}

	public enum OwnerDefaultOption { UseOwner, SpecifyGameObject }

	public class FsmOwnerDefault
	{
		public OwnerDefaultOption OwnerOption;
		public FsmGameObject GameObject = new FsmGameObject();
	}

	public class FsmEvent
	{
		public FsmEvent(string name) { Name = name; }

		public string Name { get; }
	}
}
