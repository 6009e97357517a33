// Stands in for the framework's filter operands (RaldaVia.Expressions): FieldPath (a path of fields), Equal (a
// comparison, negated by its flag), Constant, RecordReference (a reference to an entity's object; none: null),
// ParameterValue of a Parameter (a session variable, as VariableExpression), GEst.Expression's names beside these.
using System;
using GEst.Expression;

namespace RaldaVia.Expressions
{
	[Serializable]
	public partial class FieldPath : Path
	{
		public FieldPath(params ILexem[] steps) : base(steps) { }
	}

	[Serializable]
	public partial class Equal : Criterion
	{
		public Equal(ILexem left, ILexem right) : base(left, right) { }

		public Equal(ILexem left, ILexem right, bool not) : base(left, right, not) { }
	}

	[Serializable]
	public partial class Constant : ConstOperand
	{
		public Constant(object value) : base(value) { }
	}

	[Serializable]
	public partial class RecordReference : ConstOperand
	{
		public RecordReference(string entity, object key, string alias) : base(key == null ? null : GEst.Common.BaseObject.GetInstance(entity, key)) { }
	}

	public partial class Parameter
	{
		public Parameter(string name)
		{
			Name = name;
		}

		public string Name { get; private set; }
	}

	[Serializable]
	public partial class ParameterValue : VariableExpression
	{
		public ParameterValue(Parameter parameter) : base(parameter.Name) { }
	}
}
