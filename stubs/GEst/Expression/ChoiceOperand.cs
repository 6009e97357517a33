// Stands in for the framework's choice constant (GEst.Expression.ChoiceOperand): a value of an entity's
// choice attribute (e.g. IES.PLAN_CUT_ITEM.CutReason = 3), compared as the number it is stored as.
using System;

namespace GEst.Expression
{
	[Serializable]
	public partial class ChoiceOperand : ConstOperand
	{
		public ChoiceOperand(int value, string entity, string attribute) : base(value)
		{
			Entity = entity;
			Attribute = attribute;
		}

		public string Entity { get; }

		public string Attribute { get; }
	}
}
