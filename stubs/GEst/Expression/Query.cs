// Stand-in for the framework's queries (GEst.Expression): Query, Criterion, Criteria, ConstOperand and
// LexemList. The framework translated them to SQL; this plain stand-in answers them from the objects held
// in the shared store (Apartment.Root) and does not rebuild the query language or a database engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using GEst.Common;
using GEst.Common.Collections;
using GEst.Description;

namespace GEst.Expression
{
	/// <summary>A lexem that can say whether an object satisfies it.</summary>
	public partial interface ICondition : ILexem
	{
		bool Matches(BaseObject bo);
	}

	public enum ConditionType
	{
		And,
		Or
	}

	/// <summary>Comparison of a criterion; the framework's several spellings of one operator share its value.</summary>
	public enum CriterionOperator
	{
		Equal = 0, Equals = 0, Eq = 0, EQ = 0,
		NotEqual = 1, notEqual = 1,
		Less = 2, LessThan = 2, LT = 2,
		LessEqual = 3, LessThanOrEqual = 3,
		More = 4, GreaterThan = 4, greater = 4,
		GreaterEqual = 5, GreaterOrEquals = 5, GE = 5, GET = 5,
		Like = 6, LIKE = 6, EquallyAdvanced = 6,
		In = 7, IN = 7, @in = 7, Oneof = 7, EntryInCollection = 7, Include = 7,
		IsObjectType = 8,
		/// <summary>The left values and the right ones have one in common.</summary>
		Overlap = 9
	}

	/// <summary>A constant value (an array or list of values for In).</summary>
	[Serializable]
	public partial class ConstOperand : Lexem
	{
		public ConstOperand(object value)
		{
			Value = value;
		}

		public object Value { get; set; }
	}

	[Serializable]
	public partial class LexemList : Lexem, IEnumerable<ILexem>
	{
		private readonly List<ILexem> items = new List<ILexem>();

		public LexemList() { }

		public LexemList(IEnumerable<ILexem> items)
		{
			this.items.AddRange(items);
		}

		public void Add(ILexem item) { items.Add(item); }
		public int Count { get { return items.Count; } }
		public IEnumerator<ILexem> GetEnumerator() { return items.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
	}

	/// <summary>left operator right, e.g. Name = 'x', Key In (1, 2); not negates it.</summary>
	[Serializable]
	public partial class Criterion : Lexem, ICondition
	{
		public Criterion(ILexem leftOperand, ILexem rightOperand) : this(leftOperand, rightOperand, CriterionOperator.Equal) { }

		public Criterion(ILexem left, ILexem right, bool notEqual) : this(left, right, CriterionOperator.Equal)
		{
			Not = notEqual;
		}

		public Criterion(ILexem left, ILexem right, CriterionOperator op)
		{
			Left = left;
			Right = right;
			Operator = op;
		}

		public ILexem Left { get; set; }
		public ILexem Right { get; set; }
		public CriterionOperator Operator { get; set; }
		public bool Not { get; set; }

		public bool Matches(BaseObject bo)
		{
			List<object> left = Operand.Values(bo, Left).ToList();
			List<object> right = Operand.Values(bo, Right).ToList();
			bool result;
			switch (Operator)
			{
				case CriterionOperator.In:
				case CriterionOperator.Overlap:
					result = left.Any(l => right.Any(r => Operand.Compare(l, r) == 0));
					break;
				case CriterionOperator.IsObjectType:
					// the left side is an object or its entity's name (the step BaseObject.SSObjectTypeID)
					result = left.Select(l => (l as BaseObject)?.DataName ?? l as string)
						.Any(name => right.Any(r => name == Convert.ToString(r) || BaseObject.IsInheritedFrom(Convert.ToString(r), name)));
					break;
				case CriterionOperator.Like:
					result = left.Any(l => right.Any(r => Operand.Like(Convert.ToString(l), Convert.ToString(r))));
					break;
				default:
					if (left.Count == 0)
						left.Add(null);
					if (right.Count == 0)
						right.Add(null);
					result = left.Any(l => right.Any(r => Test(Operand.Compare(l, r))));
					break;
			}
			return result != Not;
		}

		private bool Test(int c)
		{
			switch (Operator)
			{
				case CriterionOperator.NotEqual: return c != 0;
				case CriterionOperator.Less: return c < 0;
				case CriterionOperator.LessEqual: return c <= 0;
				case CriterionOperator.More: return c > 0;
				case CriterionOperator.GreaterEqual: return c >= 0;
				default: return c == 0;
			}
		}
	}

	/// <summary>Criteria joined by And (default) or Or.</summary>
	[Serializable]
	public partial class Criteria : Lexem, ICondition, IEnumerable<ILexem>
	{
		private readonly List<ILexem> items = new List<ILexem>();

		public Criteria() : this(ConditionType.And) { }

		public Criteria(ConditionType type)
		{
			Type = type;
		}

		public ConditionType Type { get; set; }
		public int Count { get { return items.Count; } }

		public void Add(ILexem condition) { items.Add(condition); }

		public bool Matches(BaseObject bo)
		{
			IEnumerable<bool> results = items.Select(c => Operand.Matches(c, bo));
			return Type == ConditionType.Or ? items.Count == 0 || results.Any(r => r) : results.All(r => r);
		}

		public IEnumerator<ILexem> GetEnumerator() { return items.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
	}

	/// <summary>Values of operands on an object: paths are followed (through child lists to every child).</summary>
	internal static class Operand
	{
		internal static bool Matches(ILexem condition, BaseObject bo)
		{
			if (condition == null)
				return true;
			if (condition is ICondition c)
				return c.Matches(bo);
			throw new NotSupportedException("Условие не поддерживается: " + condition.GetType().Name);
		}

		internal static IEnumerable<object> Values(BaseObject bo, ILexem lexem)
		{
			switch (lexem)
			{
				case null:
					return new object[] { null };
				case ConstOperand c:
					return c.Value is IEnumerable e && !(c.Value is string) && !(c.Value is byte[]) ? e.Cast<object>() : new[] { c.Value };
				case LexemList list:
					return list.SelectMany(l => Values(bo, l));
				case Path path:
					return Follow(new object[] { bo }, path);
				case Step step:
					return Follow(new object[] { bo }, new Path(step));
				case IsNull function:
					return new[] { function.Evaluate(bo) };
				case ParamHolderParam parameter:
					return new[] { parameter.Evaluate(bo) };
				case Plus plus:
					return new[] { plus.Evaluate(bo) };
				case MathOperator math:
					return new[] { math.Evaluate(bo) };
				case Cast cast:
					return new[] { cast.Evaluate(bo) };
				default:
					return new[] { lexem.Evaluate(bo) };
			}
		}

		private static IEnumerable<object> Follow(IEnumerable<object> objects, Path path)
		{
			foreach (ILexem step in path)
				objects = objects.OfType<BaseObject>().SelectMany(bo => BaseObject.StepValues(bo, step)).ToList();
			return objects;
		}

		internal static int Compare(object l, object r)
		{
			if (l == null || r == null)
				return l == null && r == null ? 0 : (l == null ? -1 : 1);
			// an entity type (RaldaVia.ENTITIES) compared with a name is compared by its full name, e.g. Entities In ('IES.SCHET')
			if (l is RaldaVia.Entities.ENTITIES le && r is string)
				l = le.FullName;
			if (l is BaseObject lo)
				l = lo.PrimaryKey;
			if (r is BaseObject ro)
				r = ro.PrimaryKey;
			if (l is IConvertible && r is IConvertible && !(l is string) && !(r is string) && l.GetType() != r.GetType()
				&& !(l is DateTime) && !(r is DateTime))
				return Convert.ToDecimal(l).CompareTo(Convert.ToDecimal(r));
			if (l.GetType() != r.GetType())
				r = Common.Fields.ObjectField.ConvertTo(r, l.GetType());
			return l is IComparable cl ? cl.CompareTo(r) : (Equals(l, r) ? 0 : 1);
		}

		/// <summary>SQL LIKE: % any run of characters, _ one character; case-insensitive.</summary>
		internal static bool Like(string value, string pattern)
		{
			if (value == null || pattern == null)
				return false;
			string regex = "^" + System.Text.RegularExpressions.Regex.Escape(pattern).Replace("%", ".*").Replace("_", ".") + "$";
			return System.Text.RegularExpressions.Regex.IsMatch(value, regex, System.Text.RegularExpressions.RegexOptions.IgnoreCase | System.Text.RegularExpressions.RegexOptions.Singleline);
		}
	}

	/// <summary>Objects of an entity (and its derived entities) that satisfy Condition.</summary>
	[Serializable]
	public partial class Query : Lexem
	{
		public Query() { }

		public Query(string entityName)
		{
			EntityName = entityName;
		}

		public string EntityName { get; set; }
		public ILexem Condition { get; set; }
		/// <summary>Attributes to load; objects here are whole, so it only records the request.</summary>
		public PathsCollection ReturnAttributes { get; set; } = new PathsCollection();
		/// <summary>Operands the objects are sorted by, ascending, the first one first.</summary>
		public LexemList OrderBy { get; set; }
		/// <summary>At most this many objects (0: all).</summary>
		public int Top { get; set; }
		public bool TempTableMode { get; set; }
		public System.Data.IsolationLevel IsolationLevel { get; set; }

		public QueryResult Run()
		{
			IEnumerable<BaseObject> found = Apartment.Root.GetObjects(EntityName).Where(bo => Operand.Matches(Condition, bo));
			if (OrderBy != null && OrderBy.Count > 0)
			{
				IComparer<object> comparer = Comparer<object>.Create(Operand.Compare);
				IOrderedEnumerable<BaseObject> sorted = null;
				foreach (ILexem lexem in OrderBy)
				{
					Func<BaseObject, object> key = bo => Operand.Values(bo, lexem).FirstOrDefault();
					sorted = IsDescending(lexem) ? (sorted == null ? found.OrderByDescending(key, comparer) : sorted.ThenByDescending(key, comparer))
						: sorted == null ? found.OrderBy(key, comparer) : sorted.ThenBy(key, comparer);
				}
				found = sorted;
			}
			if (Offset > 0)
				found = found.Skip(Offset);
			if (Top > 0)
				found = found.Take(Top);
			return new QueryResult(found);
		}
	}

	[Serializable]
	public partial class QueryResult : IEnumerable<BaseObject>
	{
		private readonly List<BaseObject> objects;

		public QueryResult(IEnumerable<BaseObject> objects)
		{
			this.objects = objects.ToList();
		}

		public int Count { get { return objects.Count; } }
		public BaseObject this[int index] { get { return objects[index]; } }
		public IEnumerator<BaseObject> GetEnumerator() { return objects.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
	}
}
