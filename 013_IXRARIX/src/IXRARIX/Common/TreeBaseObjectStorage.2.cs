/*
 * Keeps a tree of entity objects as one BaseObjectStorage per integer level, held in a list sorted
 * by level. Every object is keyed by the value of one key attribute. GetStorge makes level
 * storages on demand, and each new one gets the tree's key attribute and apartment. CreateObject
 * links every object below level 0 to a parent on the level above, so parents must be created or
 * loaded before their children.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using RaldaVia.Common;
using RaldaVia.Entities;

namespace IXRARIX.Common
{
	/// <summary>
	/// Дерево объектов
	/// Каждый отдельный уровень дерева хранится в BaseObjectStorage по ключу уроня
	/// Ключом дерева являестся значение атрибута объекта
	/// </summary>
	public partial class TreeBaseObjectStorage<TKey, TEntity> : SortedList<int, BaseObjectStorage<TKey, TEntity>>
		where TEntity : BaseObject
	{
		public TreeBaseObjectStorage(Attribute keyAttribute)
		{
			this.keyAttribute = keyAttribute;
		}

		public TreeBaseObjectStorage(int capacity, Attribute keyAttribute)
			: base(capacity)
		{
			this.keyAttribute = keyAttribute;
		}

		public TreeBaseObjectStorage(Apartment ap, Attribute keyAttribute)
		{
			apartment = ap;
			this.keyAttribute = keyAttribute;
		}

		public TreeBaseObjectStorage(int capacity, Apartment ap, Attribute keyAttribute)
			: base(capacity)
		{
			apartment = ap;
			this.keyAttribute = keyAttribute;
		}

		public BaseObjectStorage<TKey, TEntity> GetStorge(int level, bool create)
		{
			BaseObjectStorage<TKey, TEntity> boc = null;
			// With create false, a missing level gives null. With create true, a new storage is
			// added and receives the tree's apartment as it is at that moment.
			if (!TryGetValue(level, out boc) && create)
			{
				boc = new BaseObjectStorage<TKey, TEntity>(apartment, keyAttribute);
				// base.Add is needed because this class hides Add with a version that always
				// throws.
				base.Add(level, boc);
			}
			return boc;
		}

		public TEntity GetObject(int level, TKey key)
		{
			BaseObjectStorage<TKey, TEntity> bs = GetStorge(level, false);
			TEntity b;
			if (bs != null && bs.TryGetValue(key, out b))
				return b;
			else
				return null;
		}

		public TEntity CreateObject(int level, TKey key, TKey parentKey, Attribute parentAttr)
		{
			if (apartment == null)
				apartment = new Apartment();
			TEntity b = (TEntity)apartment.GetFreeItem(objDesc.GetNativeType());
			b.SetAttributeValue(keyAttribute, key);
			// Level 0 objects are roots and ignore parentKey. A level 2 object needs its parent
			// already stored on level 1 under parentKey.
			if (level > 0)
			{
				TEntity p = GetObject(level - 1, parentKey);
				if (p == null)
					throw new Exception("Не найден парент.");
				b.SetAttributeValue(parentAttr, p);
			}
			GetStorge(level, true).Add(key, b);
			return b;
		}

		/// <summary>
		/// Levels can be added only through GetStorge, which gives them the tree's apartment and
		/// key attribute.
		/// </summary>
		public new void Add(int level, BaseObjectStorage<TKey, TEntity> storage)
		{
			throw new NotSupportedException();
		}

		public Apartment Apartment
		{
			get
			{
				return apartment;
			}
		}

		public int ObjectCount
		{
			get
			{
				int cnt = 0;
				// Sums over all levels, so levels holding 2 and 5 objects give 7.
				foreach (BaseObjectStorage<TKey, TEntity> bos in Values)
					cnt += bos.Count;
				return cnt;
			}
		}

		#region Static

		public static TreeBaseObjectStorage<TKey, TEntity> Create(IList list, Attribute levelAttr, Attribute keyAttr)
		{
			return Create(list, levelAttr, keyAttr, null);
		}

		public static TreeBaseObjectStorage<TKey, TEntity> Create(IList list, Attribute levelAttr, Attribute keyAttr, Apartment ap)
		{
			TreeBaseObjectStorage<TKey, TEntity> collection = new TreeBaseObjectStorage<TKey, TEntity>(ap, keyAttr);
			// The level value must unbox to int. Objects go straight into the level's sorted list,
			// so a duplicate key on one level throws and no apartment copy is made.
			foreach (TEntity e in list)
				collection.GetStorge((int)e.GetAttributeValue(levelAttr), true).
					Add((TKey)e.GetAttributeValue(keyAttr), e);
			return collection;
		}

		public static TreeBaseObjectStorage<TKey, TEntity> Create(Attribute levelAttr, Attribute keyAttr, ProjectionCollector pc)
		{
			return Create(levelAttr, keyAttr, pc, null);
		}

		public static TreeBaseObjectStorage<TKey, TEntity> Create(Attribute levelAttr, Attribute keyAttr,
			Apartment ap)
		{
			return Create(levelAttr, keyAttr, null, ap);
		}

		public static TreeBaseObjectStorage<TKey, TEntity> Create(Attribute levelAttr, Attribute keyAttr, ProjectionCollector pc, Apartment ap)
		{
			ListQuery lq = new ListQuery(objDesc.GetNativeType());
			// A collector passed in is used as is, so it must already include the key and level
			// attributes that the list overload reads.
			lq.SetProjections(pc ?? new ProjectionCollector(keyAttr));
			return Create(lq.QueryList(), levelAttr, keyAttr, ap);
		}

		#endregion Static

		#region Init

		static TreeBaseObjectStorage()
		{
			objDesc = BaseObjectDescriptor.GetInstanceByClassName(typeof(TEntity).Name);
		}

		#endregion Init
	}
}
