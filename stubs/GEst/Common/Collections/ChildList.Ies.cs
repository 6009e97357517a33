// Stand-in for the framework's GEst.Common.Collections.ChildList, members the IES entities (013)
// call: sorting the list in place by the values its objects hold at the given paths.
using System;
using System.Collections.Generic;
using System.Linq;
using GEst.Description;
using GEst.Expression;

namespace GEst.Common.Collections
{
	public partial class ChildList
	{
		/// <summary>Orders the list by the first path's value, then by the next, ascending.</summary>
		public void Sort(LexemList keys)
		{
			Sort(keys, new bool[0]);
		}

		/// <summary>As Sort(keys); a key whose flag is set orders descending.</summary>
		public void Sort(LexemList keys, bool[] descending)
		{
			List<ILexem> list = keys.ToList();
			lock (items)
				items.Sort((a, b) =>
				{
					for (int i = 0; i < list.Count; i++)
					{
						int result = Comparer<object>.Default.Compare(a.GetAttribute(list[i]), b.GetAttribute(list[i]));
						if (result != 0)
							return i < descending.Length && descending[i] ? -result : result;
					}
					return 0;
				});
		}
	}
}

namespace GEst.Common.Collections
{
	public partial class ChildList
	{
		/// <summary>Makes a new object of the children's entity in the owner's apartment and adds it.</summary>
		public BaseObject AddNewChild()
		{
			IObjectDescription child = (Description as GEst.Description.IChildAttributeDescription)?.RelatedObjectDescription;
			BaseObject bo = (Owner.Apartment ?? Apartment.Root).GetInstance(child.Name, true);
			Add(bo);
			return bo;
		}
	}
}
