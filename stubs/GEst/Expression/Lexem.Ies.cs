// Stand-in for the framework's expression evaluation (GEst.Expression), members the IES entities (013)
// call: a path evaluates to the value the object holds along it, a constant to itself, a condition to whether
// the object meets it; steps here carry no call parameters.
using System;
using System.Linq;
using GEst.Common;

namespace GEst.Expression
{
	public abstract partial class Lexem
	{
		public virtual object Evaluate(object mainObj)
		{
			if (this is ICondition condition)
				return condition.Matches(mainObj as BaseObject);
			throw new NotSupportedException("Выражение " + GetType().Name + " не вычисляется");
		}
	}

	public partial class Step
	{
		public int ParametersCount
		{
			get { return 0; }
		}

		public Lexem GetParameter(int index)
		{
			throw new ArgumentOutOfRangeException("index");
		}

		/// <summary>The path of the two steps.</summary>
		public static Path operator +(Step left, Step right)
		{
			return new Path(left, right);
		}

		public override object Evaluate(object mainObj)
		{
			return (mainObj as BaseObject)?.GetAttribute(this);
		}
	}

	public partial class Path
	{
		public override object Evaluate(object mainObj)
		{
			return (mainObj as BaseObject)?.GetAttribute(this);
		}

		/// <summary>The path continued by the step.</summary>
		public static Path operator +(Path left, Step right)
		{
			return new Path(left.Concat(new ILexem[] { right }));
		}
	}

	public partial class ConstOperand
	{
		public override object Evaluate(object mainObj)
		{
			return Value;
		}
	}
}

namespace GEst.Expression
{
	public partial class LexemList
	{
		public LexemList(params ILexem[] items) : this((System.Collections.Generic.IEnumerable<ILexem>)items)
		{
		}
	}
}

namespace GEst.Expression
{
	/// <summary>Step to every attribute of the object reached (as Step.All).</summary>
	[Serializable]
	public partial class StepAll : Step
	{
		public StepAll() : base(All.Name)
		{
		}
	}
}

namespace GEst.Expression
{
	public abstract partial class Lexem
	{
		/// <summary>The expression as the user reads it: the captions of a path's attributes, joined by dots.</summary>
		public static string ToHRString(ILexem lexem, GEst.Description.IObjectDescription od)
		{
			if (!(lexem is Path) && !(lexem is StepString))
				return lexem?.ToString();
			var names = new System.Collections.Generic.List<string>();
			foreach (ILexem step in lexem as Path ?? new Path(lexem))
			{
				GEst.Description.IAttributeDescription ad = step is StepString s && od != null ? od.Attributes[s.Name] : null;
				names.Add(string.IsNullOrEmpty(ad?.Caption) ? step.ToString() : ad.Caption);
				od = (ad as GEst.Description.IParentAttributeDescription)?.RelatedObjectDescription
					?? (ad as GEst.Description.IChildAttributeDescription)?.RelatedObjectDescription;
			}
			return string.Join(".", names);
		}

		public string ToHRString(GEst.Description.IObjectDescription od)
		{
			return ToHRString(this, od);
		}
	}

	public static partial class EvaluateExtensions
	{
		/// <summary>The plain value of an evaluation: a field's value, else the result itself.</summary>
		public static object AsValue(this object result)
		{
			return result is GEst.Common.IObjectField f ? f.Value : result;
		}
	}
}
