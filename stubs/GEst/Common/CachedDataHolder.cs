// Stand-in for the framework's GEst.Common.CachedDataHolder: a component caching values by key. Load()
// builds the table in OnLoad and makes it current in OnStart (a reload unloads the last one first; one in a server run that
// fails is done again, ServerProcessor); readers take it under a reader lock.
// (Its process-handling half, as a server component, is not part of this file.)
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace GEst.Common
{
	public abstract partial class CachedDataHolder<TKey, TValue>
	{
		private const string TableKey = "innerHashtable";
		private readonly ReaderWriterLockSlim rwLock = new ReaderWriterLockSlim(LockRecursionPolicy.SupportsRecursion);

		/// <summary>The current table; replaced as a whole by each load.</summary>
		protected Dictionary<TKey, TValue> innerHashtable;

		protected CachedDataHolder() { }

		/// <summary>Shown name of the holder.</summary>
		public string Description { get; set; }

		public bool IsLoaded { get { return innerHashtable != null; } }

		/// <summary>Builds a new table and makes it current.</summary>
		public void Load()
		{
			GEst.Server.Processing.ServerProcessor.Reloading(this);
			var data = new Dictionary<string, object>();
			// the holder's table so far, for a load that keeps it (SetInnerHashtable)
			data[HD_innerTable] = innerHashtable;
			loadData = data;
			OnLoad(data);
			AcquireWriterLock();
			try
			{
				if (innerHashtable != null)
					OnUnload();   // a reload drops what the last load made
				OnStart(data);
			}
			finally
			{
				ReleaseWriterLock();
			}
		}

		/// <summary>Drops the table.</summary>
		public void Unload()
		{
			AcquireWriterLock();
			try
			{
				OnUnload();
			}
			finally
			{
				ReleaseWriterLock();
			}
		}

		/// <summary>Fills the table of a load (GetInnerHashtable(data)).</summary>
		protected virtual void OnLoad(Dictionary<string, object> data)
		{
			GetInnerHashtable(data);
		}

		/// <summary>Makes the loaded table current.</summary>
		protected virtual void OnStart(Dictionary<string, object> data)
		{
			innerHashtable = GetInnerHashtable(data);
		}

		protected virtual void OnUnload()
		{
			innerHashtable = null;
		}

		/// <summary>The table a load fills; create: make it when the load has none yet.</summary>
		protected Dictionary<TKey, TValue> GetInnerHashtable(Dictionary<string, object> data, bool create = true)
		{
			object table;
			if (!data.TryGetValue(TableKey, out table) && create)
				data[TableKey] = table = new Dictionary<TKey, TValue>();
			return (Dictionary<TKey, TValue>)table;
		}

		public void AcquireReaderLock() { rwLock.EnterReadLock(); }
		public void ReleaseReaderLock() { rwLock.ExitReadLock(); }
		protected void AcquireWriterLock() { rwLock.EnterWriteLock(); }
		protected void ReleaseWriterLock() { rwLock.ExitWriteLock(); }

		public bool TryGetValue(TKey key, out TValue value)
		{
			AcquireReaderLock();
			try
			{
				if (innerHashtable != null && key != null && innerHashtable.TryGetValue(key, out value))
					return true;
				value = default(TValue);
				return false;
			}
			finally
			{
				ReleaseReaderLock();
			}
		}

		/// <summary>The value kept under the key (default when none).</summary>
		public TValue GetValue(TKey key)
		{
			TValue value;
			TryGetValue(key, out value);
			return value;
		}

		public bool ContainsKey(TKey key)
		{
			return TryGetValue(key, out _);
		}

		public List<TValue> GetValues()
		{
			AcquireReaderLock();
			try
			{
				return innerHashtable == null ? new List<TValue>() : innerHashtable.Values.ToList();
			}
			finally
			{
				ReleaseReaderLock();
			}
		}

		public List<TKey> GetKeys()
		{
			AcquireReaderLock();
			try
			{
				return innerHashtable == null ? new List<TKey>() : innerHashtable.Keys.ToList();
			}
			finally
			{
				ReleaseReaderLock();
			}
		}
	}
}
