// Stands in for the framework's expression members that IES.Server's tariff agreements and value groups call
// (GEst.Expression): the aggregates of a value query (Minimum, Maximum), a sort direction, a path read against
// an entity and joined to another, variables kept in an evaluation's parameter table, a string-valued
// evaluation and the caption text of an expression; a paths collection's XML form (as Lexem.Xml), read back as a
// lexem whose value on an object is its paths' values.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using GEst.Common;
using GEst.Description;

namespace GEst.Expression
{
	/// <summary>An aggregate of a path's values over the objects a QueryValue finds (nulls left out).</summary>
	[Serializable]
	public abstract partial class Aggregate : Lexem
	{
		protected Aggregate(ILexem path)
		{
			Path = path;
		}

		public ILexem Path { get; private set; }

		internal abstract object Compute(IEnumerable<object> values);
	}

	[Serializable]
	public partial class Minimum : Aggregate
	{
		public Minimum(ILexem path) : base(path) { }

		internal override object Compute(IEnumerable<object> values)
		{
			return values.Where(v => v != null).OrderBy(v => v, Comparer<object>.Create(Operand.Compare)).FirstOrDefault();
		}
	}

	[Serializable]
	public partial class Maximum : Aggregate
	{
		public Maximum(ILexem path) : base(path) { }

		internal override object Compute(IEnumerable<object> values)
		{
			return values.Where(v => v != null).OrderByDescending(v => v, Comparer<object>.Create(Operand.Compare)).FirstOrDefault();
		}
	}

	public partial class LexemList
	{
		public LexemList(int capacity) : this()
		{
		}
	}

	public partial class Query
	{
		private HashSet<ILexem> descending;

		/// <summary>Sorts next by the lexem, descending when asked.</summary>
		public void AddLexemToOrderBy(ILexem lexem, bool isDescending)
		{
			if (OrderBy == null)
				OrderBy = new LexemList();
			OrderBy.Add(lexem);
			if (isDescending)
				(descending = descending ?? new HashSet<ILexem>()).Add(lexem);
		}

		private bool IsDescending(ILexem lexem)
		{
			return descending != null && descending.Contains(lexem);
		}
	}

	/// <summary>A paths collection read back from its XML form: LexemProcessor.ParseXml gives it as a lexem.</summary>
	[Serializable]
	internal partial class PathsLexem : PathsCollection, ILexem
	{
		public object Evaluate(object mainObj)
		{
			return this.Select(path => path.Evaluate(mainObj)).ToList();
		}
	}

	public partial class PathsCollection
	{
		public PathsList ToPathsList()
		{
			return new PathsList(this.Cast<ILexem>().ToArray());
		}

		/// <summary>The XML form, as Lexem.Xml.</summary>
		public string Xml
		{
			get { return XmlHRSerializer.WriteString(this); }
		}
	}

	public partial class Path
	{
		/// <summary>This path continued by another.</summary>
		public Path Add(bool copy, Path path)
		{
			return new Path(this.Concat(path));
		}
	}

	public static partial class LexemProcessor
	{
		/// <summary>A path of attribute names joined by dots, read from the entity.</summary>
		public static Path ParseToPath(IObjectDescription od, string text)
		{
			return ParseToPath(text);
		}

		public static PathsCollection GetRequiredAttributes(ILexem lexem, IObjectDescription od)
		{
			return GetRequiredAttributes(lexem);
		}
	}

	public partial class VariableLexem
	{
		public void PushValue(Hashtable parameters, object value)
		{
			parameters[VariableName] = value;
		}

		public object GetValue(Hashtable parameters)
		{
			return parameters[VariableName];
		}
	}

	/// <summary>An expression evaluated as text.</summary>
	public static partial class Str
	{
		public static string Evaluate(object mainObj, Hashtable parameters, ILexem lexem)
		{
			return lexem == null ? null : Convert.ToString(lexem.Evaluate(mainObj, parameters).AsValue());
		}
	}

	public static partial class LexemEvaluateExtensions
	{
		public static object Evaluate(this ILexem lexem, object mainObj, Hashtable parameters)
		{
			return lexem is Lexem l ? l.Evaluate(mainObj, parameters) : lexem.Evaluate(mainObj);
		}
	}

	public abstract partial class Lexem
	{
		public static string ToString(ILexem lexem, IObjectDescription od)
		{
			return ToHRString(lexem, od);
		}
	}
}
