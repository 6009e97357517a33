// Stands in for the framework's equality condition and dictionary value key (RaldaVia.Expressions): EqualExpression
// is GEst.Expression's Criterion (two operands equal); MetaObjectKey a choice value by its key, with the entity
// and attribute whose choice list holds it, compared as its key.
using GEst.Expression;

namespace RaldaVia.Expressions
{
	[System.Serializable]
	public partial class EqualExpression : Criterion
	{
		public EqualExpression(ILexem left, ILexem right) : base(left, right) { }
	}

	[System.Serializable]
	public partial class MetaObjectKey : ConstOperand
	{
		public MetaObjectKey(int key, string entity, string attribute) : base(key)
		{
			Entity = entity;
			Attribute = attribute;
		}

		public string Entity { get; private set; }

		public string Attribute { get; private set; }
	}
}
