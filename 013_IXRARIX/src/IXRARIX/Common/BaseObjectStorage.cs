/*
 * Keeps business objects in memory, indexed by the value of a key attribute. BaseObjectStorage is
 * a sorted list from key to object. It is filled from a list, from a query it runs itself, or one
 * object at a time, and it can create new keyed objects in its apartment. TreeBaseObjectStorage
 * holds one such storage per integer level, links a new object to its parent on the level above,
 * and counts objects across levels. Both read the entity description once per TEntity, by class
 * name.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using GEst.Common;
using GEst.Expression;

namespace IXRARIX.Common
{
    /// <summary>
    /// Коллекция для хранения объектов прикладного слоя в памяти.
    /// В качестве ключа поиска используется код объекта.
    /// </summary>
    public class BaseObjectStorage<TKey, TEntity> : SortedList<TKey, TEntity>
        where TEntity : BaseObject
    {
        #region protected fields
        /// <summary>
        /// Для хранения объектов прикладного слоя.
        /// </summary>
        private Apartment apartment;
        /// <summary>
        /// Атрибут по которому производится поиск объекта в хранилище.
        /// </summary>
        private Step keyAttribute;
        #endregion

        #region private fields
        /// <summary>
        /// Static per closed generic type, so each TEntity's description is read once. It is looked
        /// up by the simple class name and supplies the instance index and the query entity name.
        /// </summary>
        private static GEst.Description.IObjectDescription objDesc = BaseObject.GetObjectDescription(typeof(TEntity).Name);
        #endregion

        #region public constructors
        /// <summary>
        /// Конструктор.
        /// </summary>
        public BaseObjectStorage(Step keyAttribute)
        {
            this.keyAttribute = keyAttribute;
        }
        /// <summary>
        /// Конструктор.
        /// </summary>
        public BaseObjectStorage(int capacity, Step keyAttribute)
            : base(capacity)
        {
            this.keyAttribute = keyAttribute;
        }
        /// <summary>
        /// Конструктор.
        /// </summary>
        public BaseObjectStorage(Apartment ap, Step keyAttribute)
        {
            this.apartment = ap;
            this.keyAttribute = keyAttribute;
        }
        /// <summary>
        /// Конструктор.
        /// </summary>
        public BaseObjectStorage(int capacity, Apartment ap, Step keyAttribute)
            : base(capacity)
        {
            this.apartment = ap;
            this.keyAttribute = keyAttribute;
        }
        #endregion

        #region public methods
        /// <summary>
        /// Возвращает объект по указанному коду.
        /// </summary>
        public TEntity GetObject(TKey key)
        {
            TEntity bo;
            // Unlike the indexer, a missing key returns null instead of throwing
            // KeyNotFoundException.
            if (TryGetValue(key, out bo))
                return bo;

            return null;
        }
        /// <summary>
        /// Добавляет объект в коллекцию.
        /// </summary>
        public TEntity CreateObject(TKey key)
        {
            // With no apartment yet, one is made here and kept, so later objects share it.
            if (apartment == null)
                apartment = new Apartment();

            TEntity bo = (TEntity)apartment.GetInstance(objDesc.Index, true);
            // The object's own key attribute is set from the argument, so it matches its list key.
            bo.SetAttribute(keyAttribute, key);
            // SortedList.Add throws ArgumentException when the key is already present; the import
            // classes call GetObject first for this reason.
            Add(key, bo);
            return bo;
        }
        /// <summary>
        /// Добавляет объект в коллекцию.
        /// </summary>
        public void Add(TEntity bo)
        {
            // The key is read from the object itself, so its attribute value must be boxed as
            // exactly TKey.
            TKey key = (TKey)bo.GetAttribute(keyAttribute);
            // A later object with an existing key is ignored, so the first one added wins.
            if (ContainsKey(key))
                return;

            // The first object added to a storage without an apartment decides the storage's
            // apartment.
            if (apartment == null)
            {
                apartment = bo.Apartment;
            }
            else
            {
                // An object from another apartment is merged into this storage's apartment with
                // FillBlank. What gets stored is the copy held by that apartment, not the
                // argument.
                if (apartment != bo.Apartment)
                {
                    apartment.Add<TEntity>(bo, MergeOverwriteMode.FillBlank);
                    Add(key, (TEntity)apartment[bo]);
                    return;
                }
            }
            Add(key, bo);
        }
        #endregion

        #region public properties
        public Apartment Apartment { get { return apartment; } }
        #endregion

        #region public static methods
        public static BaseObjectStorage<TKey, TEntity> Create(IList list, Step keyAttr)
        {
            return Create(list, keyAttr, null);
        }
        public static BaseObjectStorage<TKey, TEntity> Create(IList list, Step keyAttr, Apartment ap)
        {
            // Capacity is preset to the list size; with ap null, the apartment is taken from the
            // first object added.
            BaseObjectStorage<TKey, TEntity> storage = new BaseObjectStorage<TKey, TEntity>(list.Count, ap, keyAttr);
            // Every element is cast to TEntity, so a list holding other types throws
            // InvalidCastException.
            foreach (TEntity bo in list)
                storage.Add(bo);

            return storage;
        }
        public static BaseObjectStorage<TKey, TEntity> Create(Step keyAttr, PathsCollection pc)
        {
            return Create(keyAttr, pc, null);
        }
        public static BaseObjectStorage<TKey, TEntity> Create(Step keyAttr, PathsCollection pc, Apartment ap)
        {
            Query query = new Query(objDesc.Name);
            // A caller's PathsCollection is modified: the key attribute is appended so the query
            // always returns the key needed to index the results.
            if (pc == null)
                pc = new PathsCollection(keyAttr);
            else
                pc.Add(keyAttr);
            query.ReturnAttributes = pc;
            QueryResult qr = query.Run();
            // The query result is consumed through the IList overload, which also merges objects
            // from a different apartment.
            return Create(qr, keyAttr, ap);
        }
        /// <summary>
        /// Same as the overload above but filtered by condition, with TempTableMode passed to the
        /// query unchanged.
        /// </summary>
        public static BaseObjectStorage<TKey, TEntity> Create(Step keyAttr, PathsCollection pc, ILexem condition, Apartment ap, bool TempTableMode)
        {
            Query query = new Query(objDesc.Name, condition);
            query.TempTableMode = TempTableMode;
            if (pc == null)
                pc = new PathsCollection(keyAttr);
            else
                pc.Add(keyAttr);
            query.ReturnAttributes = pc;
            QueryResult qr = query.Run();
            return Create(qr, keyAttr, ap);
        }
        public static BaseObjectStorage<TKey, TEntity> Create(Step keyAttr, PathsCollection pc, ILexem condition, Apartment ap)
        {
            // TempTableMode defaults to false.
            return Create(keyAttr, pc, condition, ap, false);
        }
        #endregion
    }

    /// <summary>
    /// Коллекция для хранения объектов прикладного слоя в памяти.
    /// Для каждого уровня (индекса [0..]) отдельная коллекция типа <seealso cref="BaseObjectStorage{TKey, TEntity}"/>.
    /// </summary>
    public class TreeBaseObjectStorage<TKey, TEntity> : SortedList<int, BaseObjectStorage<TKey, TEntity>>
        where TEntity : BaseObject
    {
        #region protected fields
        /// <summary>
        /// Для хранения объектов прикладного слоя.
        /// </summary>
        private Apartment apartment;
        /// <summary>
        /// Атрибут по которому производится поиск объекта в хранилище.
        /// </summary>
        private Step keyAttribute;
        #endregion

        #region private fields
        private static GEst.Description.IObjectDescription objDesc = BaseObject.GetObjectDescription(typeof(TEntity).Name);
        #endregion

        #region public constructors
        /// <summary>
        /// Конструктор.
        /// </summary>
        public TreeBaseObjectStorage(Step keyAttribute)
        {
            this.keyAttribute = keyAttribute;
        }
        /// <summary>
        /// Конструктор.
        /// </summary>
        public TreeBaseObjectStorage(int capacity, Step keyAttribute)
            : base(capacity)
        {
            this.keyAttribute = keyAttribute;
        }
        /// <summary>
        /// Конструктор.
        /// </summary>
        public TreeBaseObjectStorage(Apartment ap, Step keyAttribute)
        {
            this.apartment = ap;
            this.keyAttribute = keyAttribute;
        }
        /// <summary>
        /// Конструктор.
        /// </summary>
        public TreeBaseObjectStorage(int capacity, Apartment ap, Step keyAttribute)
            : base(capacity)
        {
            this.apartment = ap;
            this.keyAttribute = keyAttribute;
        }
        #endregion

        #region public methods
        /// <summary>
        /// Возвращает хранилище по соответствующему уровню (индексу).
        /// </summary>
        public BaseObjectStorage<TKey, TEntity> GetStorge(int level, bool create)
        {
            BaseObjectStorage<TKey, TEntity> os = null;
            // With create false, a missing level returns null. With create true, a new storage
            // sharing this tree's apartment and key attribute is added through base.Add, since Add
            // on this class refuses additions.
            if (!TryGetValue(level, out os) && create)
            {
                os = new BaseObjectStorage<TKey, TEntity>(apartment, keyAttribute);
                base.Add(level, os);
            }
            return os;
        }
        /// <summary>
        /// Возвращает объект по указанному коду.
        /// </summary>
        public TEntity GetObject(int level, TKey key)
        {
            // A missing level and a missing key both yield null.
            BaseObjectStorage<TKey, TEntity> bos = GetStorge(level, false);
            if (bos != null)
            {
                TEntity bo;
                if (bos.TryGetValue(key, out bo))
                    return bo;
            }

            return null;
        }
        /// <summary>
        /// Создает объект по указанному коду.
        /// </summary>
        public TEntity CreateObject(int level, TKey key, TKey parentKey, Step parentAttr)
        {
            if (apartment == null)
                apartment = new Apartment();

            TEntity bo = (TEntity)apartment.GetInstance(objDesc.Index, true);
            bo.SetAttribute(keyAttribute, key);
            // Level 0 objects have no parent. On level n the parent is looked up by parentKey on
            // level n-1 and stored in parentAttr: CreateObject(2, 15, 7, attr) needs key 7 on
            // level 1. Parents must therefore be created before their children.
            if (level > 0)
            {
                TEntity parent = GetObject(level - 1, parentKey);
                if (parent == null) throw new Exception("Не найден парент.");
                bo.SetAttribute(parentAttr, parent);
            }
            BaseObjectStorage<TKey, TEntity> os = GetStorge(level, true);
            // Uses the inherited two-argument SortedList.Add, so an existing key on this level
            // throws instead of being merged.
            os.Add(key, bo);
            return bo;
        }
        /// <summary>
        /// Непосредственное добавление хранилища не поддерживается.
        /// </summary>
        public void Add(int level, BaseObjectStorage<TKey, TEntity> storage)
        {
            // This hides SortedList.Add only for callers typed as TreeBaseObjectStorage; code
            // holding it as SortedList or IDictionary still reaches the base method.
            throw new NotSupportedException();
        }
        #endregion

        #region public properties
        public Apartment Apartment { get { return apartment; } }
        /// <summary>
        /// Общее количество объектов во всех хранилищах.
        /// </summary>
        public int ObjectCount
        {
            get
            {
                // Sums the counts of all levels; an empty tree gives 0.
                int count = 0;
                foreach (BaseObjectStorage<TKey, TEntity> storage in Values)
                    count += storage.Count;
                return count;
            }
        }
        #endregion

        #region public static methods
        public static TreeBaseObjectStorage<TKey, TEntity> Create(IList list, Step levelAttr, Step keyAttr)
        {
            return Create(list, levelAttr, keyAttr, null);
        }
        public static TreeBaseObjectStorage<TKey, TEntity> Create(IList list, Step levelAttr, Step keyAttr, Apartment ap)
        {
            TreeBaseObjectStorage<TKey, TEntity> treeStorage = new TreeBaseObjectStorage<TKey, TEntity>(ap, keyAttr);
            foreach (TEntity bo in list)
            {
                // The level attribute is unboxed as int and selects or creates that level's
                // storage. Objects go in with the two-argument Add, so a duplicate key within a
                // level throws and no apartment merge is made.
                BaseObjectStorage<TKey, TEntity> storage = treeStorage.GetStorge((int)bo.GetAttribute(levelAttr), true);
                storage.Add((TKey)bo.GetAttribute(keyAttr), bo);
            }
            return treeStorage;
        }
        public static TreeBaseObjectStorage<TKey, TEntity> Create(Step levelAttr, Step keyAttr, PathsCollection pc)
        {
            return Create(levelAttr, keyAttr, pc, null);
        }
        public static TreeBaseObjectStorage<TKey, TEntity> Create(Step levelAttr, Step keyAttr, Apartment ap)
        {
            return Create(levelAttr, keyAttr, null, ap);
        }
        public static TreeBaseObjectStorage<TKey, TEntity> Create(Step levelAttr, Step keyAttr, PathsCollection pc, Apartment ap)
        {
            Query query = new Query(objDesc.Name);
            // Only a null pc is built here with key and level. A supplied pc is used unchanged,
            // with neither attribute added, unlike BaseObjectStorage.Create.
            if (pc == null)
            {
                pc = new PathsCollection(keyAttr);
                pc.Add(levelAttr);
            }
            query.ReturnAttributes = pc;
            QueryResult qr = query.Run();
            return Create(qr, levelAttr, keyAttr, ap);
        }
        #endregion
    }
}
