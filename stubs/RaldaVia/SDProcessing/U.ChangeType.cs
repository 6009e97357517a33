// Stands in for the framework's value conversion (RaldaVia.SDProcessing.U.ChangeType): a value as the kind of data named.
using System;
using System.Globalization;
using GEst.Common;

namespace RaldaVia.SDProcessing
{
  public static partial class U
  {
    public static object ChangeType(object value, DataType type)
    {
      if (value == null)
        return null;
      switch (type)
      {
        case DataType.Integer: case DataType.INTEGER: case DataType.Int: return Convert.ToInt32(value, CultureInfo.InvariantCulture);
        case DataType.LONG: case DataType.Int64: return Convert.ToInt64(value, CultureInfo.InvariantCulture);
        case DataType.Decimal: case DataType.DECIMAL: case DataType.Currency: return Convert.ToDecimal(value, CultureInfo.InvariantCulture);
        case DataType.Boolean: case DataType.BOOL: return Convert.ToBoolean(value, CultureInfo.InvariantCulture);
        case DataType.String: case DataType.STRING: case DataType.Text: return Convert.ToString(value, CultureInfo.InvariantCulture);
        case DataType.DateTime: case DataType.DATETIME: case DataType.Date: return Convert.ToDateTime(value, CultureInfo.InvariantCulture);
        default: return value;
      }
    }
  }
}
