/*
 * Imports the rows of a DataTable into entities one row at a time and hands each entity to
 * SaveObject. InsertImport creates a new entity per row and fills it through SetAttribute on every
 * LinkItem in _links. UpdateImport finds the entity for the row's key in a BaseObjectStorage and
 * changes it through UpdateAttribute. The Refresh and Custom variants load that storage themselves
 * in QueryObjects and combine the two paths in different ways. Child imports from
 * CreateUpdateImport share the parent's key link and storage, and ParentLinkItem turns a cell into
 * a reference to an entity already in a storage.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Data;
using PriteTra.Common;
using PriteTra.Data;
using PriteTra.Expression;
using PriteTra.QSelect;
using PriteTra.Suite;
using PriteTra.Entities;
using IXRARIX.Expression;
using Lexem = RaldaVia.Expressions.Lexem;

namespace IXRARIX.Common
{
    /// <summary>
    /// Its Process override has an empty body, so nothing passed to it gets any handling.
    /// </summary>
    public class EmptyHandler : ExceptionHandler
    {
        public override void Process(RaldaVia.Common.Process process, RaldaVia.Common.ProcessOutput processOutput)
        {
        }
    }

    public class InsertImport<TEntity> : BasePlainImport<TEntity> where TEntity : A_Entities
    {
        public InsertImport(DataTable data) 
            : base(data)
        { 
        }

        protected override void Import(DataRow row)
        {
            // The new entity is created from the type name held in objDesc, and the cast assumes
            // that name yields a TEntity.
            TEntity entity = (TEntity)A_Entities.CreateObject(objDesc.Name, true);
            FillObject(entity, row);
            SaveObject(entity);
        }

        protected void FillObject(TEntity bo, DataRow row)
        {
            foreach (LinkItem item in _links)
            {
                item.SetAttribute(bo, row);
            }
        }
    }

    public partial class UpdateImport<TKey, TEntity> : InsertImport<TEntity> where TEntity : A_Entities
    {
        #region Constructors
        /// <summary>
        /// Besides the base setup, the key link is prepared and its step is added to _steps, so the
        /// key attribute is among the steps the variants pass to BaseObjectStorage.Create.
        /// </summary>
        protected UpdateImport(DataTable data, LinkItem key)
            : base(data)
        { 
            PrepareLinkItem(key);
            _steps.Add((StructAttribute)key.Step);
            _key = key;
        }

        private UpdateImport(DataTable data, LinkItem key, BaseObjectStorage<TKey, TEntity> storage)
            : this(data, key)
        {
            _storage = storage;
        }

        #endregion

        #region Overrided Methods

        /// <summary>
        /// Rows of this table are processed first, then each child import from CreateUpdateImport
        /// in creation order, all against the same storage.
        /// </summary>
        protected override void Import()
        {
            base.Import();

            if (_updates != null) 
            {
                foreach (UpdateImport<TKey,TEntity> update in _updates) 
                {
                    update.Import();
                }
            }
        }

        protected override void Import(DataRow row)
        {
            object keyVal = _key.GetValue(row);
            TEntity entity = GetObject(keyVal);
            if (entity != null)
            {
                
                // The flag is read before the update, so an entity already marked modified when
                // its row arrives is changed but not passed to SaveObject again.
                bool isModified = entity.EntityModified;
                UpdateObject(row, entity);
                if (!isModified)
                {
                    SaveObject(entity);
                }
            }
            else
            {
                throw new Exception("Объект с кодом <" + keyVal.ToString() + "> не найден.");
            }
        }
        #endregion

        /// <summary>
        /// Registers a child import for a second table. It gets the same key link and storage, is
        /// prepared with this import's collector, and runs after this one in Import().
        /// </summary>
        public UpdateImport<TKey, TEntity> CreateUpdateImport(DataTable data)
        {
            UpdateImport<TKey, TEntity> update = new UpdateImport<TKey, TEntity>(data, _key, _storage);
            update.Pepare(collector);
            _updates = _updates ?? new List<UpdateImport<TKey, TEntity>>();
            _updates.Add(update);
            return update;
        }

        protected void UpdateObject(DataRow row, TEntity bo)
        {
            foreach (LinkItem item in _links)
            {
                item.UpdateAttribute(bo, row);
            }
        }

        /// <summary>
        /// A null key is rejected before lookup. The cast unboxes, so the key must be exactly TKey;
        /// for example, a boxed int fails when TKey is long.
        /// </summary>
        protected TEntity GetObject(object keyVal)
        {
            if (keyVal == null) 
            {
                throw new Exception("Пустое значение ключевого поля.");
            }

            return _storage.GetObject((TKey)keyVal);
        }
    }

    /// <summary>
    /// Upsert variant: it loads its own storage, updates entities whose key exists, creates the
    /// rest, and saves the entity of every row.
    /// </summary>
    public sealed class RefreshImport<TKey, TEntity> : UpdateImport<TKey, TEntity> where TEntity : A_Entities
    {
        public RefreshImport(DataTable data, LinkItem key, Apartment ap)
            : base(data, key)
        { 
            this._ap = ap;
        }

        protected override void QueryObjects()
        {
            try
            {
                // The storage is built from the key step, the collected _steps and a
                // ConditionFilter on the key step, inside the given apartment. Any failure is
                // rethrown with the original as its inner exception.
                _storage = BaseObjectStorage<TKey, TEntity>.Create((StructAttribute)_key.Step, _steps, new ConditionFilter(_key.Step, new StructAtom((StructAtom)null), true), _ap);
                if (logWriter != null)
                {
                    logWriter.WriteLine("Вычитано объектов: " + _storage.Count);
                }
            }
            catch (Exception e)
            {
                throw new Exception("Ошибка чтения данных из БД.", e);
            }            
        }

        protected override void Import(DataRow row)
        {
            object keyVal = _key.GetValue(row);
            TEntity entity = GetObject(keyVal);
            if (entity != null)
            {
                UpdateObject(row, entity);
            }
            else
            {
                // A key not found in storage creates a new entity under that key and fills it from
                // the links, where UpdateImport would throw.
                entity = _storage.CreateObject((TKey)keyVal);
                FillObject(entity, row);
            }
            SaveObject(entity);
        }

        public BaseObjectStorage<TKey, TEntity> Objects { get { return _storage; } }
    }

    /// <summary>
    /// Uses the same loading as RefreshImport, but rows whose key already exists are skipped: they
    /// are neither updated nor saved.
    /// </summary>
    public sealed class CustomRefreshImport<TKey, TEntity> : UpdateImport<TKey, TEntity> where TEntity : A_Entities
    {
        public CustomRefreshImport(DataTable data, LinkItem key, Apartment ap) : base(data, key)
        {
            _ap = ap;
        }

        protected override void QueryObjects()
        {
            try
            {
                _storage = BaseObjectStorage<TKey, TEntity>.Create((StructAttribute)_key.Step, _steps, new ConditionFilter(_key.Step, new StructAtom((StructAtom)null), true), _ap);
                if (logWriter != null)
                {
                    logWriter.WriteLine("Вычитано объектов: " + _storage.Count);
                }
            }
            catch (Exception e)
            {
                throw new Exception("Ошибка чтения данных из БД.", e);
            }
        }

        protected override void Import(DataRow row)
        {
            object keyVal = _key.GetValue(row);
            TEntity entity = GetObject(keyVal);
            if (entity == null)
            {
                entity = _storage.CreateObject((TKey)keyVal);
                FillObject(entity, row);
                SaveObject(entity);
            }
        }

        public BaseObjectStorage<TKey, TEntity> Objects { get { return _storage; } }
    }

    /// <summary>
    /// Uses the same loading as RefreshImport. Rows with a known key update and save that entity,
    /// and no entity is created from a row.
    /// </summary>
    public sealed class CustomInsertImport<TKey, TEntity> : UpdateImport<TKey, TEntity> where TEntity : A_Entities
    {
        public CustomInsertImport(DataTable data, LinkItem key, Apartment ap)
            : base(data, key)
        {
            _ap = ap;
        }

        protected override void QueryObjects()
        {
            try
            {
                _storage = BaseObjectStorage<TKey, TEntity>.Create((StructAttribute)_key.Step, _steps, new ConditionFilter(_key.Step, new StructAtom((StructAtom)null), true), _ap);
                if (logWriter != null)
                {
                    logWriter.WriteLine("Вычитано объектов: " + _storage.Count);
                }
            }
            catch (Exception e)
            {
                throw new Exception("Ошибка чтения данных из БД.", e);
            }
        }

        protected override void Import(DataRow row)
        {
            object keyVal = _key.GetValue(row);
            TEntity entity = GetObject(keyVal);
            if (entity != null)
            {
                UpdateObject(row, entity);
            }
            SaveObject(entity);
        }

        public BaseObjectStorage<TKey, TEntity> Objects { get { return _storage; } }
    }

    public partial class ParentLinkItem<TKey, TEntity> : LinkItem where TEntity : A_Entities
    {
        /// <summary>
        /// Resolves a column to an entity held in objects. When requiredText is given, a key
        /// missing from objects throws with that text; otherwise the reference stays null.
        /// </summary>
        public ParentLinkItem(PriteTra.Common.StructAttribute step, object column, BaseObjectStorage<TKey, TEntity> objects)
            : base(step, column) 
        {
            this.objects = objects;
        }

        public ParentLinkItem(PriteTra.Common.StructAttribute step, object column, BaseObjectStorage<TKey, TEntity> objects, string requiredText)
            : this(step, column, objects)
        {
            this.requiredText = requiredText;
        }

        public sealed override object GetValue(DataRow row)
        {
            // Column is unboxed to int, so the link must have been built with a column index.
            object val = row[(int)Column];
            if (!(val is DBNull))
            {
                val = AttemptStringTrim(val);
                // Convert.ChangeType converts the key; for example, the string "42" becomes 42
                // when TKey is int, and text that cannot convert throws FormatException.
                val = Convert.ChangeType(val, typeof(TKey));
                if (val != null)
                {
                    return GetValue((TKey)val);
                }
            }
            return null;
        }

        protected virtual TEntity GetValue(TKey key)
        {
            TEntity entity = default(TEntity);
            // A failed lookup with requiredText null returns default(TEntity), which is null
            // because TEntity is a class.
            if (!objects.TryGetValue(key, out entity) && requiredText != null)
            {
                throw new Exception(requiredText);
            }
            return entity;
        }
    }
}
