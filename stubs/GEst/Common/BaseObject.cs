// Stand-in for the framework's GEst.Common.BaseObject: an entity object keeping its field values by
// attribute name, made through an Apartment from the description registered for its entity name.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using GEst.Common.Collections;
using GEst.Common.Fields;
using GEst.Description;
using GEst.Expression;

namespace GEst.Common
{
	[Serializable]
	public abstract partial class BaseObject : ISerializable, IDeserializationCallback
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
				Fields[od.PrimaryKey.Name].LoadValue(pkValue);
		}

		protected BaseObject(SerializationInfo info, StreamingContext context)
		{
			dataName = info.GetString("DataName");
			IsNew = info.GetBoolean("IsNew");
			pendingNames = (string[])info.GetValue("Names", typeof(string[]));
			pendingValues = (object[])info.GetValue("Values", typeof(object[]));
			pendingCustom = (byte[])info.GetValue("Custom", typeof(byte[]));
			pendingLists = (string[])info.GetValue("Lists", typeof(string[]));
			pendingChildren = (BaseObject[][])info.GetValue("Children", typeof(BaseObject[][]));
			pendingRemoved = (BaseObject[][])info.GetValue("Removed", typeof(BaseObject[][]));
			// an object received belongs to the store of the side that received it
			Apartment = Apartment.Root;
		}

		[NonSerialized] private string[] pendingNames;
		[NonSerialized] private object[] pendingValues;
		[NonSerialized] private byte[] pendingCustom;
		[NonSerialized] private string[] pendingLists;
		[NonSerialized] private BaseObject[][] pendingChildren;
		[NonSerialized] private BaseObject[][] pendingRemoved;

		/// <summary>Stores the values read by the serialization constructor once the whole graph is read, then the object's own data (CustomDataUnpack).</summary>
		void IDeserializationCallback.OnDeserialization(object sender)
		{
			if (pendingNames == null)
				return;
			for (int i = 0; i < pendingNames.Length; i++)
				Fields[pendingNames[i]].LoadValue(pendingValues[i]);
			for (int i = 0; i < pendingLists.Length; i++)
			{
				var children = (ChildList)Fields[pendingLists[i]];
				foreach (BaseObject child in pendingChildren[i])
					children.GetRealList().Add(child);
				foreach (BaseObject child in pendingRemoved[i])
					children.RemovedItems.Add(child);
			}
			using (var reader = new System.IO.BinaryReader(new System.IO.MemoryStream(pendingCustom)))
				CustomDataUnpack(reader);
			pendingNames = null;
			pendingValues = null;
			pendingCustom = null;
			pendingLists = null;
			pendingChildren = null;
			pendingRemoved = null;
		}

		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			var names = new List<string>();
			var values = new List<object>();
			var lists = new List<string>();
			var children = new List<BaseObject[]>();
			var removed = new List<BaseObject[]>();
			foreach (ObjectField field in Fields)
				if (field is ChildList list)
				{
					// a child list travels with its objects and those taken out of it
					if (list.Count == 0 && list.RemovedItems.Count == 0)
						continue;
					lists.Add(field.Name);
					children.Add(list.ToArray());
					removed.Add(list.RemovedItems.ToArray());
				}
				else if (field.IsAssigned && (field.RawValue != null || field.IsModified))   // a value cleared travels as null
				{
					names.Add(field.Name);
					values.Add(field.RawValue);
				}
			info.AddValue("DataName", DataName);
			info.AddValue("IsNew", IsNew);
			info.AddValue("Names", names.ToArray());
			info.AddValue("Values", values.ToArray());
			info.AddValue("Lists", lists.ToArray());
			info.AddValue("Children", children.ToArray());
			info.AddValue("Removed", removed.ToArray());
			using (var stream = new System.IO.MemoryStream())
			{
				using (var writer = new System.IO.BinaryWriter(stream))
					CustomDataPack(writer);
				info.AddValue("Custom", stream.ToArray());
			}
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

		/// <summary>Pseudo-attribute: the object's entity name.</summary>
		public static readonly StepString SSObjectTypeID = new StepString("type_");
		/// <summary>Pseudo-attribute: the object's display text.</summary>
		public static readonly StepString SSDisplayName = new StepString("displayname_");

		/// <summary>Sets an attribute's value by name.</summary>
		public void SetAttribute(string name, object value)
		{
			Fields[name].Value = value;
		}

		/// <summary>Sets the value at the end of a path (its earlier steps lead to the object that holds it).</summary>
		public void SetAttribute(ILexem path, object value)
		{
			Path p = path as Path ?? new Path(path);
			BaseObject holder = this;
			for (int i = 0; i < p.Count - 1 && holder != null; i++)
				holder = StepValues(holder, p[i]).OfType<BaseObject>().FirstOrDefault();
			if (holder == null)
				throw new InvalidOperationException("Путь " + p + " не ведет к объекту");
			holder.Fields[((GEst.Expression.Step)p[p.Count - 1]).Name].Value = value;
		}

		/// <summary>The value at the end of the path (the better target of GetAttribute(new(...))).</summary>
		public object GetAttribute(Path path)
		{
			return GetAttribute((ILexem)path);
		}

		/// <summary>The value at the end of a path (the first one, where the path goes through child lists; a path that
		/// ends at a child list gives the list).</summary>
		public object GetAttribute(ILexem path)
		{
			IEnumerable<object> values = new object[] { this };
			Path p = path as Path ?? new Path(path);
			for (int i = 0; i < p.Count; i++)
			{
				ILexem step = p[i];
				if (i == p.Count - 1 && step is StepString last)
				{
					BaseObject holder = values.OfType<BaseObject>().FirstOrDefault(bo => bo.Fields.Contains(last.Name) && bo.Fields[last.Name] is ChildList);
					if (holder != null)
						return holder.Fields[last.Name];
				}
				values = values.OfType<BaseObject>().SelectMany(bo => StepValues(bo, step)).ToList();
			}
			return values.FirstOrDefault();
		}

		/// <summary>The objects or values one step leads to from an object.</summary>
		internal static IEnumerable<object> StepValues(BaseObject bo, ILexem step)
		{
			if (step is StepAs cast)
			{
				IObjectDescription target = ObjectDescriptionHelper.CurrentSet.GetObjectDescription(cast.Name);
				if (bo.Description == target || (bo.Description?.IsSubclassOf(target) ?? false))
					yield return bo;
			}
			else if (step.Equals(Step.CurrentObject))
				yield return bo;
			else if (step is StepString s)
			{
				if (s.Name == SSObjectTypeID.Name)
					yield return bo.DataName;
				else if (s.Name == SSDisplayName.Name)
					yield return bo.ToString();
				else if (bo.Fields.Contains(s.Name))
				{
					object value = bo.Fields[s.Name].Value;
					if (value is ChildList children)
						foreach (BaseObject child in children)
							yield return child;
					else
						yield return value;
				}
			}
		}

		/// <summary>True when a value was set since the object was made or read.</summary>
		public bool IsModified()
		{
			return IsModified(false);
		}

		/// <summary>deep: children changed count too.</summary>
		public bool IsModified(bool deep)
		{
			foreach (ObjectField field in Fields)
			{
				if (field.IsModified)
					return true;
				if (deep && field is ChildList children && children.Any(c => c.IsModified(true)))
					return true;
			}
			return false;
		}

		/// <summary>Whether the entity with the index entityIndex is the one with baseEntityIndex or derived from it.</summary>
		public static bool IsInheritedFrom(int baseEntityIndex, int entityIndex)
		{
			return IsInheritedFrom(ObjectDescriptionHelper.CurrentSet.GetObjectDescription(baseEntityIndex),
				ObjectDescriptionHelper.CurrentSet.GetObjectDescription(entityIndex));
		}

		/// <summary>Whether the entity is the base one or derived from it.</summary>
		public static bool IsInheritedFrom(string baseEntity, string entity)
		{
			return IsInheritedFrom(baseEntity, entity, true);
		}

		/// <summary>Whether the entity is the base one or derived from it (the flag as below).</summary>
		public static bool IsInheritedFrom(string baseEntity, string entity, bool flag)
		{
			return IsInheritedFrom(ObjectDescriptionHelper.CurrentSet.GetObjectDescription(baseEntity),
				ObjectDescriptionHelper.CurrentSet.GetObjectDescription(entity), flag);
		}

		/// <summary>Whether the entity od is baseOd or derived from it. Callers passing false for the flag still
		/// count the entity itself (MedicalExpertiseProcessHandler's default SCHET, FilterHolder's filters of
		/// the listed entity), and none passing true shows what it changes, so it changes nothing here.</summary>
		public static bool IsInheritedFrom(IObjectDescription baseOd, IObjectDescription od, bool flag)
		{
			return IsInheritedFrom(baseOd, od);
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
			AssignNewKey();
		}

		/// <summary>A new object's key, also for an entity whose Initialize does not call the base one.</summary>
		internal void AssignNewKey()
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

		/// <summary>The description with the index (see IObjectDescription.Index).</summary>
		public static IObjectDescription GetObjectDescription(int entityIndex)
		{
			return ObjectDescriptionHelper.CurrentSet.GetObjectDescription(entityIndex);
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
			// an attribute read while this one is calculated has its own flag
			bool outerReachedBase = calculationReachedBase;
			try
			{
				calculationReachedBase = false;
				CalculateAttribute(field, new StepString(field.Name));
				calculated[key] = !calculationReachedBase;
			}
			finally
			{
				calculationReachedBase = outerReachedBase;
				calculating.Remove(field.Name);
			}
		}
		#endregion

		#region Commands and styles
		public const string OpenFormCommandName = "OpenForm";
		public const string NewObjectCommandName = "NewObject";
		public const string DeleteObjectCommandName = "DeleteObject";

		/// <summary>Lists the commands that apply to objects of this type: open (default), new, delete and save.</summary>
		public virtual void DefineCommands(CommandCollection collection, BaseObject bo, string context, CommandsRequestType requestType)
		{
			RaldaVia.Entities.RaldaViaDataObject.CreateStandardCommands(collection, bo, context, requestType);
		}

		/// <summary>The commands of objects of this type in a context.</summary>
		public CommandCollection GetCommands(string context, CommandsRequestType requestType)
		{
			var collection = new CommandCollection();
			DefineCommands(collection, this, context, requestType);
			foreach (var module in GEst.Client.ClientModules.ClientModulesProcessor.Modules)
				try
				{
					(module as RaldaVia.Client.IContextCommandProvider)?.DefineCommands(collection, this, context, requestType);
				}
				catch (Exception ex)
				{
					// a module whose commands fail (data it reads is missing) is logged; the others still add theirs
					RaldaVia.Common.TraceWrapper.WriteLine("DefineCommands: " + ex, module.GetType().Name, RaldaVia.Common.Logging.LogLevel.Error);
				}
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

		/// <summary>Checks the object; the base rule refuses nothing: each entity's own InternalValidate decides (the attributes
		/// it requires for a ValidationContext are only loaded for its checks).</summary>
		protected virtual ValidateErrorsCollection InternalValidate(ValidationContext context)
		{
			return new ValidateErrorsCollection();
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

	public static partial class BaseObjectExtensions
	{
		/// <summary>The value of the attribute named (an extension, so that GetAttribute(new(...)) means the path overload).</summary>
		public static object GetAttribute(this BaseObject bo, string name)
		{
			return bo.Fields[name].Value;
		}
	}
}
