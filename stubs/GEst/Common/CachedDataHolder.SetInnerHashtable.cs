// Stand-in for the framework's GEst.Common.CachedDataHolder: a load is handed the holder's table so far
// (data[HD_innerTable], null before the first) and may make a given table the one it loads
// (SetInnerHashtable), e.g. to keep a queue's waiting names across a reload.
using System.Collections.Generic;

namespace GEst.Common
{
	public abstract partial class CachedDataHolder<TKey, TValue>
	{
		/// <summary>Key of the holder's table so far in the data of a load.</summary>
		protected const string HD_innerTable = "HD_innerTable";

		private Dictionary<string, object> loadData;

		/// <summary>The table the running load makes current.</summary>
		protected void SetInnerHashtable(Dictionary<TKey, TValue> table)
		{
			SetInnerHashtable(loadData, table);
		}

		/// <summary>The table that the load of these data makes current.</summary>
		protected void SetInnerHashtable(Dictionary<string, object> data, Dictionary<TKey, TValue> table)
		{
			data[TableKey] = table;
		}
	}
}
