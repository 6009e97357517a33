/*
 * Imports the rows of a DataTable into business objects through a family of import classes built
 * on BasePlainImport. InsertImport makes a new object for each row and fills it from the link
 * items. UpdateImport looks each row's key up in a BaseObjectStorage and overwrites attributes of
 * the object it finds. It can also chain nested imports that reuse its key and storage and run
 * after its own rows. The refresh variants fill their storage with a query in QueryObjects and
 * differ in whether they create missing objects and update found ones. ParentLinkItem turns a key
 * cell into a reference to an object already held in a storage.
 */
using System;
using System.Data;
using System.Collections.Generic;

using GEst.Common;
using GEst.Expression;

using IO = System.IO;
using VCL = RaldaVia.Common;
using ZENDATRA = ZENDATRA.Entities;


namespace IXRARIX.Common
{
    /// <summary>
    /// No existing object is looked up, so each row gets its own new instance, even when it repeats
    /// an earlier row.
    /// </summary>
    public class InsertImport<TEntity> : BasePlainImport<TEntity>
        where TEntity : BaseObject
    {
        #region public constructors
        public InsertImport(DataTable data)
            : base(data)
        {
        }
        #endregion

        #region protected methods
        protected override void Import(DataRow row)
        {
            // The entity type comes from the base class's objDesc rather than from TEntity, so the
            // cast throws InvalidCastException if the two disagree.
            TEntity bo = (TEntity)BaseObject.GetInstance(objDesc.Index, true);
            FillObject(bo, row);
            SaveObject(bo);
        }
        /// <summary>
        /// Заполняет объект. Создается только при вставке.
        /// </summary>
        protected void FillObject(TEntity bo, DataRow row)
        {
            // Link items write into bo in the order of _links, so a later item that targets the
            // same attribute overwrites an earlier one.
            foreach (LinkItem item in _links)
            {
                item.SetAttribute(bo, row);
            }
        }
        #endregion
    }

    /// <summary>
    /// Every row must refer to an object already in _storage. A missing key raises an exception,
    /// unlike the refresh variants below, which create or skip.
    /// </summary>
    public class UpdateImport<TKey, TEntity> : InsertImport<TEntity>
        where TEntity : BaseObject
    {
        #region protected field
        /// <summary>
        /// Reads the lookup value from a row and is passed unchanged to nested imports.
        /// </summary>
        protected LinkItem _key;
        /// <summary>
        /// Set by a subclass's QueryObjects or, for nested imports, copied from the parent. The
        /// protected constructor alone leaves it null.
        /// </summary>
        protected BaseObjectStorage<TKey, TEntity> _storage;
        /// <summary>
        /// Created lazily by CreateUpdateImport; null means there are no nested imports.
        /// </summary>
        protected List<UpdateImport<TKey, TEntity>> _updates;
        #endregion

        #region protected constructors
        /// <summary>
        /// Protected, so a standalone instance needs a subclass that fills _storage. The private
        /// overload below is reached only through CreateUpdateImport.
        /// </summary>
        protected UpdateImport(DataTable data, LinkItem key)
            : base(data)
        {
            PrepareLinkItem(key);
            //добавляем атрибут для построения запроса
            _steps.Add(key.Step);
            _key = key;
        }
        /// <summary>
        /// Used for nested imports, so the child searches the same storage as its parent.
        /// </summary>
        private UpdateImport(DataTable data, LinkItem key, BaseObjectStorage<TKey, TEntity> storage)
            : this(data, key)
        {
            _storage = storage;
        }
        #endregion

        #region protected methods
        /// <summary>
        /// The parent's rows are imported first, then each nested import in creation order, so
        /// children see objects already changed by the parent's rows.
        /// </summary>
        protected override void Import()
        {
            base.Import();
            if (_updates != null)
                foreach (UpdateImport<TKey, TEntity> child in _updates)
                    child.Import();
        }
        protected override void Import(DataRow row)
        {
            object keyVal = _key.GetValue(row);
            TEntity bo = GetObject(keyVal);
            if (bo != null)
            {
                // The state is read before the update. An object that was already modified before
                // this row is not passed to SaveObject again; only an object that was unmodified
                // is saved here.
                bool modified = bo.IsModified();
                UpdateObject(row, bo);
                if (!modified) // если не в модифицированном состоянии, сохраняем.
                    SaveObject(bo);
                return;
            }
            // Reached only when the key is absent from _storage; a null key fails earlier in
            // GetObject with its own message.
            throw new Exception("Объект с кодом <" + keyVal.ToString() + "> не найден.");
        }
        #endregion

        #region public methods
        /// <summary>
        /// Создает вложенный импорт.
        /// В этом случае берется умалчиваемое хранилище из родительского.
        /// </summary>
        public UpdateImport<TKey, TEntity> CreateUpdateImport(DataTable data)
        {
            // The child shares _key and _storage with this import and is prepared with this
            // import's collector before it is registered.
            UpdateImport<TKey, TEntity> child = new UpdateImport<TKey, TEntity>(data, _key, _storage);
            child.Pepare(collector);
            if (_updates == null)
                _updates = new List<UpdateImport<TKey, TEntity>>();
            _updates.Add(child);
            return child;
        }
        /// <summary>
        /// Обновляет объект.
        /// Может только обновлять значения, если они были заполнены ранее.
        /// Не может обнулять значения заполненные ранее.
        /// </summary>
        protected void UpdateObject(DataRow row, TEntity bo)
        {
            foreach (LinkItem item in _links)
            {
                item.UpdateAttribute(bo, row);
            }
        }
        #endregion

        #region private methods
        /// <summary>
        /// A row with an empty key cell stops the import here. The unboxing cast needs keyVal boxed
        /// as exactly TKey: an int key that arrives as a long throws InvalidCastException.
        /// </summary>
        protected TEntity GetObject(object keyVal)
        {
            if (keyVal == null)
                throw new Exception("Пустое значение ключевого поля.");
            return _storage.GetObject((TKey)keyVal);
        }
        #endregion
    }

    /// <summary>
    /// Предназначен для импорта данных, на тот случай,
    /// если вычитывается весь объект, а не только ключевое поле.
    /// Позволяет избавиться от обращения к базе для обновления отдельных полей.
    /// </summary>
    public sealed class RefreshImport<TKey, TEntity> : UpdateImport<TKey, TEntity>
        where TEntity : BaseObject
    {
        #region private field
        /// <summary>
        /// Apartment handed to the storage query in QueryObjects.
        /// </summary>
        private Apartment _ap;
        #endregion

        #region public constructors
        public RefreshImport(DataTable data, LinkItem key, Apartment ap)
            : base(data, key)
        {
            _ap = ap;
        }
        #endregion

        #region protected methods
        /// <summary>
        /// Replaces _storage with one built by a query over _steps and keyed by _key.Step. Any
        /// failure is rethrown wrapped, with the original as the inner exception, and the count is
        /// logged only when a log writer is set.
        /// </summary>
        protected override void QueryObjects()
        {
            try
            {
                _storage = BaseObjectStorage<TKey, TEntity>.Create(_key.Step, _steps,
                    new Criterion(_key.Step, new ConstOperand((ConstOperand)null), true), _ap);

                if (logWriter != null)
                    logWriter.WriteLine("Вычитано объектов: " + _storage.Count.ToString());
            }
            catch (Exception ex)
            {
                throw new Exception("Ошибка чтения данных из БД.", ex);
            }
        }
        protected override void Import(DataRow row)
        {
            #region Загрузка
            object keyVal = _key.GetValue(row); // код объекта на который ссылается документ
            TEntity bo = GetObject(keyVal);
            if (bo != null)
                UpdateObject(row, bo);
            else
            {
                // CreateObject sets the key attribute and adds the object to _storage, so a later
                // row with the same key updates this object instead of creating another.
                bo = _storage.CreateObject((TKey)keyVal);
                FillObject(bo, row);
            }
            // Unlike UpdateImport, the object is saved whatever its earlier modified state.
            SaveObject(bo);
            #endregion
        }
        #endregion

        #region public properties
        /// <summary>
        /// Exposes the storage loaded by QueryObjects, including the objects created during the
        /// import.
        /// </summary>
        public BaseObjectStorage<TKey, TEntity> Objects
        {
            get { return _storage; }
        }
        #endregion
    }

    /// <summary>
    /// Загрузка данных: отсутствующие объекты создаются,
    /// существующие объекты не обновляются.
    /// </summary>
    public sealed class CustomRefreshImport<TKey, TEntity> : UpdateImport<TKey, TEntity>
        where TEntity : BaseObject
    {
        #region private field
        private Apartment _ap;
        #endregion

        #region public constructors
        public CustomRefreshImport(DataTable data, LinkItem key, Apartment ap)
            : base(data, key)
        {
            _ap = ap;
        }
        #endregion

        #region protected methods
        /// <summary>
        /// Loads the storage with the same query as RefreshImport.QueryObjects.
        /// </summary>
        protected override void QueryObjects()
        {
            try
            {
                _storage = BaseObjectStorage<TKey, TEntity>.Create(_key.Step, _steps,
                    new Criterion(_key.Step, new ConstOperand((ConstOperand)null), true), _ap);

                if (logWriter != null)
                    logWriter.WriteLine("Вычитано объектов: " + _storage.Count.ToString());
            }
            catch (Exception ex)
            {
                throw new Exception("Ошибка чтения данных из БД.", ex);
            }
        }
        protected override void Import(DataRow row)
        {
            #region Загрузка
            object keyVal = _key.GetValue(row);
            TEntity bo = GetObject(keyVal); // код объекта на который ссылается документ
            // Found objects are skipped entirely, neither updated nor saved; only a new key
            // creates, fills and saves an object.
            if (bo == null)
            {
                bo = _storage.CreateObject((TKey)keyVal);
                FillObject(bo, row);
                SaveObject(bo);
            }
            #endregion
        }
        #endregion

        #region public properties
        public BaseObjectStorage<TKey, TEntity> Objects
        {
            get { return _storage; }
        }
        #endregion
    }

    /// <summary>
    /// Загрузка данных: обновляются атрибуты существующих объектов,
    /// новые объекты не создаются.
    /// </summary>
    public sealed class CustomInsertImport<TKey, TEntity> : UpdateImport<TKey, TEntity>
        where TEntity : BaseObject
    {
        #region private field
        private Apartment _ap;
        #endregion

        #region public constructors
        public CustomInsertImport(DataTable data, LinkItem key, Apartment ap)
            : base(data, key)
        {
            _ap = ap;
        }
        #endregion

        #region protected methods
        protected override void QueryObjects()
        {
            try
            {
                _storage = BaseObjectStorage<TKey, TEntity>.Create(_key.Step, _steps,
                    new Criterion(_key.Step, new ConstOperand((ConstOperand)null), true), _ap);

                if (logWriter != null)
                    logWriter.WriteLine("Вычитано объектов: " + _storage.Count.ToString());
            }
            catch (Exception ex)
            {
                throw new Exception("Ошибка чтения данных из БД.", ex);
            }
        }
        protected override void Import(DataRow row)
        {
            #region Загрузка
            object keyVal = _key.GetValue(row);
            TEntity bo = GetObject(keyVal); // код объекта на который ссылается документ
            // A found object is updated; an unknown key creates nothing.
            if (bo != null)
                UpdateObject(row, bo);
            SaveObject(bo);
            #endregion
        }
        #endregion

        #region public properties
        public BaseObjectStorage<TKey, TEntity> Objects
        {
            get { return _storage; }
        }
        #endregion
    }

    /// <summary>
    /// Связь с объектом, который ищется в хранилище по коду из строки данных.
    /// </summary>
    public class ParentLinkItem<TKey, TEntity> : LinkItem
        where TEntity : BaseObject
    {
        #region protected field
        /// <summary>
        /// Storage searched for the referenced object; objects added to it later are visible to
        /// later lookups.
        /// </summary>
        protected BaseObjectStorage<TKey, TEntity> objects;
        /// <summary>
        /// When set, this is the message of the exception raised for an unknown key; when null, an
        /// unknown key yields null.
        /// </summary>
        private string requiredText;
        #endregion

        #region public constructors
        public ParentLinkItem(StepString step, object column, BaseObjectStorage<TKey, TEntity> objects)
            : base(step, column)
        {
            this.objects = objects;
        }
        public ParentLinkItem(StepString step, object column, BaseObjectStorage<TKey, TEntity> objects, string requiredText)
            : this(step, column, objects)
        {
            this.requiredText = requiredText;
        }
        #endregion

        #region public methods
        /// <summary>
        /// Column is cast to int, so it must hold a column index. A DBNull cell yields null.
        /// Otherwise the value goes through AttemptStringTrim and Convert.ChangeType: for an int
        /// TKey the cell "42" becomes 42 and is looked up, while "4x" makes ChangeType throw
        /// FormatException.
        /// </summary>
        public sealed override object GetValue(DataRow row)
        {
            object keyVal = row[(int)Column];
            if (!(keyVal is DBNull))
            {
                keyVal = AttemptStringTrim(keyVal);
                keyVal = Convert.ChangeType(keyVal, typeof(TKey));
                if (keyVal != null)
                    return GetValue((TKey)keyVal);
            }
            return null;
        }
        protected virtual TEntity GetValue(TKey key)
        {
            TEntity bo = null;
            if (!objects.TryGetValue(key, out bo)
                && requiredText != null)
                throw new Exception(requiredText);
            return bo;
        }
        #endregion
    }
}
