// Stand-in for the framework's expression base (RaldaVia.Expressions.Expression): the base of every lexem
// (GEst.Expression.Lexem derives from it), or a condition's text to be read for its user parameters (SDHelper).
using System;

namespace RaldaVia.Expressions
{
	[Serializable]
	public partial class Expression
	{
		protected Expression() { }

		public Expression(string text)
		{
			Text = text;
		}

		/// <summary>The condition's text, for an expression built from one.</summary>
		public string Text { get; private set; }
	}
}

namespace GEst.Expression
{
	public abstract partial class Lexem : RaldaVia.Expressions.Expression
	{
	}
}
