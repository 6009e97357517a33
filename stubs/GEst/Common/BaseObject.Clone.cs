// Stand-in for the framework's GEst.Common.BaseObject copies: Clone makes a detached object of the same
// type holding the same values (child lists share their objects); SetIsNewFlag marks an object as new,
// so that saving it inserts a record.
using GEst.Common.Collections;
using GEst.Common.Fields;

namespace GEst.Common
{
	public abstract partial class BaseObject
	{
		/// <summary>A copy of the object that no apartment keeps: same entity, key and values.</summary>
		public BaseObject Clone()
		{
			BaseObject copy = KernelGetObject(Description, null, null);
			copy.IsNew = IsNew;
			foreach (ObjectField field in Fields)
			{
				if (!field.IsAssigned)
					continue;
				if (field is ChildList children)
					foreach (BaseObject child in children)
						((ChildList)copy.Fields[field.Name]).AddQuiet(child);
				else
					copy.Fields[field.Name].LoadValue(field.RawValue);
			}
			return copy;
		}

		protected void SetIsNewFlag()
		{
			IsNew = true;
		}
	}
}
