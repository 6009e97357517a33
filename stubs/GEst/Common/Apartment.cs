// Stand-in for the framework's GEst.Common.Apartment: a unit of work that creates entity objects
// and keeps them by entity name and key. Apartment.Root is the shared store the others commit to
// (a plain in-memory stand-in for the framework's storage engine; the server app keeps it in its data file,
// Apartment.DataFile.cs).
using System;
using System.Collections.Generic;
using System.Linq;
using GEst.Description;

namespace GEst.Common
{
	public partial class Apartment
	{
		private static Apartment root = new Apartment(null);
		private static readonly Dictionary<string, BaseObject> prototypes = new Dictionary<string, BaseObject>();
		private readonly Dictionary<string, Dictionary<object, BaseObject>> objects = new Dictionary<string, Dictionary<object, BaseObject>>();
		protected readonly object sync = new object();

		public Apartment() : this(root) { }

		protected Apartment(Apartment parent)
		{
			Parent = parent;
		}

		/// <summary>The shared store of committed objects.</summary>
		public static Apartment Root
		{
			get { return root; }
		}

		public Apartment Parent { get; private set; }

		/// <summary>Prototype object of a registered entity type, made by its public constructor.</summary>
		internal static BaseObject Prototype(string entity)
		{
			lock (prototypes)
			{
				BaseObject prototype;
				if (!prototypes.TryGetValue(entity, out prototype))
				{
					IObjectDescription od = ObjectDescriptionHelper.CurrentSet.GetObjectDescription(entity);
					if (od == null)
						throw new ArgumentException("Тип объекта не зарегистрирован: " + entity);
					prototype = (BaseObject)Activator.CreateInstance(od.ObjectType, true);
					prototypes[entity] = prototype;
				}
				return prototype;
			}
		}

		/// <summary>isNew: a new object with its Initialize defaults; otherwise an empty object to be filled.</summary>
		public BaseObject GetInstance(string entity, bool isNew = true)
		{
			// the store keeps an object once its save (or its apartment's Commit) is done: a new one asked of the store
			// is kept by an apartment of its own until then
			if (isNew && Parent == null)
				return new Apartment(this).GetInstance(entity, true);
			IObjectDescription od = ObjectDescriptionHelper.CurrentSet.GetObjectDescription(entity);
			BaseObject bo = Prototype(entity).CreateObject(od, this, null);
			if (isNew)
			{
				bo.IsNew = true;
				bo.RunInitialize();
				bo.AssignNewKey();
				if (bo.PrimaryKey != null)
					Add(bo);
			}
			else
				bo.RunLoad();
			return bo;
		}

		/// <summary>The object with this key: kept here, else taken from the parent store, else a new empty one with that key.</summary>
		public BaseObject GetInstance(string entity, object primaryKey)
		{
			if (primaryKey == null)
				return null;
			IObjectDescription od = ObjectDescriptionHelper.CurrentSet.GetObjectDescription(entity);
			primaryKey = od.PrimaryKey == null ? primaryKey : Fields.ObjectField.ConvertTo(primaryKey, od.PrimaryKey.Type);
			BaseObject bo = Find(od, primaryKey);
			if (bo != null)
				return bo;
			bo = Parent?.Find(od, primaryKey);
			Apartment keeper = this;
			if (bo == null)
			{
				// (one made for a key the store lacks is kept, as a new one, by an apartment of its own)
				if (Parent == null)
					keeper = new Apartment(this);
				bo = Prototype(entity).CreateObject(od, keeper, primaryKey);
				bo.RunLoad();
			}
			keeper.Add(bo);
			return bo;
		}

		internal virtual BaseObject Find(IObjectDescription od, object primaryKey)
		{
			lock (sync)
			{
				// an object of a derived type is found by the key of its base type too
				foreach (IObjectDescription d in ObjectDescriptionHelper.CurrentSet.WithDerived(od))
				{
					Dictionary<object, BaseObject> byKey;
					BaseObject bo;
					if (objects.TryGetValue(d.Name, out byKey) && byKey.TryGetValue(primaryKey, out bo))
						return bo;
				}
			}
			return null;
		}

		/// <summary>Keeps the object here by its entity name and key.</summary>
		public virtual void Add(BaseObject bo)
		{
			lock (sync)
			{
				Dictionary<object, BaseObject> byKey;
				if (!objects.TryGetValue(bo.DataName, out byKey))
					objects[bo.DataName] = byKey = new Dictionary<object, BaseObject>();
				byKey[bo.PrimaryKey] = bo;
				bo.Apartment = this;
			}
		}

		public void Remove(BaseObject bo)
		{
			lock (sync)
			{
				Dictionary<object, BaseObject> byKey;
				if (objects.TryGetValue(bo.DataName, out byKey))
					byKey.Remove(bo.PrimaryKey);
			}
		}

		/// <summary>The objects kept here of the entity and of the entities derived from it.</summary>
		public virtual List<BaseObject> GetObjects(string entity)
		{
			IObjectDescription od = ObjectDescriptionHelper.CurrentSet.GetObjectDescription(entity);
			lock (sync)
			{
				var result = new List<BaseObject>();
				foreach (IObjectDescription d in ObjectDescriptionHelper.CurrentSet.WithDerived(od))
				{
					Dictionary<object, BaseObject> byKey;
					if (objects.TryGetValue(d.Name, out byKey))
						result.AddRange(byKey.Values);
				}
				return result;
			}
		}

		/// <summary>Hands every object kept here to the parent store; they are no longer new.</summary>
		public void Commit()
		{
			List<BaseObject> all;
			lock (sync)
				all = objects.Values.SelectMany(d => d.Values).ToList();
			foreach (BaseObject bo in all)
			{
				bo.IsNew = false;
				Parent?.Add(bo);
			}
		}

		/// <summary>The store's last key NextKey gave by entity (new objects are not kept until saved).</summary>
		private readonly Dictionary<string, long> lastKeys = new Dictionary<string, long>();

		/// <summary>Next integer key for an entity whose key is not a Guid.</summary>
		internal object NextKey(IObjectDescription od, Type keyType)
		{
			long max;
			lock (root.lastKeys)
				root.lastKeys.TryGetValue(od.Name, out max);
			foreach (BaseObject bo in root.GetObjects(od.Name).Concat(this == root ? new BaseObject[0] : GetObjects(od.Name)))
			{
				object key = bo.PrimaryKey;
				long number;
				if (key != null && long.TryParse(Convert.ToString(key), out number))
					max = Math.Max(max, number);
			}
			lock (root.lastKeys)
				root.lastKeys[od.Name] = max + 1;
			return Fields.ObjectField.ConvertTo(max + 1, keyType);
		}

		/// <summary>Empties the shared store (a new start).</summary>
		public static void ResetRoot()
		{
			root = new Apartment(null);
		}
	}
}
