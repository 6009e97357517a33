/*
 * Caches price entries under a dash-joined key of service code, name, payment type and tariff
 * stage, and limits the default query to active records.
 */
using IXRARIX.Entities;

namespace PriceCaching
{
    /// <summary>
    /// Менеджер прайсов
    /// </summary>
    public class PriceCacheRepository : PriceMgr<string, MES_PRICE>
    {
        #region Конструкторы

        /// <summary>
        /// Конструктор менеджера сервиса прайсов
        /// </summary>
        public PriceCacheRepository()
        {
            Code = "IES.MES_PRICE";
            TypedSelf = this;
        }

        #endregion

        /// <inheritdoc/>
        override protected EntityQuery CreateDefaultQuery()
        {
            var result = base.CreateDefaultQuery();
            // Narrows the base query so that only active-status prices are selected by default.
            result.StatusID = StatusHelper.STATUSID_ACTIVE;

            return result;
        }

        /// <inheritdoc/>
        override protected string BuildCacheKey(MES_PRICE item)
        {
            // Null fields become empty strings, so code A1, null name, payment CASH and stage 2
            // give "A1--CASH-2", the same key as an empty name.
            return string.Format(
                "{0}-{1}-{2}-{3}",
                item.ServiceCode ?? string.Empty,
                item.ServiceName ?? string.Empty,
                item.PaymentType ?? string.Empty,
                item.TariffStage == null ? string.Empty : item.TariffStage.ToString()
                );
        }
    }
}
