/*
 * Builds the table-dependency list by adding the SlaveSystemSettings dependency, and the IES
 * PostponedDeleteEntityHolder table when delayed deletes are supported, to the base class's list.
 */
namespace IXRARIX.Entities.Holders {
    using System.Collections.Generic;

    public abstract class QueriedCachedDataHolder<TKey, TValue> : KnownQueriesDataHolder<TKey, TValue> {
        public override IList<IESEntityCacheTableDependency> GetInvolvedTables() {
            IList<IESEntityCacheTableDependency> result = base.GetInvolvedTables();

            // Adds to the list the base call returned instead of a copy.
            result.Add(SlaveSystemSettings.DependencyInfo);

            if (EntityConfiguration.Database.SupportsDelayedDeletes()) {
                result.Add(new IESEntityCacheTableDependency("IES", "PostponedDeleteEntityHolder"));
            }

            return result;
        }
    }
}
