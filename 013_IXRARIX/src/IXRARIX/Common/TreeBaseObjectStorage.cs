/*
 * Keeps entities of one type split by tree level: a SortedList maps each level number to a
 * BaseObjectStorage keyed by TKey, all sharing keyAttribute and the apartment. The static Create
 * overloads fill it from a list or by loading an EntityCollection, placing each entity by its
 * level and key attributes. CreateObject makes new entities and links each one to its parent one
 * level up. Per-level storages appear on demand through GetStorge.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using PriteTra.Common;
using PriteTra.Entities;

namespace IXRARIX.Common
{
    public partial class TreeBaseObjectStorage<TKey, TEntity> : SortedList<int, BaseObjectStorage<TKey, TEntity>> where TEntity : A_Entities
    {
        public TreeBaseObjectStorage(PriteTra.Common.StructAttribute keyAttribute)
        { 
            this.keyAttribute = keyAttribute;
        }

        public TreeBaseObjectStorage(int capacity, StructAttribute keyAttribute)
            : base(capacity)
        { 
            this.keyAttribute = keyAttribute;
        }

        public TreeBaseObjectStorage(Apartment ap, PriteTra.Common.StructAttribute keyAttribute)
        {
            this.apartment = ap;
            this.keyAttribute = keyAttribute;
        }
        
        public TreeBaseObjectStorage(int capacity,Apartment ap, StructAttribute keyAttribute)
            : base(capacity)
        {
            this.apartment = ap;
            this.keyAttribute = keyAttribute;
        }

        /// <summary>
        /// With create false, a missing level yields null. With create true, a new storage is made
        /// and inserted through base.Add, because this class's own Add always throws.
        /// </summary>
        public BaseObjectStorage<TKey, TEntity> GetStorge(int level, bool create)
        { 
            BaseObjectStorage<TKey, TEntity> storage=null;
            if (!TryGetValue(level, out storage) && create) 
            {
                storage = new BaseObjectStorage<TKey, TEntity>(this.apartment, keyAttribute);
                base.Add(level, storage);
            }
            return storage;
        }

        /// <summary>
        /// Returns null when either the level or the key is absent.
        /// </summary>
        public TEntity GetObject(int level, TKey key)
        { 
            BaseObjectStorage<TKey, TEntity> storage = GetStorge(level, false);
            if (storage == null)
            {
                return null;
            }

            TEntity entity;
            if (storage.TryGetValue(key, out entity))
            {
                return entity;
            }
            return null;
        }

        /// <summary>
        /// Parents must exist before their children: a level 2 entry with parentKey 7 needs key 7
        /// at level 1 already, or it throws. Level 0 entries get no parent.
        /// </summary>
        public TEntity CreateObject(int level, TKey key, TKey parentKey, PriteTra.Common.StructAttribute parentAttr)
        {
            // Without a given apartment, one is created on first use and kept for later calls and
            // for storages created after it.
            if (this.apartment == null)
            {
                this.apartment = new Apartment();
            }
            TEntity value = (TEntity)this.apartment.CreateCompositeObject(objDesc.Name,true);
            value.SetObjValue(keyAttribute, key);
            if (level > 0)
            {
                TEntity parent = GetObject(level - 1, parentKey);
                if (parent == null)
                {
                    throw new Exception("Не найден парент.");
                }
                value.SetObjValue(parentAttr, parent);
            }

            GetStorge(level, true).Add(key, value);
            return value;
        }
                

        /// <summary>
        /// Runs once per closed generic type and resolves the entity description from TEntity's
        /// type name, which CreateObject and the loading Create use.
        /// </summary>
        static TreeBaseObjectStorage()
        {
            objDesc = A_Entities.GetEntityTypeInfo(typeof(TEntity).Name);
        }

        /// <summary>
        /// Hides SortedList.Add instead of overriding it, so a call through a SortedList reference
        /// still reaches the base method.
        /// </summary>
        public void Add(int level, BaseObjectStorage<TKey, TEntity>  storage)
        {
            throw new NotSupportedException();
        }

        public Apartment Apartment { get { return this.apartment; } }
        public int ObjectCount { get {
            int num = 0;
            foreach (BaseObjectStorage<TKey, TEntity> storage in Values)
            {
                num += storage.Count;
            }
            return num;
        } }


        public static TreeBaseObjectStorage<TKey, TEntity> Create(IList list, PriteTra.Common.StructAttribute levelAttr, PriteTra.Common.StructAttribute keyAttr)
        {
            return Create(list, levelAttr, keyAttr, (Apartment)null);
        }

        public static TreeBaseObjectStorage<TKey, TEntity> Create(IList list, PriteTra.Common.StructAttribute levelAttr, PriteTra.Common.StructAttribute keyAttr, Apartment ap)
        {
            TreeBaseObjectStorage<TKey, TEntity> storage = new TreeBaseObjectStorage<TKey, TEntity>(ap, keyAttr);
            foreach (TEntity entity in list)
            {
                // Both values are unboxed, so the level attribute must hold a boxed int and the
                // key must be exactly TKey. No parent links are set here.
                storage.GetStorge((int)entity.ProtKGetValue(levelAttr), true).Add((TKey)entity.ProtKGetValue(keyAttr), entity);
            }
            return storage;
        }

        public static TreeBaseObjectStorage<TKey, TEntity> Create(PriteTra.Common.StructAttribute levelAttr, PriteTra.Common.StructAttribute keyAttr, PriteTra.Data.ProcessCollector pc)
        {
            return Create(levelAttr, keyAttr, pc, (Apartment)null);
        }

        public static TreeBaseObjectStorage<TKey, TEntity> Create(PriteTra.Common.StructAttribute levelAttr, PriteTra.Common.StructAttribute keyAttr, Apartment ap)
        {
            return Create(levelAttr, keyAttr, (PriteTra.Data.ProcessCollector)null, ap);
        }

        public static TreeBaseObjectStorage<TKey, TEntity> Create(PriteTra.Common.StructAttribute levelAttr, PriteTra.Common.StructAttribute keyAttr, PriteTra.Data.ProcessCollector pc, Apartment ap)
        {
            PriteTra.Entities.EntityCollection ec = new PriteTra.Entities.EntityCollection(objDesc.Name);
            // Without a collector, one built from the key attribute alone is used for loading.
            ec.Load(pc ?? new PriteTra.Data.ProcessCollector(keyAttr));
            return Create(ec.GetCollection(), levelAttr, keyAttr, ap);
    }
    }
}
