// Stand-in for the framework's queries (GEst.Expression), members the IES entities (013) call: an
// operand naming an object by entity and key, an EXISTS criterion, and QueryValue's row limit,
// isolation level and result table. Answered, like Query, from the objects the shared store holds.
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using GEst.Common;

namespace GEst.Expression
{
	/// <summary>An object as an operand: compared by its key.</summary>
	[Serializable]
	public partial class BaseObjectOperand : ConstOperand
	{
		public BaseObjectOperand(string entity, object primaryKey) : base(primaryKey)
		{
			Entity = entity;
		}

		public BaseObjectOperand(string entity) : this(entity, null)
		{
		}

		public BaseObjectOperand(BaseObject bo) : this(bo?.DataName, bo?.PrimaryKey)
		{
		}

		public string Entity { get; private set; }
	}

	/// <summary>True for an object of EntityName (or a derived entity) that satisfies Condition.</summary>
	[Serializable]
	public partial class CriterionExists : Lexem, ICondition
	{
		public string EntityName { get; set; }

		public ILexem Condition { get; set; }

		public bool Matches(BaseObject bo)
		{
			return ((EntityName == null || BaseObject.IsInheritedFrom(EntityName, bo.DataName))
				&& Operand.Matches(Condition, bo)) != Not;
		}
	}

	public partial class QueryValue
	{
		/// <summary>Rows wanted at most (0: all).</summary>
		public int Top { get; set; }

		/// <summary>Isolation of the read; the shared store has no transactions to isolate from.</summary>
		public IsolationLevel IsolationLevel { get; set; }
	}

	/// <summary>The table a QueryValue returns: rows of the requested values.</summary>
	public partial class QueryValueResult : List<object[]>
	{
		public QueryValueResult(IEnumerable<object[]> rows) : base(rows)
		{
		}

		public object this[int row, int column]
		{
			get { return this[row][column]; }
		}
	}

	public partial class LexemList
	{
		public static implicit operator LexemList(StepString step)
		{
			return new LexemList(new ILexem[] { step });
		}
	}
}

namespace GEst.Expression
{
	public partial class PathsCollection
	{
		public void AddRange(params Path[] paths)
		{
			foreach (Path path in paths)
				Add(path);
		}

		public void AddRange(params Step[] steps)
		{
			foreach (Step step in steps)
				Add(new Path(step));
		}
	}
}
