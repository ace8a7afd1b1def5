// Stand-in for PlayMaker: the editor's attributes and enums on actions. They only hold their
// arguments.
using System;

namespace HutongGames.PlayMaker
{
	/// <summary>
	/// Only Input here; PlayMaker's ActionCategory has many more values.
	/// </summary>
	public enum ActionCategory { Input }

	public enum UIHint { Variable, Animation }

	public enum MouseButton { LeftMouse, RightMouse, MiddleMouse }

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ActionCategoryAttribute : Attribute
	{
		public string Category;
		public ActionCategoryAttribute(string category) { Category = category; }
		public ActionCategoryAttribute(ActionCategory category) : this(category.ToString()) { }
	}

	public sealed class TooltipAttribute : Attribute
	{
		public string Text;
		public TooltipAttribute(string text) { Text = text; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class RequiredFieldAttribute : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class UIHintAttribute : Attribute
	{
		public UIHint Hint;
		public UIHintAttribute(UIHint hint) { Hint = hint; }
	}
}
