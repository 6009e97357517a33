// Stand-in for the framework's GEst.Common.BaseObject dependents, which 009's MedicalExpertise module asks for
// before reading an object's linked values: a dependent is a path added to FetchAttributes; unfreezing the
// reference dependents (FreezeRefDependent = false) reads them.
using GEst.Expression;

namespace GEst.Common
{
	public abstract partial class BaseObject
	{
		bool freezeRefDependent = true;

		/// <summary>Asks for the path (one Path, or the steps of one) to be read with the object.</summary>
		public void WithDependent(params ILexem[] steps)
		{
			FetchAttributes.Add(steps.Length == 1 && steps[0] is Path ? (Path)steps[0] : new Path(steps));
		}

		/// <summary>Set false, reads the dependents asked for.</summary>
		public bool FreezeRefDependent
		{
			get { return freezeRefDependent; }
			set
			{
				freezeRefDependent = value;
				if (!value)
					Fetch(false);
			}
		}
	}
}
