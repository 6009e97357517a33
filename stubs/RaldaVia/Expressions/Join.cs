// Stands in for the framework's joined filters (RaldaVia.Expressions): Join (conditions joined by AND, or
// by OR) and SubQuery (one field of an entity's first object satisfying Where, as an operand), GEst.Expression's
// Criteria and QueryValue under these names, answered from the shared store.
using System.Linq;
using GEst.Expression;

namespace RaldaVia.Expressions
{
	public enum JoinType
	{
		And = ConditionType.And,
		Or = ConditionType.Or
	}

	[System.Serializable]
	public partial class Join : Criteria
	{
		public Join() : base(ConditionType.And) { }

		public Join(JoinType type) : base((ConditionType)type) { }
	}

	[System.Serializable]
	public partial class SubQuery : Lexem
	{
		readonly QueryValue query = new QueryValue();

		public int Top { get { return query.Top; } set { query.Top = value; } }

		public ILexem Field { get { return query.Value; } set { query.Value = value; } }

		public ILexem Where { get { return query.Condition; } set { query.Condition = value; } }

		public void SetTable(string entity)
		{
			query.EntityName = entity;
		}

		public override object Evaluate(object mainObj)
		{
			return query.Run().Select(row => row[0]).FirstOrDefault();
		}
	}
}
