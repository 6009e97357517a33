// Stand-in for the framework's field model (GEst.Common.Fields): IObjectField, the field base kept
// per object and attribute, and the object's field collection, Fields[attributeName].
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using GEst.Common.Collections;
using GEst.Description;

namespace GEst.Common
{
	public partial interface IObjectField
	{
		IAttributeDescription Description { get; }
		BaseObject Owner { get; }
		object Value { get; set; }
		bool IsNull { get; set; }
	}
}

namespace GEst.Common.Fields
{
	/// <summary>Value of one attribute of one object.</summary>
	[Serializable]
	public abstract partial class ObjectField : IObjectField
	{
		protected object value;

		public BaseObject Owner { get; internal set; }
		public IAttributeDescription Description { get; internal set; }
		public string Name { get { return Description.Name; } }

		/// <summary>True once a value was stored (set, loaded or calculated).</summary>
		public bool IsAssigned { get; protected set; }

		/// <summary>True when a value was set after the object was made or loaded.</summary>
		public bool IsModified { get; set; }

		/// <summary>The value was set after the object was made or read.</summary>
		public bool WasEdited { get { return IsModified; } set { IsModified = value; } }

		internal object RawValue { get { return value; } }

		public object Value
		{
			get
			{
				if (!IsAssigned && Owner != null)
					Owner.Calculate(this);
				return GetValue();
			}
			set { SetValue(value); }
		}

		/// <summary>True when the field holds no value; setting true clears it.</summary>
		public bool IsNull
		{
			get { return Value == null; }
			set { if (value) SetNull(); }
		}

		public void SetNull()
		{
			SetValue(null);
		}

		protected virtual object GetValue()
		{
			return value;
		}

		protected virtual void SetValue(object newValue)
		{
			value = newValue == null || newValue is DBNull ? null : Convert(newValue);
			IsAssigned = true;
			IsModified = true;
		}

		protected virtual object Convert(object v)
		{
			return v;
		}

		/// <summary>Stores a value read from storage or a stream: no links are updated and the field is not modified.</summary>
		public void LoadValue(object v)
		{
			value = v == null || v is DBNull ? null : Convert(v);
			IsAssigned = true;
		}

		/// <summary>Puts back a value as it was, with its state (a failed server run's save undone, ServerProcessor).</summary>
		internal void Restore(object v, bool assigned, bool modified)
		{
			if (this is ParentField)
				SetValue(v);   // the object goes back into its parent's child list
			else
				value = v;
			IsAssigned = assigned;
			IsModified = modified;
		}

		/// <summary>Converts a stored or given value to the field's type (numbers, Guid and DateTime from strings).</summary>
		public static object ConvertTo(object v, Type type)
		{
			if (v == null || type == null || type.IsInstanceOfType(v))
				return v;
			if (type == typeof(Guid))
				return v is string ? Guid.Parse((string)v) : new Guid((byte[])v);
			if (type == typeof(string))
				return System.Convert.ToString(v, CultureInfo.InvariantCulture);
			if (type == typeof(DateTime) && v is string)
				return DateTime.Parse((string)v, CultureInfo.InvariantCulture);
			return System.Convert.ChangeType(v, type, CultureInfo.InvariantCulture);
		}

		public override string ToString()
		{
			return System.Convert.ToString(Value);
		}
	}

	/// <summary>Field holding a value of type T; a null field reads as default(T).</summary>
	[Serializable]
	public abstract partial class ObjectField<T> : ObjectField
	{
		public new T Value
		{
			get { object v = base.Value; return v == null ? default(T) : (T)v; }
			set { base.Value = value; }
		}

		protected override object Convert(object v)
		{
			return ConvertTo(v, typeof(T));
		}
	}

	/// <summary>The object's fields, made on first use from its description's attributes.</summary>
	[Serializable]
	public partial class FieldCollection : IEnumerable
	{
		private readonly BaseObject owner;
		private readonly Dictionary<string, ObjectField> fields = new Dictionary<string, ObjectField>();

		public FieldCollection(BaseObject owner)
		{
			this.owner = owner;
		}

		public ObjectField this[string name]
		{
			get
			{
				ObjectField field;
				lock (fields)
				{
					if (!fields.TryGetValue(name, out field))
					{
						IObjectDescription od = owner.Description;
						if (od == null)
							throw new InvalidOperationException("Нет описания объекта " + owner.DataName);
						IAttributeDescription ad = od.Attributes[name];
						if (ad == null)
							throw new ArgumentException("Атрибут " + name + " не найден в описании " + od.Name);
						field = (ObjectField)Activator.CreateInstance(ad.FieldType, true);
						field.Owner = owner;
						field.Description = ad;
						fields[name] = field;
					}
				}
				return field;
			}
		}

		public ObjectField this[GEst.Expression.StepString step]
		{
			get { return this[step.Name]; }
		}

		public bool Contains(string name)
		{
			return owner.Description.Attributes.Contains(name);
		}

		/// <summary>Every attribute's field of the object.</summary>
		public IEnumerator GetEnumerator()
		{
			foreach (IAttributeDescription ad in owner.Description.Attributes.Values)
				yield return this[ad.Name];
		}
	}
}
