// Stand-in for the framework's GEst.Common.BaseObject: an entity object keeping its field values by
// attribute name, made through an Apartment from the description registered for its entity name.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;
using GEst.Common.Collections;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;

namespace GEst.Common
{
	[Serializable]
	public abstract partial class BaseObject : ISerializable
	{
		private string dataName;
		private IObjectDescription description;
		private FieldCollection fields;

		protected BaseObject() { }

		/// <summary>Prototype: a local object that only knows its entity name.</summary>
		protected BaseObject(string DataName)
		{
			dataName = DataName;
		}

		protected BaseObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			description = od;
			dataName = od?.Name;
			Apartment = apartment;
			if (pkValue != null && od?.PrimaryKey != null)
				Fields[od.PrimaryKey.Name].Value = pkValue;
		}

		protected BaseObject(SerializationInfo info, StreamingContext context)
		{
			dataName = info.GetString("DataName");
			IsNew = info.GetBoolean("IsNew");
			var values = (Dictionary<string, object>)info.GetValue("Values", typeof(Dictionary<string, object>));
			foreach (var pair in values)
				Fields[pair.Key].Value = pair.Value;
		}

		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			var values = new Dictionary<string, object>();
			foreach (ObjectField field in Fields)
				if (!(field is ChildList) && field.IsAssigned && field.RawValue != null)
					values[field.Name] = field.RawValue;
			info.AddValue("DataName", DataName);
			info.AddValue("IsNew", IsNew);
			info.AddValue("Values", values);
		}

		/// <summary>Entity name, e.g. "ZENDATRA.LOAD_SETTINGS".</summary>
		public string DataName
		{
			get { return dataName ?? description?.Name; }
		}

		public IObjectDescription Description
		{
			get { return description ?? (description = ObjectDescriptionHelper.CurrentSet.GetObjectDescription(DataName)); }
		}

		public Apartment Apartment { get; internal set; }

		public bool IsNew { get; internal set; }

		public FieldCollection Fields
		{
			get { return fields ?? (fields = new FieldCollection(this)); }
		}

		public object PrimaryKey
		{
			get { return Description.PrimaryKey == null ? null : Fields[Description.PrimaryKey.Name].Value; }
		}

		public string PrimaryKeyAsString
		{
			get { return Convert.ToString(PrimaryKey); }
		}

		/// <summary>Sets an attribute's value by name.</summary>
		public void SetAttribute(string name, object value)
		{
			Fields[name].Value = value;
		}

		public object GetAttribute(string name)
		{
			return Fields[name].Value;
		}

		#region Creation
		/// <summary>Makes an object of this class attached to an apartment (through its (od, apartment, pkValue) constructor).</summary>
		protected virtual BaseObject KernelGetObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return (BaseObject)Activator.CreateInstance(GetType(), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
				null, new object[] { od, apartment, pkValue }, null);
		}

		/// <summary>Makes a local object of this class with the same entity name.</summary>
		protected virtual BaseObject KernelGetObject()
		{
			return (BaseObject)Activator.CreateInstance(GetType(), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
				null, new object[] { DataName }, null);
		}

		internal BaseObject CreateObject(IObjectDescription od, Apartment apartment, object pkValue)
		{
			return KernelGetObject(od, apartment, pkValue);
		}

		internal void RunInitialize()
		{
			Initialize();
		}

		/// <summary>Sets a new object's default values; the key of a new object gets a new value.</summary>
		protected virtual void Initialize()
		{
			IValueAttributeDescription pk = Description.PrimaryKey;
			if (pk != null && Fields[pk.Name].IsNull)
			{
				if (pk.Type == typeof(Guid))
					Fields[pk.Name].Value = Guid.NewGuid();
				else if (Apartment != null)
					Fields[pk.Name].Value = Apartment.NextKey(Description, pk.Type);
			}
		}

		public static BaseObject GetInstance(string entity, bool isNew = true)
		{
			return Apartment.Root.GetInstance(entity, isNew);
		}

		public static BaseObject GetInstance(string entity, object primaryKey)
		{
			return Apartment.Root.GetInstance(entity, primaryKey);
		}

		public static IObjectDescription GetObjectDescription(string entity)
		{
			return ObjectDescriptionHelper.CurrentSet.GetObjectDescription(entity);
		}
		#endregion

		#region Calculated attributes
		private static readonly ConcurrentDictionary<string, bool> calculated = new ConcurrentDictionary<string, bool>();
		[NonSerialized] private HashSet<string> calculating;
		[NonSerialized] private bool calculationReachedBase;

		/// <summary>Fills a calculated attribute's field; attributes that no override handles are plain stored ones.</summary>
		protected virtual void CalculateAttribute(IObjectField of, StepString step)
		{
			calculationReachedBase = true;
		}

		/// <summary>Runs CalculateAttribute for a field read before anything was stored in it.</summary>
		internal void Calculate(ObjectField field)
		{
			string key = GetType().FullName + "|" + field.Name;
			bool isCalculated;
			if (calculated.TryGetValue(key, out isCalculated) && !isCalculated)
				return;
			if (calculating == null)
				calculating = new HashSet<string>();
			if (!calculating.Add(field.Name))
				return;
			try
			{
				calculationReachedBase = false;
				CalculateAttribute(field, new StepString(field.Name));
				calculated[key] = !calculationReachedBase;
			}
			finally
			{
				calculating.Remove(field.Name);
			}
		}
		#endregion

		#region Commands and styles
		public const string OpenFormCommandName = "OpenForm";
		public const string NewObjectCommandName = "NewObject";
		public const string DeleteObjectCommandName = "DeleteObject";

		/// <summary>Lists the commands that apply to objects of this type: open (default), new and delete.</summary>
		public virtual void DefineCommands(CommandCollection collection, BaseObject bo, string context, CommandsRequestType requestType)
		{
			RaldaVia.Entities.RaldaViaDataObject.CreateStandardCommands(collection, bo, context, requestType);
		}

		/// <summary>The commands of objects of this type in a context.</summary>
		public CommandCollection GetCommands(string context, CommandsRequestType requestType)
		{
			var collection = new CommandCollection();
			DefineCommands(collection, this, context, requestType);
			return collection;
		}

		/// <summary>Display style of the object (empty: the default style).</summary>
		public virtual string GetStyle(string styleType, string context)
		{
			return null;
		}
		#endregion

		#region Validation
		/// <summary>Paths that must be filled (ValidationContext) or loaded (other contexts).</summary>
		public virtual PathsCollection GetRequiredAttributes(RequiredAttributeContext context)
		{
			return new PathsCollection();
		}

		public static PathsCollection GetRequiredAttributes(string entity, RequiredAttributeContext context)
		{
			return Apartment.Prototype(entity).GetRequiredAttributes(context);
		}

		/// <summary>Checks the object; the base rule refuses every required attribute left empty.</summary>
		protected virtual ValidateErrorsCollection InternalValidate(ValidationContext context)
		{
			var result = new ValidateErrorsCollection();
			foreach (Path path in GetRequiredAttributes(context))
			{
				if (path.Count != 1 || !(path[0] is StepString step) || !Description.Attributes.Contains(step.Name))
					continue;
				ObjectField field = Fields[step.Name];
				if (field is ChildList ? ((ChildList)field).Count == 0 : field.IsNull)
					result[this, step] = "Обязательное поле";
			}
			return result;
		}

		public ValidateErrorsCollection Validate(ValidationContext context)
		{
			return InternalValidate(context ?? new ValidationContext());
		}

		public ValidateErrorsCollection Validate()
		{
			return Validate(new ValidationContext());
		}

		/// <summary>Validates the objects of a child list, adding their errors to result.</summary>
		protected void Validate(ValidationContext context, StepString childList, ValidateErrorsCollection result)
		{
			foreach (BaseObject child in (ChildList)Fields[childList.Name])
				result.Join(child.Validate(context));
		}
		#endregion

		public override string ToString()
		{
			return DataName + ":" + PrimaryKeyAsString;
		}
	}
}
