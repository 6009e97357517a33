// Stand-in for the framework's GEst.Common.BaseObject, members the IES entities (013) call: attribute
// values read and written along a path of steps (through the objects the links hold).
using System.Collections.Generic;
using System.Linq;
using GEst.Expression;

namespace GEst.Common
{
	public abstract partial class BaseObject
	{
		/// <summary>The value at the end of the path; null when a link on the way is empty.</summary>
		public object GetAttribute(ILexem path)
		{
			object current = this;
			foreach (Step step in Steps(path))
			{
				if (step is StepAs)
					continue;
				if (!(current is BaseObject bo))
					return null;
				current = bo.GetAttribute(step.Name);
			}
			return current;
		}

		/// <summary>Sets the value at the end of the path on the object its links lead to.</summary>
		public void SetAttribute(ILexem path, object value)
		{
			List<Step> steps = Steps(path).Where(s => !(s is StepAs)).ToList();
			BaseObject owner = this;
			foreach (Step step in steps.Take(steps.Count - 1))
				owner = (BaseObject)owner.GetAttribute(step.Name);
			owner.SetAttribute(steps[steps.Count - 1].Name, value);
		}

		private static IEnumerable<Step> Steps(ILexem path)
		{
			if (path is Path p)
				return p.SelectMany(Steps);
			return new[] { (Step)path };
		}
	}
}
