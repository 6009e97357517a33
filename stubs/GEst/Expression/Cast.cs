// Stand-in for the framework's expression Cast (GEst.Expression): the value of an expression converted to a
// data type (a whole or decimal number, text, a date, a flag; other kinds as they are).
using System;
using GEst.Common;

namespace GEst.Expression
{
	[Serializable]
	public partial class Cast : Lexem
	{
		public Cast(ILexem lexem, DataType type)
		{
			Lexem = lexem;
			Type = type;
		}

		public ILexem Lexem { get; }
		public DataType Type { get; }

		public override object Evaluate(object mainObj)
		{
			return Evaluate(mainObj, null);
		}

		public override object Evaluate(object mainObj, System.Collections.Hashtable parameters)
		{
			object value = (Lexem as Lexem)?.Evaluate(mainObj, parameters).AsValue();
			if (value == null)
				return null;
			switch (Type)
			{
				case DataType.Decimal: case DataType.DECIMAL: case DataType.Currency: return Convert.ToDecimal(value);
				case DataType.Int: case DataType.Integer: case DataType.INTEGER: return Convert.ToInt32(value);
				case DataType.Int64: case DataType.LONG: return Convert.ToInt64(value);
				case DataType.String: case DataType.STRING: case DataType.Text: return Convert.ToString(value);
				case DataType.DateTime: case DataType.Date: case DataType.DATETIME: return Convert.ToDateTime(value);
				case DataType.Boolean: case DataType.BOOL: return Convert.ToBoolean(value);
				default: return value;
			}
		}
	}
}
