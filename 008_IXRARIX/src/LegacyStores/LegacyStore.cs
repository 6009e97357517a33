/*
 * Defines a store that adds only a parameterless constructor to EntityStoreBase.
 */
namespace LegacyStores
{
    public class LegacyStore : EntityStoreBase
    {
        public LegacyStore()
            : base()
        { }
    }
}
