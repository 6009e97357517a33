// Stands in for the field calls of the framework's other editing API (GEst.Common.Fields): GetValue, SetValue/Set,
// SetEmpty, IsEmpty() and the To_* conversions of a field's value.
using System;
using System.Globalization;

namespace GEst.Common.Fields
{
	public abstract partial class ObjectField
	{
		public string To_String { get { return System.Convert.ToString(Value, CultureInfo.CurrentCulture); } }

		public int To_Int32() { return System.Convert.ToInt32(Value); }

		public decimal To_Decimal() { return System.Convert.ToDecimal(Value); }

		public void Set(object newValue) { Value = newValue; }

		public void SetEmpty() { SetNull(); }
	}

	public abstract partial class ObjectField<T>
	{
		public new T GetValue() { return Value; }

		public new void SetValue(object newValue) { base.Value = newValue; }
	}
}

namespace GEst.Common
{
	public static partial class ObjectFieldEditView
	{
		public static bool IsEmpty(this GEst.Common.Fields.ObjectField field) { return field.IsNull; }
	}
}
