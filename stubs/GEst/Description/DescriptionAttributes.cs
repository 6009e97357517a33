// Stand-ins for the framework's declarative metadata attributes (GEst.Description) that entity classes
// carry on their attribute-name fields: caption, key, choice values, where a field's values come from,
// when a field is shown, which report entities use the class. They keep what they are given.
using System;

namespace GEst.Description
{
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public partial class ReportUsesAttribute : Attribute
	{
		public string needField;
		public string caption;
		public string usings;
	}

	[AttributeUsage(AttributeTargets.Field)]
	public partial class IdentifierAttribute : Attribute
	{
		public IdentifierAttribute(string name) { Name = name; }
		public string Name { get; private set; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public partial class FieldDescriptionAttribute : Attribute
	{
		public FieldDescriptionAttribute(string caption, string description) { Caption = caption; Description = description; }
		public string Caption { get; private set; }
		public string Description { get; private set; }
	}

	/// <summary>Values of a choice attribute with their captions: value, caption, value, caption, ...</summary>
	[AttributeUsage(AttributeTargets.Field)]
	public partial class ChoiceFieldAttribute : Attribute
	{
		public ChoiceFieldAttribute(params object[] valuesAndCaptions) { ValuesAndCaptions = valuesAndCaptions; }
		public object[] ValuesAndCaptions { get; private set; }
	}

	/// <summary>The entity the field's values are taken from.</summary>
	[AttributeUsage(AttributeTargets.Field)]
	public partial class FieldSourceAttribute : Attribute
	{
		public FieldSourceAttribute(string source) { Source = source; }
		public string Source { get; private set; }
	}

	/// <summary>A field property (e.g. "Visible") set when the expression or value matches.</summary>
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public partial class DeterminationAttribute : Attribute
	{
		public DeterminationAttribute(string property, object condition, string targetProperty, object targetValue)
		{
			Property = property; Condition = condition; TargetProperty = targetProperty; TargetValue = targetValue;
		}
		public string Property { get; private set; }
		public object Condition { get; private set; }
		public string TargetProperty { get; private set; }
		public object TargetValue { get; private set; }
	}

	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public partial class FieldDeterminationAttribute : Attribute
	{
		public FieldDeterminationAttribute(string expression, bool value) { Expression = expression; Value = value; }
		public string Expression { get; private set; }
		public bool Value { get; private set; }
	}
}
