/*
 * Keeps entity objects in a sorted list keyed by the value each object holds in one key attribute,
 * and ties them to a single Apartment. Objects enter through CreateObject, which takes a fresh
 * item from the apartment and sets its key, or through Add(TEntity), which reads the key from the
 * object and stores a copy when the object belongs to another apartment. The static Create
 * overloads build a storage from a given list or from a ListQuery over the entity's native type.
 * The entity descriptor used by queries and creation is resolved once for each TKey and TEntity
 * combination.
 */
using System.Collections;
using System.Collections.Generic;
using RaldaVia.Common;
using RaldaVia.Entities;

namespace IXRARIX.Common
{
	/// <summary>
	/// Коллекция объектов
	/// Хранит объекты в сортированном списке, ключом является значение атрибута
	/// </summary>
	public partial class BaseObjectStorage<TKey, TEntity> : SortedList<TKey, TEntity>
		where TEntity : BaseObject
	{
		public BaseObjectStorage(Attribute keyAttribute)
		{
			this.keyAttribute = keyAttribute;
		}

		public BaseObjectStorage(int capacity, Attribute keyAttribute)
			: base(capacity)
		{
			this.keyAttribute = keyAttribute;
		}

		public BaseObjectStorage(Apartment ap, Attribute keyAttribute)
		{
			apartment = ap;
			this.keyAttribute = keyAttribute;
		}

		public BaseObjectStorage(int capacity, Apartment ap, Attribute keyAttribute)
			: base(capacity)
		{
			apartment = ap;
			this.keyAttribute = keyAttribute;
		}

		/// <summary>
		/// Returns null instead of throwing when the key is absent.
		/// </summary>
		public TEntity GetObject(TKey key)
		{
			TEntity b;
			if (TryGetValue(key, out b))
				return b;
			else
				return null;
		}

		public TEntity CreateObject(TKey key)
		{
			// The apartment is created on first use, so a storage built without one owns a new
			// apartment after its first CreateObject.
			if (apartment == null)
				apartment = new Apartment();
			TEntity b = (TEntity)apartment.GetFreeItem(objDesc.GetNativeType());
			b.SetAttributeValue(keyAttribute, key);
			// SortedList.Add throws on a key already present, unlike Add(TEntity), which skips it.
			Add(key, b);
			return b;
		}

		public void Add(TEntity bo)
		{
			TKey k = (TKey)bo.GetAttributeValue(keyAttribute);
			// A duplicate key is ignored, and the object stored first for that key stays.
			if (ContainsKey(k))
				return;
			if (apartment == null)
				apartment = bo.Apartment;
			else if (apartment != bo.Apartment)
			{
				apartment.MoveIfOld(bo);
				Add(k, (TEntity)apartment.GetCopy(bo));
				return;
			}
			Add(k, bo);
		}

		public Apartment Apartment
		{
			get
			{
				return apartment;
			}
		}

		#region Static

		public static BaseObjectStorage<TKey, TEntity> Create(IList list, Attribute keyAttr)
		{
			return Create(list, keyAttr, null);
		}

		public static BaseObjectStorage<TKey, TEntity> Create(IList list, Attribute keyAttr, Apartment ap)
		{
			BaseObjectStorage<TKey, TEntity> collection = new BaseObjectStorage<TKey, TEntity>(list.Count, ap, keyAttr);
			// Each element is cast to TEntity and goes through Add(TEntity), so duplicates and
			// foreign apartments are handled as there.
			foreach (TEntity e in list)
				collection.Add(e);
			return collection;
		}

		public static BaseObjectStorage<TKey, TEntity> Create(Attribute keyAttr, ProjectionCollector pc)
		{
			return Create(keyAttr, pc, null);
		}

		public static BaseObjectStorage<TKey, TEntity> Create(Attribute keyAttr, ProjectionCollector pc, Apartment ap)
		{
			ListQuery lq = new ListQuery(objDesc.GetNativeType());
			// The key attribute must be queried, because Add(TEntity) reads it from every result.
			// A collector passed in gets it added in place.
			if (pc == null)
				pc = new ProjectionCollector(keyAttr);
			else
				pc.AttemptAddItem(keyAttr);
			lq.SetProjections(pc);
			return Create(lq.QueryList(), keyAttr, ap);
		}

		public static BaseObjectStorage<TKey, TEntity> Create(Attribute keyAttr, ProjectionCollector pc, RaldaVia.Expressions.Condition condition,
			Apartment ap, bool TempTableMode)
		{
			ListQuery lq = new ListQuery(objDesc.GetNativeType(), condition)
			{
				TempTableMode = TempTableMode
			};
			if (pc == null)
				pc = new ProjectionCollector(keyAttr);
			else
				pc.AttemptAddItem(keyAttr);
			lq.SetProjections(pc);
			return Create(lq.QueryList(), keyAttr, ap);
		}

		public static BaseObjectStorage<TKey, TEntity> Create(Attribute keyAttr, ProjectionCollector pc, RaldaVia.Expressions.Condition condition,
			Apartment ap)
		{
			return Create(keyAttr, pc, condition, ap, false);
		}

		#endregion Static

		#region Init

		static BaseObjectStorage()
		{
			objDesc = BaseObjectDescriptor.GetInstanceByClassName(typeof(TEntity).Name);
		}

		#endregion Init
	}
}
