/*
 * Adds dependencies for cached holders that load their data by query. Each one requires the entity
 * holder, plus the postponed-delete holder when the settings enable it.
 */
using System.Collections.Generic;
using GEst.Common;

namespace IXRARIX.Entities.Holders
{
	public abstract class QueriedCachedDataHolder<TKey, TValue> : CachedDataHolder<TKey, TValue>
	{
		protected QueriedCachedDataHolder()
		{
		}

		public override IList<HolderReference> GetRequiredHolders()
		{
			IList<HolderReference> holders = base.GetRequiredHolders();
			holders.Add(HolderReferences.EntityHolder);
			if (HolderSettings.GetCurrent().IsPostponedDeleteEnabled())
				holders.Add(new HolderReference("IXRARIX", "PostponedDeleteEntityHolder"));
			return holders;
		}
	}
}
