// Stand-in for the framework's GEst.Common.Holders.BaseObjectHolder: a cached-data holder of the objects
// of one entity (storedEntity), loaded by a query and kept by the key GetHashKey gives.
using System.Collections.Generic;
using GEst.Expression;

namespace GEst.Common.Holders
{
	public abstract partial class BaseObjectHolder<TKey, T> : CachedDataHolder<TKey, T> where T : BaseObject
	{
		/// <summary>Entity whose objects are held, e.g. "IES.COMPANY_SETTINGS".</summary>
		protected string storedEntity;

		protected BaseObjectHolder() { }

		public string StoredEntity { get { return storedEntity; } }

		/// <summary>Load the objects into a temporary table first (the server does).</summary>
		public bool TempTableMode { get; set; }

		/// <summary>Attributes the holder needs loaded with each object.</summary>
		protected virtual PathsCollection GetRequiredAttributes()
		{
			return new PathsCollection();
		}

		/// <summary>Condition on the objects held (all when null).</summary>
		protected virtual ILexem GetCondition()
		{
			Criteria criteria = GetCriteria();
			return criteria.Count == 0 ? null : criteria;
		}

		/// <summary>Criteria the objects held satisfy (none: all).</summary>
		protected virtual Criteria GetCriteria()
		{
			return new Criteria();
		}

		protected abstract TKey GetHashKey(T bo);

		/// <summary>Two objects gave one key: the last one read is kept.</summary>
		protected virtual void ResolveDuplicateObject(BaseObject source, BaseObject duplicate, TKey tKey)
		{
			innerHashtable[tKey] = (T)duplicate;
		}

		protected override void OnLoad(Dictionary<string, object> data)
		{
			base.OnLoad(data);
			Dictionary<TKey, T> table = GetInnerHashtable(data);
			var query = new Query(storedEntity)
			{
				ReturnAttributes = GetRequiredAttributes(),
				Condition = GetCondition(),
				TempTableMode = TempTableMode
			};
			// the table being loaded is the current one from here on
			innerHashtable = table;
			foreach (BaseObject bo in query.Run())
			{
				T item = bo as T;
				if (item == null)
					continue;
				TKey key = GetHashKey(item);
				T existing;
				if (table.TryGetValue(key, out existing))
					ResolveDuplicateObject(existing, item, key);
				else
					table[key] = item;
			}
		}
	}
}
