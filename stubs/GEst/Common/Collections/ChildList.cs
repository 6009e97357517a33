// Stand-in for the framework's GEst.Common.Collections.ChildList: the field of a child attribute,
// the list of objects whose parent attribute points at the owner (kept in step with ParentField).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using GEst.Common.Fields;
using GEst.Description;

namespace GEst.Common.Collections
{
	/// <summary>The objects of a child field, changed without touching the children's parent attribute.</summary>
	public partial interface IChildFieldRealList : IList
	{
	}

	[Serializable]
	public partial class ChildList : ObjectField, IList<BaseObject>
	{
		private readonly RealList items = new RealList();

		public ChildList()
		{
			value = this;
		}

		protected override object GetValue()
		{
			return this;
		}

		protected override void SetValue(object newValue)
		{
			// assigning a list replaces the contents
			if (newValue == this)
				return;
			Clear();
			if (newValue is IEnumerable list)
				foreach (BaseObject bo in list)
					Add(bo);
			IsAssigned = true;
		}

		/// <summary>The underlying list, changed without touching the children's parent attribute.</summary>
		public IChildFieldRealList GetRealList()
		{
			return items;
		}

		[Serializable]
		private class RealList : List<BaseObject>, IChildFieldRealList
		{
		}

		private string ParentAttribute
		{
			get { return (Description as IChildAttributeDescription)?.RelatedAttributeDescription?.Name; }
		}

		/// <summary>Adds the child and points its parent attribute at the owner.</summary>
		public void Add(BaseObject item)
		{
			string parent = ParentAttribute;
			if (parent != null && item.Fields.Contains(parent))
				item.Fields[parent].Value = Owner;
			removed?.Remove(item);
			AddQuiet(item);
		}

		public bool Remove(BaseObject item)
		{
			bool removed = RemoveQuiet(item);
			string parent = ParentAttribute;
			if (removed && parent != null && item.Fields.Contains(parent) && item.Fields[parent].Value == Owner)
				item.Fields[parent].Value = null;
			return removed;
		}

		internal void AddQuiet(BaseObject item)
		{
			lock (items)
				if (!items.Contains(item))
					items.Add(item);
			IsModified = true;
		}

		internal bool RemoveQuiet(BaseObject item)
		{
			lock (items)
				return items.Remove(item);
		}

		public int Count { get { return items.Count; } }
		public bool IsReadOnly { get { return false; } }
		public BaseObject this[int index] { get { return items[index]; } set { items[index] = value; } }
		public int IndexOf(BaseObject item) { return items.IndexOf(item); }
		public void Insert(int index, BaseObject item) { Add(item); items.Remove(item); items.Insert(index, item); }
		public void RemoveAt(int index) { Remove(items[index]); }
		public bool Contains(BaseObject item) { return items.Contains(item); }
		public void CopyTo(BaseObject[] array, int arrayIndex) { items.CopyTo(array, arrayIndex); }
		public void Clear() { foreach (BaseObject bo in items.ToArray()) Remove(bo); }
		public IEnumerator<BaseObject> GetEnumerator() { return items.ToArray().AsEnumerable().GetEnumerator(); }
		IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
	}
}
