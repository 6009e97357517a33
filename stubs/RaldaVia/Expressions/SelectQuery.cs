// Stands in for the framework's SQL-like query builders (RaldaVia.Expressions): SelectQuery (values of an
// entity's objects, FROM/SELECT/WHERE/GROUP BY), WhereCollection (conditions joined by AND or OR) and
// ConditionExpression (two operands compared, or not). They are GEst.Expression's QueryValue, Criteria and
// Criterion under these names, answered from the shared store; a SelectQuery as an operand is its first value.
using System.Linq;
using GEst.Expression;

namespace RaldaVia.Expressions
{
	public enum GroupWhereType
	{
		AND = ConditionType.And,
		OR = ConditionType.Or
	}

	[System.Serializable]
	public partial class WhereCollection : Criteria
	{
		public WhereCollection() : base(ConditionType.And) { }

		public WhereCollection(GroupWhereType type) : base((ConditionType)type) { }
	}

	[System.Serializable]
	public partial class ConditionExpression : Criterion
	{
		public ConditionExpression(ILexem left, ILexem right) : base(left, right) { }

		public ConditionExpression(ILexem left, ILexem right, bool not) : base(left, right, not) { }
	}

	[System.Serializable]
	public partial class SelectQuery : Lexem
	{
		readonly QueryValue query = new QueryValue();

		public int Top { get { return query.Top; } set { query.Top = value; } }

		public ILexem Select { get { return query.Value; } set { query.Value = value; } }

		public ILexem Where { get { return query.Condition; } set { query.Condition = value; } }

		public void From(string entity)
		{
			query.EntityName = entity;
		}

		public void GroupBy(ILexem lexem)
		{
			(query.GroupBy = query.GroupBy ?? new LexemList()).Add(lexem);
		}

		/// <summary>The rows: the selected values of each object (of each group).</summary>
		public QueryValueResult Execute()
		{
			return query.Run();
		}

		public override object Evaluate(object mainObj)
		{
			return Execute().Select(row => row[0]).FirstOrDefault();
		}
	}
}
