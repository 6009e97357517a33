// Stand-in for the framework's binding of controls to data (GEst.UI): a control's data path names the
// object's properties step by step ("Link.Field"), or its attribute of that name where its class has no such
// property (a history record's fields); a field is read and written through its Value.
using System;
using System.ComponentModel;
using System.Reflection;
using GEst.Common;
using GEst.Common.Fields;

namespace GEst.UI
{
    public enum FetchMode
    {
        Default,
        Manual,
        OnceForTimeIfNotExists
    }

    public enum ComboBoxAttributeMode
    {
        Key,
        Value
    }

    /// <summary>A control connected to a data form.</summary>
    public partial interface IDbcControl
    {
        string DataPath { get; }

        /// <summary>Fills the control from the object at its path.</summary>
        void Bind(object data);

        void SetReadOnly();

        event EventHandler Changed;
    }

    public static partial class DataBinding
    {
        /// <summary>The value at a path: a field gives its Value (a null field null, not its type's default), anything else itself.</summary>
        public static object GetValue(object data, string path)
        {
            object target = Resolve(data, path);
            PropertyInfo value = ValueProperty(target);
            return value == null ? target : (target as IObjectField)?.IsNull == true ? null : value.GetValue(target, null);
        }

        /// <summary>Writes a field's Value, converting the text or value to the field's type.</summary>
        public static void SetValue(object data, string path, object newValue)
        {
            object target = Resolve(data, path);
            PropertyInfo value = ValueProperty(target);
            if (value == null || !value.CanWrite)
                return;
            Type type = Nullable.GetUnderlyingType(value.PropertyType) ?? value.PropertyType;
            if (newValue is string && (string)newValue == "" && type != typeof(string))
                newValue = null;
            else if (newValue != null && type != typeof(object) && !type.IsInstanceOfType(newValue))
                newValue = TypeDescriptor.GetConverter(type).ConvertFrom(null, System.Globalization.CultureInfo.CurrentCulture, newValue.ToString());
            if (newValue == null && target is IObjectField)
                ((IObjectField)target).IsNull = true;   // a typed Value (DateTime, int) would take null as its default
            else
                value.SetValue(target, newValue, null);
        }

        /// <summary>The property value (or attribute's field) at the end of a dotted path, or null where a step is missing.</summary>
        public static object Resolve(object data, string path)
        {
            object current = data;
            foreach (string step in path.Split('.'))
            {
                if (current is ParentField)   // a link's object, as a link property gives it
                    current = ((ParentField)current).Value;
                if (current == null)
                    return null;
                PropertyInfo property = Property(current.GetType(), step);
                IObjectField field;
                if (property != null)
                    current = property.GetValue(current, null);
                else if (current is BaseObject && ((BaseObject)current).Fields.TryGetField(step, out field))
                    current = field;
                else
                    return null;
            }
            return current;
        }

        static PropertyInfo ValueProperty(object field)
        {
            if (field == null || field is string || field.GetType().IsPrimitive)
                return null;
            return Property(field.GetType(), "Value");
        }

        /// <summary>The most derived public property of the name (a field class may hide its base's Value).</summary>
        public static PropertyInfo Property(Type type, string name)
        {
            for (; type != null; type = type.BaseType)
            {
                PropertyInfo property = type.GetProperty(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
                if (property != null && property.GetIndexParameters().Length == 0)
                    return property;
            }
            return null;
        }
    }
}
