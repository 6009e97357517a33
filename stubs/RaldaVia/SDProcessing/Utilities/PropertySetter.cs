// Stands in for the framework's property setter (RaldaVia.SDProcessing.Utilities: PropertySetter, Setter): an object whose
// properties are assigned by an attribute step's name, the value converted to the property's type; each name's setter is
// found once and kept in the table the class gives (a name with no writable property assigns nothing).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using GEst.Expression;

namespace RaldaVia.SDProcessing.Utilities
{
	public abstract partial class PropertySetter
	{
		/// <summary>The setters found so far, by property name.</summary>
		protected abstract IDictionary<string, Setter> Setters { get; }

		public void AssignAttribute(Step step, object value)
		{
			Setter setter;
			if (!Setters.TryGetValue(step.Name, out setter))
				Setters[step.Name] = setter = Setter.Create(GetType(), step.Name);
			setter?.Set(this, value);
		}
	}

	public partial class Setter
	{
		private readonly PropertyInfo property;

		private Setter(PropertyInfo property)
		{
			this.property = property;
		}

		/// <summary>The setter of the type's public writable property of that name (null when it has none).</summary>
		public static Setter Create(Type type, string name)
		{
			PropertyInfo property = type.GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
			return property != null && property.CanWrite ? new Setter(property) : null;
		}

		public void Set(object target, object value)
		{
			if (value == null || value is DBNull)
			{
				property.SetValue(target, null);
				return;
			}
			Type type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
			property.SetValue(target, type.IsInstanceOfType(value) ? value : Convert.ChangeType(value, type, CultureInfo.InvariantCulture));
		}
	}
}
