// Stands in for the framework's lexem parser (GEst.Expression.LexemProcessor.Parse): the expression language
// is not rebuilt, so only its simplest forms are read: a quoted string or a number as a constant, anything
// else as a path of attribute names joined by dots.
using System;
using System.Globalization;

namespace GEst.Expression
{
	public static partial class LexemProcessor
	{
		public static Lexem Parse(string text)
		{
			if (string.IsNullOrWhiteSpace(text))
				throw new FormatException("Пустая лексема");
			text = text.Trim();
			if (text.Length > 1 && text[0] == '\'' && text[text.Length - 1] == '\'')
				return new ConstOperand(text.Substring(1, text.Length - 2));
			decimal number;
			if (decimal.TryParse(text, NumberStyles.Number, CultureInfo.InvariantCulture, out number))
				return new ConstOperand(number);
			foreach (string name in text.Split('.'))
				if (name.Trim().Length == 0 || name.IndexOfAny(" ()'%+-*/<>=,".ToCharArray()) >= 0)
					throw new FormatException("Лексема не разобрана: " + text);
			return ParseToPath(text);
		}

		public static Lexem ParseAny(string text)
		{
			return Parse(text);
		}
	}
}
