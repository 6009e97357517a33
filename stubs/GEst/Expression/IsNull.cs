// Stand-in for the framework's expression IsNull (GEst.Expression): the value of the first of its
// expressions that is not null; user query operands: the value the user is asked for, by name and kind.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using GEst.Common;

namespace GEst.Expression
{
	[System.Serializable]
	public partial class IsNull : Lexem, IEnumerable<ILexem>
	{
		private readonly List<ILexem> items;

		public IsNull(LexemList items) : this(items.ToArray()) { }

		public IsNull(params ILexem[] items)
		{
			this.items = items.ToList();
		}

		public override object Evaluate(object mainObj)
		{
			return Evaluate(mainObj, null);
		}

		public override object Evaluate(object mainObj, System.Collections.Hashtable parameters)
		{
			foreach (ILexem item in items)
			{
				object value = (item as Lexem)?.Evaluate(mainObj, parameters).AsValue();
				if (value != null)
					return value;
			}
			return null;
		}

		public IEnumerator<ILexem> GetEnumerator() { return items.GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
	}

	public partial class UserQueryOperand
	{
		public UserQueryOperand(DataType type)
		{
			Type = type;
		}

		public UserQueryOperand(DataType type, string name) : this(type)
		{
			Name = name;
		}

		public DataType Type { get; private set; }
		/// <summary>The expression the operand stands for once given.</summary>
		public Lexem Value { get; set; }
	}
}
