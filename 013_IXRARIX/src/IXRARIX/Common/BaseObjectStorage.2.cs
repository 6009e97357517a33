/*
 * Keeps data objects of one entity type in a SortedList ordered by key, where each key is the
 * value of one chosen attribute of the object. Objects get in through Add, through CreateObject,
 * or through the static Create factories. The factories run an ObjectQuery that always loads the
 * key attribute and then pass each result to Add. The storage holds one apartment, which can be
 * given at construction, taken from the first object added, or created by CreateObject. Objects
 * from any other apartment are merged into it before they are stored. The static constructor looks
 * up the entity description once for each TEntity, and both CreateObject and the query factories
 * need it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using RaldaVia.Common;
using RaldaVia.Entities;
using RaldaVia.Expressions;

namespace IXRARIX.Common
{
	public partial class BaseObjectStorage<TKey, TEntity> : SortedList<TKey, TEntity> where TEntity : DataObject
	{
		//Ключ сохраняемого аттрибута
		public BaseObjectStorage(RTDataAttribute keyAttribute)
			:
			base()
		{
			// Add reads this attribute to get each key, and CreateObject writes the key into it.
			this.keyAttribute = keyAttribute;
		}


		public BaseObjectStorage(int capacity, RTDataAttribute keyAttribute)
			:
			base(capacity)
		{
			this.keyAttribute = keyAttribute;
		}


		public BaseObjectStorage(Apartment ap, RTDataAttribute keyAttribute)
		{
			// Objects added later that belong to a different apartment are merged into this one.
			apartment = ap;
			this.keyAttribute = keyAttribute;
		}


		public BaseObjectStorage(int capacity, Apartment ap, RTDataAttribute keyAttribute)
			:
			base(capacity)
		{
			apartment = ap;
			this.keyAttribute = keyAttribute;
		}
		

		//Достать данные по ключу
		public TEntity GetObject(TKey key)
		{
			TEntity bo = default(TEntity);
			// TEntity is a DataObject class, so a missing key leaves bo null and GetObject returns
			// null instead of throwing.
			base.TryGetValue(key, out bo);
			return bo;
		}

		public TEntity CreateObject(TKey key)
		{
			// Creates an apartment only when none was given at construction and no earlier Add set
			// one.
			if (apartment == null)
			{
				apartment = new Apartment();
			}

			TEntity bo = (TEntity)apartment.GetInstance(objDesc.ObjectDefinition, true);
			// The key is written into the object before it is stored, so the object's key
			// attribute matches its list key.
			bo.SetValue(keyAttribute, key);
			// There is no ContainsKey check here, so a key that is already present makes
			// SortedList.Add throw ArgumentException, while Add(TEntity) skips it.
			base.Add(key, bo);
			return bo;
		}
		/// <summary>Добавить запись в список. В случае совпадения ключей запись не добавляется</summary>
		/// <param name="bo">Объект данных</param>
		public void Add(TEntity bo)
		{
			// Unboxes the attribute value, so a stored value whose type is not exactly TKey throws
			// InvalidCastException.
			TKey key = (TKey)bo.GetValue(keyAttribute);
			// An object with a duplicate key is silently ignored, and the object stored first
			// stays.
			if (!base.ContainsKey(key))
			{
				if (apartment == null)
				{
					// The first object added to a storage with no apartment fixes the apartment
					// for all later objects.
					apartment = bo.Apartment;
				}
				else if (apartment != bo.Apartment)
				{
					// An object from another apartment is merged in, and the instance taken from
					// the storage's own apartment is stored instead of the caller's object.
					apartment.Merge(bo, MergeAction.Remove);
					base.Add(key, (TEntity)apartment.GetInstance(bo));
					return;
				}
				base.Add(key, bo);
			}
		}

		public Apartment Apartment
		{
			get { return apartment; }
		}

		public static BaseObjectStorage<TKey, TEntity> Create(IList list, RTDataAttribute keyAttr)
		{
			return Create(list, keyAttr, (Apartment)null);
		}

		public static BaseObjectStorage<TKey, TEntity> Create(IList list, RTDataAttribute keyAttr, Apartment ap)
		{
			// Capacity is preset to the list count; fewer entries can end up stored because Add
			// drops duplicate keys.
			BaseObjectStorage<TKey, TEntity> storage = new BaseObjectStorage<TKey, TEntity>(list.Count, ap, keyAttr);
			// The foreach casts every item to TEntity, so a list holding any other type throws
			// InvalidCastException.
			foreach (TEntity item in list)
			{
				storage.Add(item);
			}
			return storage;
		}

		public static BaseObjectStorage<TKey, TEntity> Create(RTDataAttribute keyAttr, PropertyCollection pc)
		{
			return Create(keyAttr, pc, (Apartment)null);
		}

		public static BaseObjectStorage<TKey, TEntity> Create(RTDataAttribute keyAttr, PropertyCollection pc, Apartment ap)
		{
			// The query is built from the entity name in the description that the static
			// constructor resolved.
			ObjectQuery query = new ObjectQuery(objDesc.Name);
			if (pc == null)
			{
				pc = new PropertyCollection(keyAttr);
			}
			else
			{
				// The key attribute is always added so that Add can read a key from every loaded
				// object; a collection passed in by the caller is changed by this call.
				pc.Add(keyAttr);
			}
			query.SetProperties(pc);
			return Create((IList)query.Execute(), keyAttr, ap);
		}

		public static BaseObjectStorage<TKey, TEntity> Create(RTDataAttribute keyAttr, PropertyCollection pc, Expression condition, Apartment ap, bool TempTableMode)
		{
			// Same as the overload above, but with a filter condition and TempTableMode passed to
			// the query.
			ObjectQuery query = new ObjectQuery(objDesc.Name, condition) { TempTableMode = TempTableMode };
			if (pc == null)
			{
				pc = new PropertyCollection(keyAttr);
			}
			else
			{
				pc.Add(keyAttr);
			}
			query.SetProperties(pc);
			return Create((IList)query.Execute(), keyAttr, ap);
		}

		public static BaseObjectStorage<TKey, TEntity> Create(RTDataAttribute keyAttr, PropertyCollection pc, Expression condition, Apartment ap)
		{
			// Calls the query overload with TempTableMode off.
			return Create(keyAttr, pc, condition, ap, false);
		}

		static BaseObjectStorage()
		{
			// Runs once for each closed generic type, before its first use; the description is
			// found by the CLR class's simple name, so that name must match the registered entity.
			objDesc = DataObject.GetObjectDescription(typeof(TEntity).Name);
		}
	}
}
