// Stand-in for FullInspector's inspector attributes: they mark members for the editor's inspector,
// which is not here, and only hold their arguments.
using System;

namespace FullInspector
{
	public enum CommentType { None, Info, Warning }

	[AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
	public class InspectorCategoryAttribute : Attribute
	{
		public string Category;
		public InspectorCategoryAttribute(string category) { Category = category; }
	}

	public class InspectorNameAttribute : Attribute
	{
		public string DisplayName;
		public InspectorNameAttribute(string displayName) { DisplayName = displayName; }
	}

	public class InspectorHeaderAttribute : Attribute
	{
		public string Header;
		public InspectorHeaderAttribute(string header) { Header = header; }
	}

	public class InspectorTooltipAttribute : Attribute
	{
		public string Tooltip;
		public InspectorTooltipAttribute(string tooltip) { Tooltip = tooltip; }
	}

	public class InspectorCommentAttribute : Attribute
	{
		public CommentType Type;
		public string Comment;
		public InspectorCommentAttribute(string comment) : this(CommentType.Info, comment) { }
		public InspectorCommentAttribute(CommentType type, string comment) { Type = type; Comment = comment; }
	}

	public class InspectorShowIfAttribute : Attribute
	{
		public string ConditionalMemberName;
		public InspectorShowIfAttribute(string conditionalMemberName) { ConditionalMemberName = conditionalMemberName; }
	}

	public class InspectorMarginAttribute : Attribute
	{
		public int Margin;
		public InspectorMarginAttribute(int margin) { Margin = margin; }
	}

	public class InspectorKeyWidthAttribute : Attribute
	{
		public float WidthPercentage;
		public InspectorKeyWidthAttribute(float widthPercentage) { WidthPercentage = widthPercentage; }
	}

	public class InspectorOrderAttribute : Attribute
	{
		public double Order;
		public InspectorOrderAttribute(double order) { Order = order; }
	}

	public class InspectorRangeAttribute : Attribute
	{
		public float Min, Max;
		public InspectorRangeAttribute(float min, float max) { Min = min; Max = max; }
	}

	public class ShowInInspectorAttribute : Attribute { }
	public class InspectorHidePrimaryAttribute : Attribute { }
	public class InspectorDividerAttribute : Attribute { }
	public class InspectorIndentAttribute : Attribute { }
	public class NotSerializedAttribute : Attribute { }
}
