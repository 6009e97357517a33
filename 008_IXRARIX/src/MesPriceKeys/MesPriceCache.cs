/*
 * Caches MES_PRICE entities for all servers under a string key made from each price's begin and
 * end dates and its two code fields. The constructor names the entity class and publishes the
 * object as the shared instance, and BuildQuery adds the standard mapping to whatever the base
 * query already holds.
 */
using IXRARIX.Entities;
using System;
using System.Globalization;
using RaldaVia.Server;

namespace MesPriceKeys
{
    public partial class MesPriceCache : EntityCacheForAllServers<string, IXRARIX.Entities.MES_PRICE>
    {
        public MesPriceCache()
            : base("")
        {
            this.EntityClassName = "IES.MES_PRICE";
            instance = this;
        }
        protected override EntityMapping BuildQuery()
        {
            EntityMapping siaTopLevel = base.BuildQuery();
            siaTopLevel.Add(EntityMeta.MappingKind.Standard);
            return siaTopLevel;
        }
        protected override string BuildKey(IXRARIX.Entities.MES_PRICE price)
        {
            // For a price running 2020-01-01 to 2021-12-31 with codes 5 and none, the key is "2020-01-01-2021-12-31-5-".
            // Prices that share these dates and codes collide.
            return string.Format(CultureInfo.InvariantCulture, "{0:yyyy-MM-dd}-{1:yyyy-MM-dd}-{2}-{3}", price.DateBegin, price.DateEnd, Convert.ToString(price.fi_MkbId1), price.fi_MkbId2 == null ? string.Empty : price.fi_MkbId2.ToString());
        }
    }
}
