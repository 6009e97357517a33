// Stand-ins for the framework's typed fields (GEst.Common.Fields): one class per attribute type,
// each keeping its value on the object; ParentField holds a link to another object.
using System;
using System.Linq;
using GEst.Common.Collections;

namespace GEst.Common.Fields
{
	[Serializable] public partial class StringField : ObjectField<string> { }
	[Serializable] public partial class GuidField : ObjectField<Guid> { }
	[Serializable] public partial class IntField : ObjectField<int> { }
	[Serializable] public partial class ShortField : ObjectField<short> { }
	[Serializable] public partial class ByteField : ObjectField<byte> { }
	[Serializable] public partial class LongField : ObjectField<long> { }
	[Serializable] public partial class BoolField : ObjectField<bool> { }
	[Serializable] public partial class DateTimeField : ObjectField<DateTime> { }
	[Serializable] public partial class DecimalField : ObjectField<decimal> { }
	[Serializable] public partial class DoubleField : ObjectField<double> { }
	[Serializable] public partial class BinaryField : ObjectField<byte[]> { }

	/// <summary>Choice attribute: an int taken from the entity's list of values (class _Name).</summary>
	[Serializable] public partial class ChoiceField : ObjectField<int> { }

	/// <summary>Link to a parent object; setting it also puts this object into the parent's child list.</summary>
	[Serializable]
	public partial class ParentField : ObjectField
	{
		protected override void SetValue(object newValue)
		{
			BaseObject old = value as BaseObject;
			// a link set to another apartment's object of the key it links to keeps the object it links to, the one of
			// that key its holder's apartment knows (a client's list reads other copies of the form's object)
			if (newValue is BaseObject linked && linked.Apartment != Owner.Apartment && linked.EqualsTo(old))
				newValue = old;
			base.SetValue(newValue);
			if (old == newValue)
				return;
			IChildLink link = Description as IChildLink;
			string childName = link?.ChildAttributeName(newValue as BaseObject ?? old);
			if (childName == null)
				return;
			if (old != null && old.Fields.Contains(childName))
				((ChildList)old.Fields[childName]).RemoveQuiet(Owner);
			if (newValue is BaseObject parent && parent.Fields.Contains(childName))
			{
				// a copy of this stored object read with the parent (a client's reads are copies) gives way to it
				var children = (ChildList)parent.Fields[childName];
				foreach (BaseObject copy in children.Where(c => c != Owner && !Owner.IsNew && c.EqualsTo(Owner)))
					children.RemoveQuiet(copy);
				children.AddQuiet(Owner);
			}
		}
	}

	/// <summary>A parent attribute that knows the child list mirroring it.</summary>
	public partial interface IChildLink
	{
		string ChildAttributeName(BaseObject parent);
	}
}
