// Stand-in for the framework's expression language (GEst.Expression: LexemProcessor, UserQueryOperand,
// LexemExtensions, Lexem.CanEvaluate). A plain stand-in: the language's text parser is not rebuilt (it would
// outgrow every caller); ParseXml reads the stored XML form back (XmlHRSerializer.ReadString); what works on
// built expressions (paths, constants, criteria) is real.
using System;
using System.Collections.Generic;
using System.Linq;
using GEst.Common;

namespace GEst.Expression
{
	public static partial class LexemProcessor
	{
		public static ILexem ParseXml(string xml)
		{
			return XmlHRSerializer.ReadString(xml);
		}

		/// <summary>A path written as attribute names joined by dots.</summary>
		public static Path ParseToPath(string text)
		{
			return new Path(text.Split('.').Select(name => (ILexem)new StepString(name.Trim())).ToArray());
		}

		/// <summary>The paths the expression reads.</summary>
		public static PathsCollection GetRequiredAttributes(ILexem lexem)
		{
			var paths = new PathsCollection();
			foreach (ILexem part in LexemExtensions.Parts(lexem))
				if (part is Path path)
					paths.Add(path);
				else if (part is Step step)
					paths.Add(new Path(step));
			return paths;
		}
	}

	/// <summary>An operand whose value the user is asked for when the query runs.</summary>
	[Serializable]
	public partial class UserQueryOperand : Lexem
	{
		public static void CollectUserQueryOperands(ILexem lexem, List<UserQueryOperand> operands)
		{
			operands.AddRange(LexemExtensions.Parts(lexem).OfType<UserQueryOperand>());
		}
	}

	public abstract partial class Lexem
	{
		/// <summary>True when the expression is worked out on the object alone (paths, constants and criteria of them).</summary>
		public bool CanEvaluate
		{
			get { return LexemExtensions.Parts(this).All(l => l is Step || l is Path || l is ConstOperand || l is LexemList || l is Criterion || l is Criteria); }
		}
	}

	public static partial class LexemExtensions
	{
		public static ConstOperand Const(this object value)
		{
			return new ConstOperand(value);
		}

		public static ConstOperand Operand(this object value)
		{
			return new ConstOperand(value);
		}

		public static Path Path(this Step step)
		{
			return new Path(step);
		}

		public static Criterion NotEquals(ILexem left, ILexem right)
		{
			return new Criterion(left, right, CriterionOperator.NotEqual);
		}

		/// <summary>The expression and every expression within it.</summary>
		internal static IEnumerable<ILexem> Parts(ILexem lexem)
		{
			if (lexem == null)
				yield break;
			yield return lexem;
			IEnumerable<ILexem> inner = lexem is Criterion c ? new[] { c.Left, c.Right }
				: lexem is CriterionExists e ? new[] { e.Condition }
				: lexem is CriterionChildExists ce ? new[] { ce.Path, ce.Condition }
				: lexem as IEnumerable<ILexem> ?? Enumerable.Empty<ILexem>();
			foreach (ILexem part in inner)
				foreach (ILexem p in Parts(part))
					yield return p;
		}
	}
}
