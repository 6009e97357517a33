// Stand-ins for the framework's typed fields (GEst.Common.Fields), members the IES entities (013)
// call: the image field and StringField.IsEmpty.
using System;

namespace GEst.Common.Fields
{
	/// <summary>Image attribute: the picture's bytes.</summary>
	[Serializable] public partial class ImageField : ObjectField<byte[]> { }

	public partial class StringField
	{
		/// <summary>No value or an empty string.</summary>
		public bool IsEmpty
		{
			get { return IsNull || string.IsNullOrEmpty(Value); }
		}
	}
}

namespace GEst.Common.Fields
{
	public abstract partial class ObjectField<T>
	{
		public bool HasValue
		{
			get { return !IsNull; }
		}
	}

	public abstract partial class ObjectField
	{
		/// <summary>The value was read (from storage or set), not left unassigned.</summary>
		public bool WasReaded
		{
			get { return IsAssigned; }
			set { IsAssigned = value; }
		}
	}

	public partial class DateTimeField
	{
		public int Month { get { return Value.Month; } }

		public int Year { get { return Value.Year; } }
	}
}

namespace GEst.Common.Fields
{
	public abstract partial class ObjectField : IFormattable
	{
		/// <summary>The value as text in the format given (empty when null).</summary>
		public string ToString(string format, IFormatProvider formatProvider)
		{
			return Value is IFormattable f ? f.ToString(format, formatProvider) : System.Convert.ToString(Value, formatProvider);
		}
	}
}
