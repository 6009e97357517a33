// Stands in for the framework's attribute description, its data-type half (IAttributeDescription.Type):
// the kind of the values its field class keeps.
using System;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Common;

namespace GEst.EntityDescription
{
    public abstract partial class AttributeDescription
    {
        DataType IAttributeDescription.Type
        {
            get
            {
                Type type = null;
                for (Type t = FieldType; t != null && type == null; t = t.BaseType)
                    if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(ObjectField<>))
                        type = t.GetGenericArguments()[0];
                if (type == typeof(string)) return DataType.STRING;
                if (type == typeof(int)) return DataType.INTEGER;
                if (type == typeof(long)) return DataType.LONG;
                if (type == typeof(short)) return DataType.SMALLINT;
                if (type == typeof(byte)) return DataType.TINYINT;
                if (type == typeof(bool)) return DataType.BOOL;
                if (type == typeof(Guid)) return DataType.UUID;
                if (type == typeof(DateTime)) return DataType.DATETIME;
                if (type == typeof(decimal)) return DataType.DECIMAL;
                if (type == typeof(double)) return DataType.FLOAT;
                if (type == typeof(byte[])) return DataType.VARBINARY;
                return DataType.OBJECT;
            }
        }
    }
}
