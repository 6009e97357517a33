/*
 * Imports the rows of a DataTable into entity objects through a chain of import classes.
 * InsertImport makes a new object for each row and fills it from the link items. UpdateImport
 * instead finds the row's object in a BaseObjectStorage by its key column and updates it. It can
 * also queue further update imports that share its key and storage and run after it. The refresh
 * and custom variants load that storage from the database themselves and differ in what they do
 * with found and missing keys. ParentLinkItem turns a column value into an already loaded object.
 */
using System;
using System.Collections.Generic;
using System.Data;
using RaldaVia.Common;
using RaldaVia.Entities;
using RaldaVia.Expressions;

namespace IXRARIX.Common
{
	public class InsertImport<TEntity> : BasePlainImport<TEntity> where TEntity : BaseObject
	{
		public InsertImport(DataTable data)
			: base(data)
		{
		}

		protected override void Import(DataRow row)
		{
			TEntity bo = (TEntity)BaseObject.NewObject(objDesc.GetNativeType(), true);
			FillObject(bo, row);
			SaveObject(bo);
		}

		protected void FillObject(TEntity bo, DataRow row)
		{
			foreach (LinkItem item in _links)
				item.SetAttribute(bo, row);
		}
	}

	public partial class UpdateImport<TKey, TEntity> : InsertImport<TEntity> where TEntity : BaseObject
	{
		/// <summary>
		/// The key link is prepared like the other links, and its step joins the queried steps, so
		/// key values are loaded with the objects.
		/// </summary>
		protected UpdateImport(DataTable data, LinkItem key)
			: base(data)
		{
			PrepareLinkItem(key);
			_steps.AttemptAddItem(key.Step);
			_key = key;
		}

		private UpdateImport(DataTable data, LinkItem key, BaseObjectStorage<TKey, TEntity> storage)
			: this(data, key)
		{
			_storage = storage;
		}

		protected override void Import()
		{
			// Child imports made by CreateUpdateImport run after this import's own rows, in the
			// order they were created.
			base.Import();
			if (_updates != null)
				foreach (UpdateImport<TKey, TEntity> ui in _updates)
					ui.Import();
		}

		protected override void Import(DataRow row)
		{
			object keyVal = _key.GetValue(row);
			TEntity bo = GetObject(keyVal);
			if (bo != null)
			{
				// The deleted mark is read before the update. An object already marked deleted is
				// updated but not saved, while one marked during UpdateObject is still saved.
				bool markDel = bo.isMarkDeleted();
				UpdateObject(row, bo);
				if (!markDel)				
					SaveObject(bo);
			}
			else
			{
				// A key with no loaded object fails the row instead of creating an object.
				throw new Exception("Объект с кодом <" + keyVal.ToString() + "> не найден.");
			}
		}

		public UpdateImport<TKey, TEntity> CreateUpdateImport(DataTable data)
		{
			// The child shares this import's key link and storage, so it updates the same loaded
			// objects.
			UpdateImport<TKey, TEntity> ui = new UpdateImport<TKey, TEntity>(data, _key, _storage);
			ui.Pepare(collector);
			if (_updates == null)
				_updates = new List<UpdateImport<TKey, TEntity>>();
			_updates.Add(ui);
			return ui;
		}

		protected void UpdateObject(DataRow row, TEntity bo)
		{
			foreach (LinkItem item in _links)
				item.UpdateAttribute(bo, row);
		}

		protected TEntity GetObject(object keyVal)
		{
			// A null key is an error, and the cast then requires the value to already be of type
			// TKey.
			if (keyVal == null)
				throw new Exception("Пустое значение ключевого поля.");
			return _storage.GetObject((TKey)keyVal);
		}
	}

	public sealed class RefreshImport<TKey, TEntity> : UpdateImport<TKey, TEntity> where TEntity : BaseObject
	{
		public RefreshImport(DataTable data, LinkItem key, Apartment ap)
			: base(data, key)
		{
			_ap = ap;
		}

		protected override void QueryObjects()
		{
			try
			{
				// Loads the storage keyed by the key step, with _steps as projections and a
				// condition on the key step against a null constant. Any failure is rethrown with
				// the original as the inner exception.
				_storage = BaseObjectStorage<TKey, TEntity>.Create(_key.Step, _steps,
					new Condition(_key.Step, new ConstCondition(null), true), _ap);
				if (logWriter != null)
					logWriter.WriteLine("Вычитано объектов: " + _storage.Count);
			}
			catch (Exception e)
			{
				throw new Exception("Ошибка чтения данных из БД.", e);
			}
		}

		protected override void Import(DataRow row)
		{
			object keyVal = _key.GetValue(row);
			TEntity bo = GetObject(keyVal);
			if (bo != null)
			{
				UpdateObject(row, bo);
			}
			else
			{
				// A missing key creates a new object in the storage, so later rows with the same
				// key find and update it.
				bo = _storage.CreateObject((TKey)keyVal);
				FillObject(bo, row);
			}
			SaveObject(bo);
		}

		public BaseObjectStorage<TKey, TEntity> Objects
		{
			get
			{
				return _storage;
			}
		}
	}

	public sealed class CustomRefreshImport<TKey, TEntity> : UpdateImport<TKey, TEntity> where TEntity : BaseObject
	{
		public CustomRefreshImport(DataTable data, LinkItem key, Apartment ap)
			: base(data, key)
		{
			_ap = ap;
		}

		protected override void QueryObjects()
		{
			try
			{
				_storage = BaseObjectStorage<TKey, TEntity>.Create(_key.Step, _steps,
					new Condition(_key.Step, new ConstCondition(null), true), _ap);
				if (logWriter != null)
					logWriter.WriteLine("Вычитано объектов: " + _storage.Count);
			}
			catch (Exception e)
			{
				throw new Exception("Ошибка чтения данных из БД.", e);
			}
		}

		protected override void Import(DataRow row)
		{
			object keyVal = _key.GetValue(row);
			TEntity bo = GetObject(keyVal);
			// Only keys absent from the storage create and save objects. Existing objects are left
			// unchanged.
			if (bo == null)
			{
				bo = _storage.CreateObject((TKey)keyVal);				
				FillObject(bo, row);
				SaveObject(bo);
			}
		}

		public BaseObjectStorage<TKey, TEntity> Objects
		{
			get
			{
				return _storage;
			}
		}
	}

	public sealed class CustomInsertImport<TKey, TEntity> : UpdateImport<TKey, TEntity> where TEntity : BaseObject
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
				_storage = BaseObjectStorage<TKey, TEntity>.Create(_key.Step, _steps,
					new Condition(_key.Step, new ConstCondition(null), true), _ap);
				if (logWriter != null)
					logWriter.WriteLine("Вычитано объектов: " + _storage.Count);
			}
			catch (Exception e)
			{
				throw new Exception("Ошибка чтения данных из БД.", e);
			}
		}

		protected override void Import(DataRow row)
		{
			object keyVal = _key.GetValue(row);
			TEntity bo = GetObject(keyVal);
			// Existing objects are updated from the row, and no object is created for a missing
			// key.
			if (bo != null)
			{
				UpdateObject(row, bo);
			}
			SaveObject(bo);
		}

		public BaseObjectStorage<TKey, TEntity> Objects
		{
			get
			{
				return _storage;
			}
		}
	}

	public partial class ParentLinkItem<TKey, TEntity> : LinkItem where TEntity : BaseObject
	{
		public ParentLinkItem(GridImport.Step step, object column, BaseObjectStorage<TKey, TEntity> objects)
			: base(step, column)
		{
			this.objects = objects;
		}

		public ParentLinkItem(GridImport.Step step, object column, BaseObjectStorage<TKey, TEntity> objects, string requiredText)
			: this(step, column, objects)
		{
			this.requiredText = requiredText;
		}

		/// <summary>
		/// Reads the column by integer index, turns DBNull into null and converts the value to TKey
		/// with Convert.ChangeType. For example, the string 42 with an int TKey becomes 42 and is
		/// then looked up in the storage.
		/// </summary>
		public sealed override object GetValue(DataRow row)
		{
			object obj = row[(int)Column];
			if (!(obj is DBNull))
			{
				obj = AttemptStringTrim(obj);
				obj = Convert.ChangeType(obj, typeof(TKey));
				if (obj != null)
					return GetValue((TKey)obj);
			}
			return null;
		}

		protected virtual TEntity GetValue(TKey key)
		{
			TEntity el = null;
			// A missing key yields null unless requiredText was given, in which case that text
			// becomes the exception message.
			if (!objects.TryGetValue(key, out el) && requiredText != null)
				throw new Exception(requiredText);
			return el;
		}
	}
}
