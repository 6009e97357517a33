// Stand-in for the framework's expression base (RaldaVia.Expressions.Expression): the base of every lexem
// (GEst.Expression.Lexem derives from it; an ILexem), or a condition's text to be read for its user parameters (SDHelper).
using System;

namespace RaldaVia.Expressions
{
	[Serializable]
	public partial class Expression : GEst.Expression.ILexem
	{
		protected Expression() { }

		public Expression(string text)
		{
			Text = text;
		}

		/// <summary>The condition's text, for an expression built from one.</summary>
		public string Text { get; private set; }

		/// <summary>The name of a named lexem (a user query operand).</summary>
		public string Name { get; set; }

		/// <summary>The value of the condition (its lexems' XML) on the object; a lexem answers its own.</summary>
		object GEst.Expression.ILexem.Evaluate(object mainObj)
		{
			return GEst.Expression.LexemProcessor.ParseXml(Text).Evaluate(mainObj);
		}
	}
}

namespace GEst.Expression
{
	public abstract partial class Lexem : RaldaVia.Expressions.Expression
	{
	}
}
