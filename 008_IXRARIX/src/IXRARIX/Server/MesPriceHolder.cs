using GEst.Expression;
using IXRARIX.Entities;
using System.Linq;
using RaldaVia.Exceptions;

namespace IXRARIX.Server
{
    /// <summary>
    /// Caches all service prices, one per period, service and organisation type.
    /// </summary>
    public class MesPriceHolder : GEst.Common.Holders.BaseObjectHolder<string, MES_PRICE>
    {
        public static MesPriceHolder CurrentHolder;

        public MesPriceHolder() : base()
        {
            this.Description = Resources.MESPricehHolderDescription;
            this.storedEntity = IXRARIX.Entities.MES_PRICE.ObjectName;
            CurrentHolder = this;
        }

        protected override PathsCollection GetRequiredAttributes()
        {
            PathsCollection pc = base.GetRequiredAttributes();
            pc.Add(Step.All);
            return pc;
        }

        protected override string GetHashKey(MES_PRICE bo)
        {
            // Key format is year-month-service-type key; a missing organisation type leaves the
            // last part empty, e.g. "2023-5-X-".
            return $"{bo.PriceYear.Value}-{bo.PriceMonth.Value}-{bo.Mes.Value}-{((bo.MoType?.PrimaryKey)?.ToString() ?? string.Empty)}";
        }
    }

}
